/*
 * Builds a computer-run slayer that has the alien type and is placed on the Slayer team. Its
 * textures and data come from the caller rather than from content, and the data is cloned. The
 * animation is configured field by field before init and SetCurrentRestFrame run. Its control is
 * built around the given opponent, it gets no status bar, and its collision manager gets a hit
 * area and body regions but no punch or kick regions.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using welsalor_data;

namespace welsalor
{
    class AlienSlayer : Player
    {
        public AlienSlayer(Vector2 startPosition, Texture2D walkTexture, Texture2D restTexture,
            Texture2D downTexture, PlayerData data, Player opponent)
            : base()
        {
            IsAI = true;
            IsSlayer = true;

            //This is the starting point for the character.
            PlayerData = data.Clone() as PlayerData;
            // All frame counts, spacings and rectangles below are set before init, and
            // SetCurrentRestFrame follows it; keep new animation settings ahead of init.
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

            PlayerAnimation.CenterPositionOffsetY = 140;

            PlayerAnimation.FootPosition = new Vector2(35, 78);
            PlayerAnimation.DisplayRect = new Rectangle(0, 0, 141, 166);

            PlayerAnimation.WalkDisplayRect = new Rectangle(0, 0, 141, 166);
            PlayerAnimation.RestDisplayRect = new Rectangle(0, 0, 141, 166);
            // The knock-down frame is 166 wide, against 141 for the walk and rest frames.
            PlayerAnimation.KnockDownRect = new Rectangle(0, 0, 166, 166);

            PlayerAnimation.FrameSpace = 6;

            PlayerAnimation.init();

            PlayerAnimation.SetCurrentRestFrame();

            PlayerControl = new SlayerPlayerControlAI(opponent);
            PlayerControl.Player = this;
            // No status bar is built here, unlike AlienPlayer, which builds a PlayerStatusBar.
            PlayerStatus = null;

            Type = WELSALORCharacterType.Alien;
            Team = WELSALORTeam.Slayer;

            CollisionManager = new CollisionManager(this);
            CollisionManager.HitArea = new Rectangle(0, 0, 20, 40);
            CollisionManager.HitAreaOffset = new Vector2(60, 90);
            // The same body target rectangle fills all eight indexes, so the target area does not
            // change with the index.
            for (int i = 0; i < 8; i++)
            {
                CollisionManager.BodyTargetRegion[i] = new Rectangle(55, 80, 30, 60);
            }

            ProjectileManager = new ProjectileManager();
            Defense = new Defense();
        }

        public override void LoadContent(Microsoft.Xna.Framework.Content.ContentManager c)
        {
            // LoadContent loads nothing; MaxHealth and MaxMana are read from the data the caller
            // passed in and the constructor cloned.
            base.PlayerStatData.SlashScore = 20;
            this.MaxHealth = this.PlayerData.Health;
            this.MaxMana = this.PlayerData.Mana;

        }
    }
}
