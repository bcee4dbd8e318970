/*
 * Builds an AI-driven monkey fighter on the slayer team. The constructor wires together its
 * animation, SlayerPlayerControlAI controller, collision regions, projectile manager and defense.
 * Textures arrive ready-made as arguments, and LoadContent only records the score value and takes
 * the maximum health and mana from the player data.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;


namespace welsalor
{
    class MonkeySlayer : Player
    {
        public MonkeySlayer(Vector2 startPosition, Texture2D walkTexture, Texture2D restTexture, Texture2D downTexture, welsalor_data.PlayerData data, Player opponent) : base()
        {
            IsAI = true;
            IsSlayer = true;
 
            // Works on the object returned by Clone rather than on the passed template; the as
            // cast yields null if Clone returns another type.
            PlayerData = data.Clone() as welsalor_data.PlayerData;
            PlayerAnimation = new SlayerPlayerAnimation();          
            PlayerAnimation.PlayerPosition = startPosition;
            PlayerAnimation.Walk = walkTexture;
            PlayerAnimation.Rest = restTexture;
            PlayerAnimation.KnockDown = downTexture;

            PlayerNumber = WELSALORPlayerNumber.SlayerPlayer;
            PlayerAnimation.PlayerRef = this;
            PlayerAnimation.TeamColor = "Slayer Gray";

            // Frame counts, spacing and display rectangles are all assigned before init and
            // SetCurrentRestFrame are called at the end of this block.
            PlayerAnimation.WalkFrames = 4;
            PlayerAnimation.RestFrames = 3;
            PlayerAnimation.RestFrameSpace = 22;
            PlayerAnimation.WalkFrameSpace = 8;
            PlayerAnimation.KnockDownSpace = 16;
            PlayerAnimation.CurrentFrameCount = 2;

            PlayerAnimation.CenterPositionOffsetY = 140;
            PlayerAnimation.FootPosition = new Vector2(35, 78);
            PlayerAnimation.DisplayRect = new Rectangle(0, 0, 200, 200);
            PlayerAnimation.WalkDisplayRect = new Rectangle(0, 0, 200, 200);
            PlayerAnimation.RestDisplayRect = new Rectangle(0, 0, 200, 200);
            PlayerAnimation.KnockDownRect = new Rectangle(0, 0, 200, 200);
            PlayerAnimation.FrameSpace = 6;
            PlayerAnimation.init();
            PlayerAnimation.SetCurrentRestFrame();
            // The controller receives the opponent here and gets its back-reference to this player
            // on the next line.
            PlayerControl = new SlayerPlayerControlAI(opponent);
            PlayerControl.Player = this;


            PlayerStatus = null;

            Type = WELSALORCharacterType.Monkey;
            Team = WELSALORTeam.Slayer;


            CollisionManager = new CollisionManager(this);
            CollisionManager.HitArea = new Rectangle(0, 0, 10, 20);
            CollisionManager.HitAreaOffset = new Vector2(65, 80);
            // All eight body target slots get the same rectangle, so the hit box does not change
            // with the index used.
            for (int i = 0; i < 8; i++)
            {
                CollisionManager.BodyTargetRegion[i] = new Rectangle(60, 70, 20, 35);
            }

            ProjectileManager = new ProjectileManager();
            Defense = new Defense();
        }

        public override void LoadContent(ContentManager c)
        {
            PlayerStatData.SlashScore = 50;
            // The maximums equal the cloned data's starting values.
            MaxHealth = PlayerData.Health;
            MaxMana = PlayerData.Mana;
               
        }
    }
}
