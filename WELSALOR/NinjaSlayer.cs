/*---
 * Description: This class is a derived class of Player, which represents the Ninja character with respect to its loaded
 * sprite set.
 * --- */



using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;


namespace welsalor
{
    /// <summary>
    /// An AI-controlled slayer opponent of the Ninja type, set up entirely in its constructor with
    /// fixed sprite and hit-area measurements.
    /// </summary>
    class NinjaSlayer : Player
    {
        public NinjaSlayer(Vector2 startPosition, Texture2D walkTexture, Texture2D restTexture, Texture2D downTexture, welsalor_data.PlayerData data, Player opponent)
        {
            IsAI = true;
            IsSlayer = true;
            // Health lost in CombatManager and the maxima read in LoadContent both use this cloned
            // object.
            PlayerData = data.Clone() as welsalor_data.PlayerData;
            PlayerAnimation = new SlayerPlayerAnimation();
            PlayerAnimation.PlayerPosition = startPosition;
            PlayerAnimation.Walk = walkTexture;
            PlayerAnimation.Rest = restTexture;
            PlayerAnimation.KnockDown = downTexture;

            PlayerNumber = WELSALORPlayerNumber.SlayerPlayer;

            PlayerAnimation.PlayerRef = this;
            
            PlayerAnimation.TeamColor = "Slayer Gray";


            //Texture Info:
            PlayerAnimation.WalkFrames = 4;
            PlayerAnimation.RestFrames = 3;
            PlayerAnimation.RestFrameSpace = 22;
            PlayerAnimation.WalkFrameSpace = 8;
            PlayerAnimation.KnockDownSpace = 16;

            PlayerAnimation.CurrentFrameCount = 2;

            PlayerAnimation.CenterPositionOffsetY = 160;
            PlayerAnimation.FootPosition = new Vector2(35, 78);

            PlayerAnimation.DisplayRect = new Rectangle(0, 0, 250, 250); //Standardize all to same size
            PlayerAnimation.WalkDisplayRect = new Rectangle(0, 0, 250, 250);
            PlayerAnimation.RestDisplayRect = new Rectangle(0, 0, 250, 250);
            PlayerAnimation.KnockDownRect = new Rectangle(0, 0, 250, 250);

            PlayerAnimation.FrameSpace = 6;


            // init runs only after every frame count, spacing and rectangle above has been
            // assigned, and the rest frame is chosen after init.
            PlayerAnimation.init();
            PlayerAnimation.SetCurrentRestFrame();

            // The AI control is given the opponent it plays against and is then linked back to
            // this player.
            PlayerControl = new SlayerPlayerControlAI(opponent);
            PlayerControl.Player = this;

            

            PlayerStatus = null;

                       
            Type = WELSALORCharacterType.Ninja;
            Team = WELSALORTeam.Slayer;

            CollisionManager = new CollisionManager(this);
            CollisionManager.HitArea = new Rectangle(0, 0, 10, 30);
            CollisionManager.HitAreaOffset = new Vector2(80, 75);
            // All eight body target regions get the same 20x53 rectangle, so the result does not
            // depend on which index is picked.
            for (int i = 0; i < 8; i++)
            {
                CollisionManager.BodyTargetRegion[i] = new Rectangle(75, 68, 20, 53);
            }

            //Creates ninja's projectile manager
            ProjectileManager = new ProjectileManager();

            //Sets new defense
            Defense = new Defense();
        }

        /// <summary>
        /// The content manager is not used; this only sets stats. In Slayer games, SlashScore 45 is
        /// what an attacker gains for bringing this slayer to zero health while it is still Alive.
        /// MaxHealth and MaxMana take whatever PlayerData holds when this runs, so it belongs
        /// before the player takes damage.
        /// </summary>
        public override void LoadContent(ContentManager c)
        {
            //Sets battle stats
            PlayerStatData.SlashScore = 45;           
            
            //Sets base values into player
            MaxHealth = PlayerData.Health;
            MaxMana = PlayerData.Mana;
        }
    }
}
