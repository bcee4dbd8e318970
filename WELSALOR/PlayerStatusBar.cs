/*
 * Draws one player's status panel on the screen: the team circle, the face avatar, the left or
 * right panel frame, and health, mana and defense bars scaled to their current fraction, plus
 * either a Slayer score or a row of win marks. The constructor picks content paths and the avatar
 * position from the player slot, character and team. LoadContent must run next to load those
 * textures and record each bar's full width, and the draw methods then run each frame. Players 1
 * and 3 use the left layout; players 2 and 4 use the mirrored right one.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

using welsalor_data;

namespace welsalor
{
    public class PlayerStatusBar
    {
        #region declarations

        private Texture2D leftStatusBar;
        private Texture2D rightStatusBar;
        private Texture2D lifeBar;
        private Texture2D manaBar;
        private Texture2D defenseBar;
        private Texture2D characterAvatar;
        private Texture2D teamCircle;
        private Texture2D winMark;
        private Texture2D avatar;
        /// <summary>
        /// One score background per team, indexed by (int)player.Team in drawWinsStatus, so the
        /// order Blue, Red, Green, Yellow must match the numeric order of WELSALORTeam.
        /// </summary>
        private Texture2D[] slashScoreBG = new Texture2D[4];

        /// <summary>
        /// Base folders; the constructor appends the asset name, so each instance builds its path
        /// once and LoadContent reads the result.
        /// </summary>
        private string circlePath = "GUI\\Status\\";
        private string avatarPath = "Character\\Avatars\\";



        private Vector2 avatarPos;

        /// <summary>
        /// Source rectangles that crop the bar textures. Only Width changes after loading, so the
        /// filled part is always taken from the texture's left edge.
        /// </summary>
        private Rectangle lifeBarSize;
        private Rectangle manaBarSize;
        private Rectangle defenseBarSize;

        /// <summary>
        /// Full texture widths recorded in LoadContent; a bar at 100% draws this many pixels.
        /// </summary>
        private int lifeBarMaxSize;
        private int manaBarMaxSize;
        private int defenseBarMaxSize;

        private Vector2 statusPosition;

        #endregion
       
        public PlayerStatusBar(WELSALORPlayerNumber playerNumber, WELSALORCharacterType characterType, WELSALORTeam team)
        {
            // Screen position of this slot's panel frame, also the base for the avatar position.
            statusPosition = GameProperties.getPlayerStatusPos(playerNumber);
            
            int avatarOffsetX = 0;

            // Right-hand panels shift the avatar 282 px to the right.
            if ( playerNumber== WELSALORPlayerNumber.Player2 || playerNumber == WELSALORPlayerNumber.Player4) avatarOffsetX = 282;

            //load the face avatar and set the face position
            switch (characterType)
            {
                case WELSALORCharacterType.Alien:
                    avatarPath += "AlienFaceAvatar";
                    // Avatar position = the face offset named in this case + panel position +
                    // right-side shift; a Player2 Alien, for example, sits at AlienFacePos + panel
                    // + (282, 0). A character type not listed leaves avatarPath as the bare folder
                    // and avatarPos at Vector2.Zero.
                    avatarPos = new Vector2(GameProperties.AlienFacePos.X + GameProperties.getPlayerStatusPos(playerNumber).X +avatarOffsetX,GameProperties.AlienFacePos.Y + GameProperties.getPlayerStatusPos(playerNumber).Y);
                    break;
                case WELSALORCharacterType.Cyborg:
                    avatarPath += "CyborgFaceAvatar";
                    avatarPos = new Vector2(GameProperties.CyborgFacePos.X + GameProperties.getPlayerStatusPos(playerNumber).X + avatarOffsetX, GameProperties.CyborgFacePos.Y+ GameProperties.getPlayerStatusPos(playerNumber).Y );
                    break;
                case WELSALORCharacterType.Elf:
                    avatarPath += "ElfFaceAvatar";
                    avatarPos = new Vector2(GameProperties.ElfFacePos.X + GameProperties.getPlayerStatusPos(playerNumber).X + avatarOffsetX, GameProperties.ElfFacePos.Y + GameProperties.getPlayerStatusPos(playerNumber).Y);
                    break;
                case WELSALORCharacterType.Mage:
                    avatarPath += "MageFaceAvatar";
                    avatarPos = new Vector2(GameProperties.ElfFacePos.X + GameProperties.getPlayerStatusPos(playerNumber).X + avatarOffsetX, GameProperties.ElfFacePos.Y + GameProperties.getPlayerStatusPos(playerNumber).Y );
                    break;
                case WELSALORCharacterType.Monkey:
                    avatarPath += "MonkeyFaceAvatar";
                    avatarPos = new Vector2(GameProperties.MonkeyFacePos.X + GameProperties.getPlayerStatusPos(playerNumber).X + avatarOffsetX, GameProperties.ElfFacePos.Y + GameProperties.getPlayerStatusPos(playerNumber).Y );
                    break;
                case WELSALORCharacterType.Ninja:
                    avatarPath += "NinjaFaceAvatar";
                    avatarPos = new Vector2(GameProperties.AlienFacePos.X + GameProperties.getPlayerStatusPos(playerNumber).X + avatarOffsetX, GameProperties.AlienFacePos.Y + GameProperties.getPlayerStatusPos(playerNumber).Y );
                    break;
                case WELSALORCharacterType.NJDevil:
                    avatarPath += "NJDevilFaceAvatar";
                    avatarPos = new Vector2(GameProperties.NJDevilFacePos.X + GameProperties.getPlayerStatusPos(playerNumber).X + avatarOffsetX, GameProperties.ElfFacePos.Y + GameProperties.getPlayerStatusPos(playerNumber).Y);
                    break;

            }

            //load the team circle

            switch (team)
            {
                // A team not listed leaves circlePath as the bare folder.
                case WELSALORTeam.BlueTeamOne:
                    circlePath += "BlueCircle";
                    break;
                case WELSALORTeam.RedTeamTwo:
                    circlePath += "RedCircle";
                    break;
                case WELSALORTeam.GreenTeamThree:
                    circlePath += "GreenCircle";
                    break;
                case WELSALORTeam.YellowTeamFour:
                    circlePath += "YellowCircle";
                    break;
            }

        }

        /// <summary>
        /// Relies on the paths built in the constructor. It loads every texture the draw methods
        /// use and records the bar widths, so it must run before the first draw.
        /// </summary>
        public void LoadContent(ContentManager c)
        {
            leftStatusBar = c.Load<Texture2D>("GUI\\Status\\StatusLeft");
            rightStatusBar = c.Load<Texture2D>("GUI\\Status\\StatusRight");
            lifeBar = c.Load<Texture2D>("GUI\\Status\\LifeBar");
            manaBar = c.Load<Texture2D>("GUI\\Status\\ManaBar");
            defenseBar = c.Load<Texture2D>("GUI\\Status\\DefenseBar");
            winMark = c.Load<Texture2D>("GUI\\Status\\win-mark");

            teamCircle = c.Load<Texture2D>(circlePath);
            avatar = c.Load<Texture2D>(avatarPath);

            // The full-width source rectangle and the maximum width both come from the texture
            // itself, so the bars scale with whatever asset is loaded.
            lifeBarSize = new Rectangle(0, 0, lifeBar.Width, lifeBar.Height);
            lifeBarMaxSize = lifeBar.Width;

            manaBarSize = new Rectangle(0, 0, manaBar.Width, manaBar.Height);
            manaBarMaxSize = manaBar.Width;

            defenseBarSize = new Rectangle(0, 0, defenseBar.Width, defenseBar.Height);
            defenseBarMaxSize = defenseBar.Width;

            slashScoreBG[0] = c.Load<Texture2D>("GUI\\Status\\SlashScoreBarBlue");
            slashScoreBG[1] = c.Load<Texture2D>("GUI\\Status\\SlashScoreBarRed");
            slashScoreBG[2] = c.Load<Texture2D>("GUI\\Status\\SlashScoreBarGreen");
            slashScoreBG[3] = c.Load<Texture2D>("GUI\\Status\\SlashScoreBarYellow");

        }

        /// <summary>
        /// Every case computes the bar widths the same way; the cases differ only in where things
        /// are drawn and whether the bars are mirrored. Current values come from data.Health,
        /// data.Mana and the defense argument, and the max arguments set full scale.
        /// </summary>
        public void drawStatusBar(int maxHealth, int maxMana, float defense, float maxDefense, PlayerData data, int specialMove, WELSALORPlayerNumber playerNumber, SpriteBatch spriteBatch)
        {
            int emptyLifeBarSize, emptyManaBarSize, emptyDefenseBarSize;
           
            switch (playerNumber)
            {
                //get the percentage of health left using the value passed into the function, this will be used to 
                //setup the size of the bar that is drawn.
                case WELSALORPlayerNumber.Player1:
                    // Width = max − (max − (int)(max × current / maximum)) = (int)(max × ratio),
                    // truncated toward zero. A 200 px bar at 75 of 100 health gives an empty part
                    // of 50 and a width of 150. Values above the maximum widen the source
                    // rectangle past the texture width, and negative values make the width
                    // negative.
                    emptyLifeBarSize = lifeBarMaxSize - (int)(((float)lifeBarMaxSize) * ((float)data.Health / ((float)maxHealth)));
                    emptyManaBarSize = manaBarMaxSize - (int)(manaBarMaxSize * ((float)data.Mana / ((float)maxMana)));
                    emptyDefenseBarSize = defenseBarMaxSize - (int)(defenseBarMaxSize * (defense / maxDefense));


                    lifeBarSize.Width = lifeBarMaxSize - emptyLifeBarSize;
                    manaBarSize.Width = manaBarMaxSize - emptyManaBarSize;
                    defenseBarSize.Width = defenseBarMaxSize - emptyDefenseBarSize;


                    spriteBatch.Draw(teamCircle, GameProperties.PlayerOneCirclePos, Color.White);
                    spriteBatch.Draw(avatar, avatarPos, Color.White);

                    //first player is on the left side of the screen, the bar's are draw from left ot right
                    spriteBatch.Draw(leftStatusBar, statusPosition, Color.White);
                    spriteBatch.Draw(lifeBar, GameProperties.PlayerOneLifeBarPos, lifeBarSize, Color.White);
                    spriteBatch.Draw(manaBar, GameProperties.PlayerOneManaBarPos, manaBarSize, Color.White);
                    spriteBatch.Draw(defenseBar, GameProperties.PlayerOneDefenseBarPos, defenseBarSize, Color.White);

                    break;
                case WELSALORPlayerNumber.Player2:
                    Vector2 healthBarPos = GameProperties.PlayerTwoLifeBarPos;

                    emptyLifeBarSize = lifeBarMaxSize - (int)(((float)lifeBarMaxSize) * ((float)data.Health / ((float)maxHealth)));
                    emptyManaBarSize = manaBarMaxSize - (int)(((float)manaBarMaxSize) * ((float)data.Mana / ((float)maxMana)));
                    emptyDefenseBarSize = defenseBarMaxSize - (int)(defenseBarMaxSize * (defense / maxDefense));

                   
                    lifeBarSize.Width = lifeBarMaxSize - emptyLifeBarSize;
                    manaBarSize.Width = manaBarMaxSize - emptyManaBarSize;
                    defenseBarSize.Width = defenseBarMaxSize - emptyDefenseBarSize;

                    spriteBatch.Draw(teamCircle, GameProperties.PlayerTwoCirclePos, Color.White);
                    spriteBatch.Draw(avatar, avatarPos, Color.White);

                    // second player is on the right side of the screen, the bars are draw from right to left - so we rotate them.
                    spriteBatch.Draw(rightStatusBar, statusPosition, Color.White);
                    // Rotating 180° about the top-left origin puts the sprite to the left of and
                    // above the given position, and FlipVertically turns it right side up again.
                    // The net effect is a horizontal mirror: the texture's left edge lands at the
                    // anchor, which is therefore the bar's bottom-right corner. The bar shrinks
                    // toward the anchor from the left, mirroring players 1 and 3.
                    spriteBatch.Draw(lifeBar, healthBarPos, lifeBarSize, Color.White, MathHelper.ToRadians(180.0f), Vector2.Zero, 1, SpriteEffects.FlipVertically, 0);
                    spriteBatch.Draw(manaBar, GameProperties.PlayerTwoManaBarPos, manaBarSize, Color.White, MathHelper.ToRadians(180.0f), Vector2.Zero, 1, SpriteEffects.FlipVertically, 0);
                    spriteBatch.Draw(defenseBar, GameProperties.PlayerTwoDefenseBarPos, defenseBarSize, Color.White, MathHelper.ToRadians(180.0f), Vector2.Zero, 1, SpriteEffects.FlipVertically, 0);
                    break;
                case WELSALORPlayerNumber.Player3:
                    emptyLifeBarSize = lifeBarMaxSize - (int)(((float)lifeBarMaxSize) * ((float)data.Health / ((float)maxHealth)));
                    emptyManaBarSize = manaBarMaxSize - (int)(manaBarMaxSize * ((float)data.Mana / ((float)maxMana)));
                    emptyDefenseBarSize = defenseBarMaxSize - (int)(defenseBarMaxSize * (defense / maxDefense));


                    lifeBarSize.Width = lifeBarMaxSize - emptyLifeBarSize;
                    manaBarSize.Width = manaBarMaxSize - emptyManaBarSize;
                    defenseBarSize.Width = defenseBarMaxSize - emptyDefenseBarSize;


                    spriteBatch.Draw(teamCircle, GameProperties.PlayerThreeCirclePos, Color.White);
                    spriteBatch.Draw(avatar, avatarPos, Color.White);

                    //third player is on the left side of the screen, the bar's are draw from left ot right
                    spriteBatch.Draw(leftStatusBar, statusPosition, Color.White);
                    spriteBatch.Draw(lifeBar, GameProperties.PlayerThreeLifeBarPos, lifeBarSize, Color.White);
                    spriteBatch.Draw(manaBar, GameProperties.PlayerThreeManaBarPos, manaBarSize, Color.White);
                    spriteBatch.Draw(defenseBar, GameProperties.PlayerThreeDefenseBarPos, defenseBarSize, Color.White);
                    break;
                case WELSALORPlayerNumber.Player4:
                    Vector2 healthBarPos1 = GameProperties.PlayerFourLifeBarPos;

                    emptyLifeBarSize = lifeBarMaxSize - (int)(((float)lifeBarMaxSize) * ((float)data.Health / ((float)maxHealth)));
                    emptyManaBarSize = manaBarMaxSize - (int)(((float)manaBarMaxSize) * ((float)data.Mana / ((float)maxMana)));
                    emptyDefenseBarSize = defenseBarMaxSize - (int)(defenseBarMaxSize * (defense / maxDefense));


                    lifeBarSize.Width = lifeBarMaxSize - emptyLifeBarSize;
                    manaBarSize.Width = manaBarMaxSize - emptyManaBarSize;
                    defenseBarSize.Width = defenseBarMaxSize - emptyDefenseBarSize;

                    spriteBatch.Draw(teamCircle, GameProperties.PlayerFourCirclePos, Color.White);
                    spriteBatch.Draw(avatar, avatarPos, Color.White);

                    // fourth player is on the right side of the screen, the bars are draw from right to left - so we rotate them.
                    spriteBatch.Draw(rightStatusBar, statusPosition, Color.White);
                    // Same mirrored placement as Player2, anchored at Player Four's positions.
                    spriteBatch.Draw(lifeBar, healthBarPos1, lifeBarSize, Color.White, MathHelper.ToRadians(180.0f), Vector2.Zero, 1, SpriteEffects.FlipVertically, 0);
                    spriteBatch.Draw(manaBar, GameProperties.PlayerFourManaBarPos, manaBarSize, Color.White, MathHelper.ToRadians(180.0f), Vector2.Zero, 1, SpriteEffects.FlipVertically, 0);
                    spriteBatch.Draw(defenseBar, GameProperties.PlayerFourDefenseBarPos, defenseBarSize, Color.White, MathHelper.ToRadians(180.0f), Vector2.Zero, 1, SpriteEffects.FlipVertically, 0);
                    break;
            }
        }

        /// <summary>
        /// Slayer games show the team-coloured score panel and the SlashScore number at this slot;
        /// other modes draw one win mark per win.
        /// </summary>
        public void drawWinsStatus(Player player, SpriteBatch spriteBatch, WELSALORPlayerNumber playerNumber)
        {
            if (GameProperties.gameType ==  GameType.Slayer) //slayer, draw score header and score
            {
                // The background is picked by team and the position by player slot, so both enums
                // must map to valid indexes of these arrays.
                spriteBatch.Draw(slashScoreBG[(int)player.Team], GameProperties.PlayerScoreBGPos[(int)playerNumber], Color.White);
                // Concatenating with an empty string turns the integer score into text.
                spriteBatch.DrawString(Fonts.Griffon14, "" + player.PlayerStatData.SlashScore, GameProperties.PlayerScorePos[(int)playerNumber], GameHelper.getScoreDrawColor(player.Team));


            }
            else
            {
                // Mark i is drawn at position i, so WinCount must not exceed the length of the
                // slot's win-mark position array; zero wins draw nothing.
                for (int i = 0; i < player.WinCount; i++)
                {
                    switch (playerNumber)
                    {
                        case WELSALORPlayerNumber.Player1:
                            spriteBatch.Draw(winMark, GameProperties.PlayerOneWinMarkPos[i], Color.White);
                            break;
                        case WELSALORPlayerNumber.Player2:
                            spriteBatch.Draw(winMark, GameProperties.PlayerTwoWinMarkPos[i], Color.White);
                            break;
                        case WELSALORPlayerNumber.Player3:
                            spriteBatch.Draw(winMark, GameProperties.PlayerThreeWinMarkPos[i], Color.White);
                            break;
                        case WELSALORPlayerNumber.Player4:
                            spriteBatch.Draw(winMark, GameProperties.PlayerFourWinMarkPos[i], Color.White);
                            break;
                    }
                }

            }
        }
     }
}
