using Microsoft.Xna.Framework;

namespace welsalor
{
    /// <summary>
    /// Helper functions shared by the game's classes.
    /// </summary>
    public static class GameHelper
    {
        #region Team Colors
        /// <summary>
        /// The team's name in texture names: Blue, Red, Green or Yellow
        /// </summary>
        public static string getColorString(WELSALORTeam team)
        {
            switch (team)
            {
                case WELSALORTeam.RedTeamTwo:
                    return "Red";
                case WELSALORTeam.GreenTeamThree:
                    return "Green";
                case WELSALORTeam.YellowTeamFour:
                    return "Yellow";
                default:
                    return "Blue";
            }
        }

        /// <summary>
        /// The team's shade: tints the sprites that have no team sheets and the team's stats
        /// </summary>
        public static Color getDrawColor(WELSALORTeam team)
        {
            switch (team)
            {
                case WELSALORTeam.BlueTeamOne:
                    return GameProperties.BlueShade;
                case WELSALORTeam.RedTeamTwo:
                    return GameProperties.RedShade;
                case WELSALORTeam.GreenTeamThree:
                    return GameProperties.GreenShade;
                case WELSALORTeam.YellowTeamFour:
                    return GameProperties.YellowShade;
                default:
                    return Color.White;
            }
        }

        /// <summary>
        /// The team's color for its slash score
        /// </summary>
        public static Color getScoreDrawColor(WELSALORTeam team)
        {
            if (team <= WELSALORTeam.YellowTeamFour)
                return GameProperties.TeamColor[(int)team];
            return Color.White;
        }
        #endregion
    }
}
