/*
 * Builds an AI-controlled Slayer-team opponent whose animation, control, collision and projectile
 * managers are all wired up in the constructor from the textures and data passed in. LoadContent
 * loads no textures. It only sets the slash score and takes the maximum health and mana from
 * PlayerData, so it relies on the constructor having run.
 */
using System;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;

namespace welsalor
{
    internal class NJDevilSlayer : Player
    {
        public NJDevilSlayer(Vector2 startPosition, Texture2D walkTexture,
            Texture2D restTexture, Texture2D downTexture, welsalor_data.PlayerData data, Player opponent)
        {
            this.IsAI = true;
            this.IsSlayer = true;
            // Works on data.Clone() instead of the data object passed in.
            PlayerData = data.Clone() as welsalor_data.PlayerData;
            this.PlayerAnimation = new SlayerPlayerAnimation();
            this.PlayerAnimation.PlayerPosition = startPosition;
            this.PlayerAnimation.Walk = walkTexture;
            this.PlayerAnimation.Rest = restTexture;
            this.PlayerAnimation.KnockDown = downTexture;

            PlayerNumber = WELSALORPlayerNumber.SlayerPlayer;
            // The back-reference is set before init and SetCurrentRestFrame run below.
            this.PlayerAnimation.PlayerRef = this;
            PlayerAnimation.TeamColor = "Slayer Gray";
            PlayerAnimation.WalkFrames = 4;
            PlayerAnimation.RestFrames = 3;
            PlayerAnimation.RestFrameSpace = 22;
            PlayerAnimation.WalkFrameSpace = 8;
            PlayerAnimation.KnockDownSpace = 16;
            this.PlayerAnimation.CurrentFrameCount = 2;
            this.PlayerAnimation.CenterPositionOffsetY = 170;
            this.PlayerAnimation.FootPosition = new Vector2(35, 78);

            this.PlayerAnimation.DisplayRect = new Rectangle(0, 0, 260, 260);
            this.PlayerAnimation.WalkDisplayRect = new Rectangle(0, 0, 260, 260);
            this.PlayerAnimation.RestDisplayRect = new Rectangle(0, 0, 260, 260);
            this.PlayerAnimation.KnockDownRect = new Rectangle(0, 0, 260, 260);
            this.PlayerAnimation.FrameSpace = 6;
            this.PlayerAnimation.init();
            this.PlayerAnimation.SetCurrentRestFrame();
            // The AI is given the opponent to act against, then its Player back-reference is set
            // to this.
            this.PlayerControl = new SlayerPlayerControlAI(opponent);
            this.PlayerControl.Player = this;
            this.PlayerStatus = null;
            Type = WELSALORCharacterType.Alien;
            Team = WELSALORTeam.Slayer;
            this.CollisionManager = new CollisionManager(this);
            this.CollisionManager.HitArea = new Rectangle(0, 0, 20, 50);
            this.CollisionManager.HitAreaOffset = new Vector2(70, 85);
            // The same body target rectangle is used for all eight directions.
            for (int i = 0; i < 8; i++)
            {
                this.CollisionManager.BodyTargetRegion[i] = new Rectangle(65, 73, 30, 65);
            }
            this.ProjectileManager = new ProjectileManager();
            this.Defense = new Defense();
        }

        public override void LoadContent(Microsoft.Xna.Framework.Content.ContentManager c)
        {
            PlayerStatData.SlashScore = 40;
            // The maximums come from the starting Health and Mana in the cloned data.
            MaxHealth = PlayerData.Health;
            MaxMana = PlayerData.Mana;
        }
    }
}
