/*
 * Builds the computer-controlled Cyborg fighter on the Slayer team. The constructor copies the
 * given PlayerData, fills in the slayer animation's textures, frame counts, spacing and
 * rectangles, and only then calls init and SetCurrentRestFrame. It wires the AI control to the
 * opponent and sets up collision, projectiles and defense. LoadContent later takes the maximum
 * health and mana from the copied data.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using welsalor_data;

namespace welsalor
{
    class CyborgSlayer : Player
    {
        public CyborgSlayer(Vector2 startPosition, Texture2D walkTexture, Texture2D restTexture,
            Texture2D downTexture, PlayerData data, Player opponent)
            : base()
        {
            IsAI = true;
            IsSlayer = true;

            //This is the starting point for the character.
            PlayerData = data.Clone() as PlayerData;
            this.PlayerAnimation = new SlayerPlayerAnimation();
            PlayerAnimation.PlayerPosition = startPosition;
            PlayerAnimation.Walk = walkTexture;
            PlayerAnimation.Rest = restTexture;
            PlayerAnimation.KnockDown = downTexture;

            PlayerNumber = WELSALORPlayerNumber.SlayerPlayer;

            PlayerAnimation.PlayerRef = this;
            PlayerAnimation.TeamColor = "Slayer Gray";

            PlayerAnimation.WalkFrames = 4;
            PlayerAnimation.RestFrames = 3;

            PlayerAnimation.RestFrameSpace = 22;
            PlayerAnimation.WalkFrameSpace = 8;
            PlayerAnimation.KnockDownSpace = 16;

            PlayerAnimation.CurrentFrameCount = 2;

            PlayerAnimation.CenterPositionOffsetY = 180;

            PlayerAnimation.FootPosition = new Vector2(35, 78);
            PlayerAnimation.DisplayRect = new Rectangle(0, 0, 300, 300);

            PlayerAnimation.WalkDisplayRect = new Rectangle(0, 0, 300, 300);
            PlayerAnimation.RestDisplayRect = new Rectangle(0, 0, 300, 300);
            PlayerAnimation.KnockDownRect = new Rectangle(0, 0, 300, 300);

            PlayerAnimation.FrameSpace = 6;

            // Every animation setting above is assigned before init and before the rest frame is
            // chosen, so keep new animation settings above these two calls.
            PlayerAnimation.init();

            PlayerAnimation.SetCurrentRestFrame();

            // The AI control gets the opponent at construction and is then pointed back at this
            // player.
            PlayerControl = new SlayerPlayerControlAI(opponent);
            PlayerControl.Player = this;
            PlayerStatus = null;

            Type = WELSALORCharacterType.Cyborg;
            Team = WELSALORTeam.Slayer;

            CollisionManager = new CollisionManager(this);
            CollisionManager.HitArea = new Rectangle(0, 0, 25, 35);
            CollisionManager.HitAreaOffset = new Vector2(85, 110);
            // All eight body target entries get the same rectangle, so this fighter's hit body
            // does not change with the index used.
            for (int i = 0; i < 8; i++)
            {
                CollisionManager.BodyTargetRegion[i] = new Rectangle(80, 105, 35, 50);
            }

            ProjectileManager = new ProjectileManager();
            Defense = new Defense();
        }

        /// <summary>
        /// Max health and mana come from the copied PlayerData, so they match whatever values that
        /// copy holds when content is loaded.
        /// </summary>
        public override void LoadContent(Microsoft.Xna.Framework.Content.ContentManager c)
        {
            base.PlayerStatData.SlashScore = 25;
            this.MaxHealth = this.PlayerData.Health;
            this.MaxMana = this.PlayerData.Mana;

        }
    }
}
