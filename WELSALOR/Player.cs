using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using welsalor_data;

namespace welsalor
{
    /// <summary>
    /// One combatant: its data, team, and the components that move, draw and defend it. Most
    /// members are plain slots with no checks, filled by whoever builds the player. LoadContent is
    /// a hook for subclasses.
    /// </summary>
    public class Player
    {
        /// <summary>
        /// player state alive or dead
        /// </summary>
        private ActiveState activeState;

        /// <summary>
        /// character info that will be defined in xml
        /// </summary>
        private PlayerData playerData;

        /// <summary>
        /// character stats that will be defined in xml (played counter, hp gained, hox gained)
        /// </summary>
        private PlayerStatData playerStatData = new PlayerStatData();

        /// <summary>
        /// Character's maxHealth, maxMana
        /// Max values for UI display purpose
        /// </summary>
        private int maxHealth, maxMana;

        /// <summary>
        /// player team(Red, Blue)
        /// </summary>
        private WELSALORTeam team;

        /// <summary>
        /// player character type
        /// </summary>
        private WELSALORCharacterType type;

        /// <summary>
        /// player control (keyboard, Xbox controller)
        /// </summary>
        private PlayerControl playerControl;

        /// <summary>
        /// animation of player
        /// </summary>
        private PlayerAnimation playerAnimation;

        /// <summary>
        /// player satus ( hp, mp, stance)
        /// </summary>
        private PlayerStatusBar playerStatus;

        /// <summary>
        /// character's hit box manager
        /// </summary>
        private CollisionManager collisionManager;

        /// <summary>
        /// List of opponent players
        /// </summary>
        private List<Player> opponents;

        /// <summary>
        /// player number is a name for this player (P1, P2, P3, P4)
        /// </summary>
        private WELSALORPlayerNumber playerNumber;

        /// <summary>
        /// projectile manager of this player
        /// </summary>
        private ProjectileManager projectileManager;

        /// <summary>
        /// defense of this player
        /// </summary>
        private Defense defense;

        /// <summary>
        /// is this player AI or not
        /// </summary>
        private bool isAI;

        /// <summary>
        /// is this player a slayer or not
        /// </summary>
        private bool isSlayer;

        /// <summary>
        /// count wins and losses of this player or not
        /// </summary>
        private bool isWinOrLossCountable = true;

        /// <summary>
        /// number of time this player lost
        /// </summary>
        private int lossCount = 0;

        /// <summary>
        /// number of time this player won
        /// </summary>
        private int winCount = 0;
        

        /// <summary>
        /// Constrcutor
        /// </summary>
        public Player()
        {
            // PlayerData has a value from the start, so reads such as PlayerData.Name work before
            // any data is assigned.
            playerData = new PlayerData();
            // New players start alive.
            activeState = ActiveState.Alive;
        }

        /// <summary>
        /// player state alive or dead
        /// </summary>
        public ActiveState ActiveState
        {
            set { activeState = value; }
            get { return activeState; }
        }

        /// <summary>
        /// character info that will be defined in xml
        /// </summary>
        public PlayerData PlayerData
        {
            set { playerData = value; }
            get { return playerData; }
        }

        /// <summary>
        /// character stats that will be defined in xml (played counter, hp gained, hox gained)
        /// </summary>
        public PlayerStatData PlayerStatData
        {
            set { playerStatData = value; }
            get { return playerStatData; }
        }

        /// <summary>
        /// Character's maxHealth
        /// Max values for UI display purpose
        /// </summary>
        public int MaxHealth
        {
            // No range check; stays 0 until assigned.
            set { maxHealth = value; }
            get { return maxHealth; }
        }

        /// <summary>
        /// Character's maxMana
        /// Max values for UI display purpose
        /// </summary>
        public int MaxMana
        {
            set { maxMana = value; }
            get { return maxMana; }
        }

        /// <summary>
        /// player team(Red, Blue)
        /// </summary>
        public WELSALORTeam Team
        {
            set { team = value; }
            get { return team; }
        }

        /// <summary>
        /// player character type
        /// </summary>
        public WELSALORCharacterType Type
        {
            set { type = value; }
            get { return type; }
        }

        /// <summary>
        /// player control (keyboard, Xbox controller)
        /// </summary>
        public PlayerControl PlayerControl
        {
            set { playerControl = value; }
            get { return playerControl; }
        }

        /// <summary>
        /// animation of player
        /// </summary>
        public PlayerAnimation PlayerAnimation
        {
            set { playerAnimation = value; }
            get { return playerAnimation; }
        }

        /// <summary>
        /// player satus ( hp, mp, stance)
        /// </summary>
        public PlayerStatusBar PlayerStatus
        {
            set { playerStatus = value; }
            get { return playerStatus; }
        }

        /// <summary>
        /// character's hit box manager
        /// </summary>
        public CollisionManager CollisionManager
        {
            set { collisionManager = value; }
            get { return collisionManager; }
        }

        /// <summary>
        /// List of opponent players
        /// </summary>
        public List<Player> Opponents
        {
            get
            {
                // Null until setOpponents has run once.
                return opponents;
            }
        }

        /// <summary>
        /// set opponents
        /// </summary>
        /// <param name="players"></param>
        public void setOpponents(List<Player> players)
        {
            // The existing list is cleared rather than replaced, so a list already taken from
            // Opponents sees the new contents.
            if( opponents == null )
                opponents = new List<Player>();
            else
                opponents.Clear();

            // An opponent is any player on another team, so teammates and this player are left
            // out. Team is read at call time, so a later team change needs another call. players
            // must not be null, and an empty list leaves no opponents.
            for( int i = 0; i < players.Count; i++ )
                if( players[i].Team != this.Team )
                {
                    opponents.Add( players[i] );
                }



        }

        /// <summary>
        /// player number is a name for this player (P1, P2, P3, P4)
        /// </summary>
        public WELSALORPlayerNumber PlayerNumber
        {
            set { playerNumber = value; }
            get { return playerNumber; }
        }

        /// <summary>
        /// projectile manager of this player
        /// </summary>
        public ProjectileManager ProjectileManager
        {
            set { projectileManager = value; }
            get { return projectileManager; }
        }

        /// <summary>
        /// defense of this player
        /// </summary>
        public Defense Defense
        {
            set { defense = value; }
            get { return defense; }
        }

        /// <summary>
        /// is this player AI or not
        /// </summary>
        public bool IsAI
        {
            set { isAI = value; }
            get { return isAI; }
        }

        /// <summary>
        /// is this player a slayer or not
        /// </summary>
        public bool IsSlayer
        {
            set { isSlayer = value; }
            get { return isSlayer; }
        }
        
        /// <summary>
        /// count wins and losses of this player or not
        /// </summary>
        public bool IsWinOrLossCountable
        {
            // Starts true, so results count unless a caller turns this off.
            set { isWinOrLossCountable = value; }
            get { return isWinOrLossCountable; }
        }

        /// <summary>
        /// number of time this player lost
        /// </summary>
        public int LossCount
        {
            // Plain counter with no bounds check.
            set { lossCount = value; }
            get { return lossCount; }
        }

        /// <summary>
        /// number of time this player won
        /// </summary>
        public int WinCount
        {
            set { winCount = value; }
            get { return winCount; }
        }

        /// <summary>
        /// load character resources (the could be override by the inherite class)
        /// </summary>
        /// <param name="c">content manager</param>
        public virtual void LoadContent( ContentManager c )
        {
        }

        
    }
}
