/*
 * Builds the AI-driven slayer opponent. The constructor assigns the animation, control, collision,
 * projectile and defense objects on the Player base. LoadContent then sets the slash score and the
 * maximum health and mana. Textures arrive already loaded through the constructor.
 */
using System;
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
    class MageSlayer : Player
    {
        #region Constructor And Load
       
        public MageSlayer(Vector2 startPosition, Texture2D walkTexture, Texture2D restTexture, Texture2D downTexture, PlayerData data, Player opponent)
        {
            IsAI = true;
            IsSlayer = true;
            this.PlayerData = data.Clone() as PlayerData;
            
            PlayerAnimation = new SlayerPlayerAnimation();
            PlayerAnimation.PlayerPosition = startPosition;
            PlayerAnimation.Walk = walkTexture;
            PlayerAnimation.Rest = restTexture;
            PlayerAnimation.KnockDown = downTexture;
            PlayerNumber = WELSALORPlayerNumber.SlayerPlayer;
            PlayerAnimation.PlayerRef = this;
            PlayerAnimation.TeamColor = "Slayer Gray";
            PlayerAnimation.WalkFrames = 3;
            PlayerAnimation.RestFrames = 3;
            PlayerAnimation.RestFrameSpace = 22;
            PlayerAnimation.WalkFrameSpace = 8;
            PlayerAnimation.KnockDownSpace = 16;
            PlayerAnimation.CurrentFrameCount = 2;
            PlayerAnimation.CenterPositionOffsetY = 140;
            PlayerAnimation.FootPosition = new Vector2(35, 78);
            PlayerAnimation.DisplayRect = new Rectangle(0, 0, 186, 195);
            PlayerAnimation.WalkDisplayRect = new Rectangle(0, 0, 186, 195);
            PlayerAnimation.RestDisplayRect = new Rectangle(0, 0, 186, 195);
            PlayerAnimation.KnockDownRect = new Rectangle(0, 0, 186, 195);
            PlayerAnimation.FrameSpace = 6;
            // init runs only after all frame counts, spacings and rectangles are assigned, and the
            // rest frame is chosen after that.
            PlayerAnimation.init();
            PlayerAnimation.SetCurrentRestFrame();
            // The AI control gets the opponent to act against, then a back-reference to this
            // player.
            PlayerControl = new SlayerPlayerControlAI(opponent);
            PlayerControl.Player = this;
            PlayerStatus = null; // Removing arrow for now.
            Type = WELSALORCharacterType.Alien;
            Team = WELSALORTeam.Slayer;

            CollisionManager = new CollisionManager(this);
            CollisionManager.HitArea = new Rectangle(0, 0, 10, 30);
            CollisionManager.HitAreaOffset = new Vector2(55, 60);
            // All eight body target regions get the same 20×50 rectangle at (50, 53), so the
            // target area does not vary by index.
            for (int i = 0; i < 8; i++)
            {
                CollisionManager.BodyTargetRegion[i] = new Rectangle(50, 53, 20, 50);
            }
            ProjectileManager = new ProjectileManager();
            Defense = new Defense();
        }

        public override void LoadContent(ContentManager c)
        {
            // The maximums are taken from PlayerData when LoadContent runs, so they match health
            // and mana at that moment.
            PlayerStatData.SlashScore = 30;
            MaxHealth = PlayerData.Health;
            MaxMana = PlayerData.Mana;
        }
        #endregion
    }
}
