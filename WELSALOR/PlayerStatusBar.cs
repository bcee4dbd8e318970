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
        private Texture2D[] slashScoreBG = new Texture2D[4];

        private string circlePath = "GUI\\Status\\";
        private string avatarPath = "Character\\Avatars\\";



        private Vector2 avatarPos;

        private Rectangle lifeBarSize;
        private Rectangle manaBarSize;
        private Rectangle defenseBarSize;

        private int lifeBarMaxSize;
        private int manaBarMaxSize;
        private int defenseBarMaxSize;

        private Vector2 statusPostion;

        #endregion
       
        public PlayerStatusBar(WELSALORPlayerNumber pn, WELSALORCharacterType ct, WELSALORTeam t)
        {
            statusPostion = GameProperties.getPlayerStatusPos(pn);
            
            int adj = 0;

            if ( pn== WELSALORPlayerNumber.Player2 || pn == WELSALORPlayerNumber.Player4) adj = 282;

            //load the face avatar and set the face position
            switch (ct)
            {
                case WELSALORCharacterType.Alien:
                    avatarPath += "AlienFaceAvatar";
                    avatarPos = new Vector2(GameProperties.AlienFacePos.X + GameProperties.getPlayerStatusPos(pn).X +adj,GameProperties.AlienFacePos.Y + GameProperties.getPlayerStatusPos(pn).Y);
                    break;
                case WELSALORCharacterType.Cyborg:
                    avatarPath += "CyborgFaceAvatar";
                    avatarPos = new Vector2(GameProperties.CyborgFacePos.X + GameProperties.getPlayerStatusPos(pn).X + adj, GameProperties.CyborgFacePos.Y+ GameProperties.getPlayerStatusPos(pn).Y );
                    break;
                case WELSALORCharacterType.Elf:
                    avatarPath += "ElfFaceAvatar";
                    avatarPos = new Vector2(GameProperties.ElfFacePos.X + GameProperties.getPlayerStatusPos(pn).X + adj, GameProperties.ElfFacePos.Y + GameProperties.getPlayerStatusPos(pn).Y);
                    break;
                case WELSALORCharacterType.Mage:
                    avatarPath += "MageFaceAvatar";
                    avatarPos = new Vector2(GameProperties.ElfFacePos.X + GameProperties.getPlayerStatusPos(pn).X + adj, GameProperties.ElfFacePos.Y + GameProperties.getPlayerStatusPos(pn).Y );
                    break;
                case WELSALORCharacterType.Monkey:
                    avatarPath += "MonkeyFaceAvatar";
                    avatarPos = new Vector2(GameProperties.MonkeyFacePos.X + GameProperties.getPlayerStatusPos(pn).X + adj, GameProperties.ElfFacePos.Y + GameProperties.getPlayerStatusPos(pn).Y );
                    break;
                case WELSALORCharacterType.Ninja:
                    avatarPath += "NinjaFaceAvatar";
                    avatarPos = new Vector2(GameProperties.AlienFacePos.X + GameProperties.getPlayerStatusPos(pn).X + adj, GameProperties.AlienFacePos.Y + GameProperties.getPlayerStatusPos(pn).Y );
                    break;
                case WELSALORCharacterType.NJDevil:
                    avatarPath += "NJDevilFaceAvatar";
                    avatarPos = new Vector2(GameProperties.NJDevilFacePos.X + GameProperties.getPlayerStatusPos(pn).X + adj, GameProperties.ElfFacePos.Y + GameProperties.getPlayerStatusPos(pn).Y);
                    break;

            }

            //load the team circle

            switch (t)
            {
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

        public void drawStatusBar(int health, int mana, float defense, float maxDefense, PlayerData data, int specialMove, WELSALORPlayerNumber n, SpriteBatch s)
        {
            int currentLifeBarSize, currentManaBarSize, currentDefenseBarSize;
           
            switch (n)
            {
                //get the percentage of health left using the value passed into the function, this will be used to 
                //setup the size of the bar that is drawn.
                case WELSALORPlayerNumber.Player1:
                    currentLifeBarSize = lifeBarMaxSize - (int)(((float)lifeBarMaxSize) * ((float)data.Health / ((float)health)));
                    currentManaBarSize = manaBarMaxSize - (int)(manaBarMaxSize * ((float)data.Mana / ((float)mana)));
                    currentDefenseBarSize = defenseBarMaxSize - (int)(defenseBarMaxSize * (defense / maxDefense));


                    lifeBarSize.Width = lifeBarMaxSize - currentLifeBarSize;
                    manaBarSize.Width = manaBarMaxSize - currentManaBarSize;
                    defenseBarSize.Width = defenseBarMaxSize - currentDefenseBarSize;


                    s.Draw(teamCircle, GameProperties.PlayerOneCirclePos, Color.White);
                    s.Draw(avatar, avatarPos, Color.White);

                    //first player is on the left side of the screen, the bar's are draw from left ot right
                    s.Draw(leftStatusBar, statusPostion, Color.White);
                    s.Draw(lifeBar, GameProperties.PlayerOneLifeBarPos, lifeBarSize, Color.White);
                    s.Draw(manaBar, GameProperties.PlayerOneManaBarPos, manaBarSize, Color.White);
                    s.Draw(defenseBar, GameProperties.PlayerOneDefenseBarPos, defenseBarSize, Color.White);

                    break;
                case WELSALORPlayerNumber.Player2:
                    Vector2 healthBarPos = GameProperties.PlayerTwoLifeBarPos;
                    Vector2 manaBarPos = GameProperties.PlayerTwoManaBarPos;
                    Vector2 defenseBarPos = GameProperties.PlayerTwoDefenseBarPos;

                    currentLifeBarSize = lifeBarMaxSize - (int)(((float)lifeBarMaxSize) * ((float)data.Health / ((float)health)));
                    currentManaBarSize = manaBarMaxSize - (int)(((float)manaBarMaxSize) * ((float)data.Mana / ((float)mana)));
                    currentDefenseBarSize = defenseBarMaxSize - (int)(defenseBarMaxSize * (defense / maxDefense));

                   
                    lifeBarSize.Width = lifeBarMaxSize - currentLifeBarSize;
                    manaBarSize.Width = manaBarMaxSize - currentManaBarSize;
                    defenseBarSize.Width = defenseBarMaxSize - currentDefenseBarSize;

                    s.Draw(teamCircle, GameProperties.PlayerTwoCirclePos, Color.White);
                    s.Draw(avatar, avatarPos, Color.White);

                    // second player is on the right side of the screen, the bars are draw from right to left - so we rotate them.
                    s.Draw(rightStatusBar, statusPostion, Color.White);
                    s.Draw(lifeBar, healthBarPos, lifeBarSize, Color.White, MathHelper.ToRadians(180.0f), Vector2.Zero, 1, SpriteEffects.FlipVertically, 0);
                    s.Draw(manaBar, GameProperties.PlayerTwoManaBarPos, manaBarSize, Color.White, MathHelper.ToRadians(180.0f), Vector2.Zero, 1, SpriteEffects.FlipVertically, 0);
                    s.Draw(defenseBar, GameProperties.PlayerTwoDefenseBarPos, defenseBarSize, Color.White, MathHelper.ToRadians(180.0f), Vector2.Zero, 1, SpriteEffects.FlipVertically, 0);
                    break;
                case WELSALORPlayerNumber.Player3:
                    currentLifeBarSize = lifeBarMaxSize - (int)(((float)lifeBarMaxSize) * ((float)data.Health / ((float)health)));
                    currentManaBarSize = manaBarMaxSize - (int)(manaBarMaxSize * ((float)data.Mana / ((float)mana)));
                    currentDefenseBarSize = defenseBarMaxSize - (int)(defenseBarMaxSize * (defense / maxDefense));


                    lifeBarSize.Width = lifeBarMaxSize - currentLifeBarSize;
                    manaBarSize.Width = manaBarMaxSize - currentManaBarSize;
                    defenseBarSize.Width = defenseBarMaxSize - currentDefenseBarSize;


                    s.Draw(teamCircle, GameProperties.PlayerThreeCirclePos, Color.White);
                    s.Draw(avatar, avatarPos, Color.White);

                    //third player is on the left side of the screen, the bar's are draw from left ot right
                    s.Draw(leftStatusBar, statusPostion, Color.White);
                    s.Draw(lifeBar, GameProperties.PlayerThreeLifeBarPos, lifeBarSize, Color.White);
                    s.Draw(manaBar, GameProperties.PlayerThreeManaBarPos, manaBarSize, Color.White);
                    s.Draw(defenseBar, GameProperties.PlayerThreeDefenseBarPos, defenseBarSize, Color.White);
                    break;
                case WELSALORPlayerNumber.Player4:
                    Vector2 healthBarPos1 = GameProperties.PlayerFourLifeBarPos;
                    Vector2 manaBarPos1 = GameProperties.PlayerFourManaBarPos;

                    currentLifeBarSize = lifeBarMaxSize - (int)(((float)lifeBarMaxSize) * ((float)data.Health / ((float)health)));
                    currentManaBarSize = manaBarMaxSize - (int)(((float)manaBarMaxSize) * ((float)data.Mana / ((float)mana)));
                    currentDefenseBarSize = defenseBarMaxSize - (int)(defenseBarMaxSize * (defense / maxDefense));


                    lifeBarSize.Width = lifeBarMaxSize - currentLifeBarSize;
                    manaBarSize.Width = manaBarMaxSize - currentManaBarSize;
                    defenseBarSize.Width = defenseBarMaxSize - currentDefenseBarSize;

                    s.Draw(teamCircle, GameProperties.PlayerFourCirclePos, Color.White);
                    s.Draw(avatar, avatarPos, Color.White);

                    // fourth player is on the right side of the screen, the bars are draw from right to left - so we rotate them.
                    s.Draw(rightStatusBar, statusPostion, Color.White);
                    s.Draw(lifeBar, healthBarPos1, lifeBarSize, Color.White, MathHelper.ToRadians(180.0f), Vector2.Zero, 1, SpriteEffects.FlipVertically, 0);
                    s.Draw(manaBar, GameProperties.PlayerFourManaBarPos, manaBarSize, Color.White, MathHelper.ToRadians(180.0f), Vector2.Zero, 1, SpriteEffects.FlipVertically, 0);
                    s.Draw(defenseBar, GameProperties.PlayerFourDefenseBarPos, defenseBarSize, Color.White, MathHelper.ToRadians(180.0f), Vector2.Zero, 1, SpriteEffects.FlipVertically, 0);
                    break;
            }
        }

        public void drawWinsStatus(Player player, SpriteBatch spriteBatch, WELSALORPlayerNumber n)
        {
            if (GameProperties.gameType ==  GameType.Slayer) //slayer, draw score header and score
            {
                int element = (int)player.Team;
                int index = (int)n;



                spriteBatch.Draw(slashScoreBG[element], GameProperties.PlayerScoreBGPos[(int)n], Color.White);
                spriteBatch.DrawString(Fonts.Griffon14, "" + player.PlayerStatData.SlashScore, GameProperties.PlayerScorePos[index], GameHelper.getScoreDrawColor(player.Team));


            }
            else
            {
                for (int i = 0; i < player.WinCount; i++)
                {
                    switch (n)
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
