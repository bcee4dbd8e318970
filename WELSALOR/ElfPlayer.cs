/*
 * Builds an elf fighter by wiring a fresh animation, human or AI control, status bar, hit-box
 * manager, projectile manager and defense onto one player, with the animation and control each
 * pointed back at it. Spawn position and facing come from the player number, and hit-box
 * rectangles are fixed pixel values. LoadContent later fills the stats from the elf's content data
 * and records the maximum health and mana. The parameterless constructor skips all of this, so
 * those members keep the base Player defaults.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

using welsalor_data;

namespace welsalor
{
    /// <summary>
    /// character elf class. inherited from Player
    /// </summary>
    public class ElfPlayer : Player
    {
        /// <summary>
        /// constructor
        /// initialize player AI, player animation, player team, player number from the parameters
        /// </summary>
        /// <param name="playerIndex">Player index (used for input)</param>
        /// <param name="playerNumber">Player nunmber</param>
        /// <param name="team">player team</param>
        /// <param name="isAI">is playing AI or human control</param>
        public ElfPlayer( PlayerIndex playerIndex, WELSALORPlayerNumber playerNumber, WELSALORTeam team, bool isAI )
        {
            IsAI = isAI;
            // Start facing comes from the player number, so each numbered slot spawns facing its
            // own fixed way.
            this.PlayerAnimation = new ElfPlayerAnimation( GameProperties.getPlayerStartDir( playerNumber ));

            this.PlayerAnimation.PlayerPosition = GameProperties.getPlayerStartPos( playerNumber );
            this.PlayerNumber = playerNumber;
            // The animation's UpdateFrame and UpdatePosition reach the CollisionManager and
            // IsSlayer through this reference, and CollisionManager is assigned further down, so
            // those calls must not run until construction finishes.
            this.PlayerAnimation.PlayerRef = this;
            this.PlayerAnimation.TeamColor = GameHelper.getColorString( team );

            if (!isAI)
            {
                this.PlayerControl = new ElfPlayerControlHuman();     
                // Only human control is told which PlayerIndex to read, so playerIndex has no
                // effect for AI players.
                this.PlayerControl.ControllingPlayer = playerIndex;
            }
            else
            {
                this.PlayerControl = new ElfPlayerControlAI();
            }

            // Both control kinds get the back-reference here, after the branch.
            this.PlayerControl.Player = this;
            this.PlayerStatus = new PlayerStatusBar(playerNumber, WELSALORCharacterType.Elf, team);


            // Set the target area for character
            this.Type = WELSALORCharacterType.Elf;
            this.Team = team;

            this.CollisionManager = new CollisionManager( this );

            this.CollisionManager.HitArea = new Rectangle( 0, 0, 20, 50 );
            this.CollisionManager.HitAreaOffset = new Vector2( 115, 150 );
            
            // All eight slots share one body target rectangle, while the punch and kick regions
            // below differ per slot.
            for(int i = 0 ; i < 8 ; i++ )
                this.CollisionManager.BodyTargetRegion[i] = new Rectangle( 110, 120, 30, 100 );

            this.CollisionManager.PunchRegion[0] = new Rectangle( 102, 142, 20, 40 );
            this.CollisionManager.PunchRegion[1] = new Rectangle( 125, 161, 40, 20 );
            this.CollisionManager.PunchRegion[2] = new Rectangle( 153, 136, 40, 20 );
            this.CollisionManager.PunchRegion[3] = new Rectangle( 147, 106, 40, 20 );
            this.CollisionManager.PunchRegion[4] = new Rectangle( 138,  93, 20, 40 );
            this.CollisionManager.PunchRegion[5] = new Rectangle( 84, 106, 40, 20 );
            this.CollisionManager.PunchRegion[6] = new Rectangle( 56, 118, 40, 20 );
            this.CollisionManager.PunchRegion[7] = new Rectangle( 55, 136, 40, 20 );

            this.CollisionManager.KickRegion[0] = new Rectangle( 104, 151, 20, 40 );
            this.CollisionManager.KickRegion[1] = new Rectangle( 121, 156, 40, 40 );
            this.CollisionManager.KickRegion[2] = new Rectangle( 130, 148, 60, 40 );
            this.CollisionManager.KickRegion[3] = new Rectangle( 162,  117, 20, 60 );
            this.CollisionManager.KickRegion[4] = new Rectangle( 139,  92, 20, 60 );
            this.CollisionManager.KickRegion[5] = new Rectangle( 86, 102, 20, 60 );
            this.CollisionManager.KickRegion[6] = new Rectangle( 55, 120, 60, 40 );
            this.CollisionManager.KickRegion[7] = new Rectangle( 56, 138, 60, 40 );

            // set up projectile manager
            this.ProjectileManager = new ProjectileManager();

            // set up defense
            this.Defense = new ElfDefense();
        }

        /// <summary>
        /// default contructor (In this class, this constructor is used for unit testing)
        /// </summary>
        public ElfPlayer() { }
        
        /// <summary>
        /// load elf character resources
        /// </summary>
        /// <param name="c">content manager</param>
        public override void LoadContent( Microsoft.Xna.Framework.Content.ContentManager c )
        {
            // ContentManager caches and returns the same object for repeated loads of one asset
            // name, so the clone keeps each elf's changes to its own data from reaching other
            // elves.
            this.PlayerData = c.Load<PlayerData>( "Character\\Elf\\ElfData" ).Clone() as PlayerData;

            // Maxima are copied before play changes PlayerData, so they keep the starting values.
            this.MaxHealth = this.PlayerData.Health;
            this.MaxMana = this.PlayerData.Mana;
        }
    }
}
