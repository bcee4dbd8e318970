/*
 * Base for a timed defensive effect attached to a player. It holds the texture, area, position,
 * duration and opacity that a caller draws and tests against. Its per-update tick heals the player
 * and raises a damage flag on fixed intervals. Subclasses override Initialize to start the effect
 * and UpdateDefense to move it, then call the base method so both interval timers keep running.
 * Each timer keeps its leftover time, so ticks stay on schedule across uneven frame lengths.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

using welsalor_data;

namespace welsalor
{
    public class Defense
    {
        #region Declerations
        private Texture2D defenseTexture;
        protected Rectangle defenseArea;
        private Vector2 defenseOffset;
        protected Vector2 position;
        private float duration;
        private float timeLeft;
        /// <summary>
        /// Only the alpha channel is changed after this, through setOpacityColor, which subclasses
        /// use to fade the effect.
        /// </summary>
        private Color opacityColor = new Color(255, 255, 255, 1f);
        public Vector2 Origin = new Vector2(0,0);
        public float Rotation = 0;
        public Vector2 ScreenPosition;
        public Rectangle DisplayRect;

        private bool active = false;
        public Direction CurrentDirection;



        /// <summary>
        /// Heal timer, in the same units as the elapsed value passed to UpdateDefense; one heal
        /// fires each time it passes TimePerHeal.
        /// </summary>
        private float ElapsedTime = 0;
        protected float TimePerHeal = 500;

        /// <summary>
        /// Separate timer for the damage flag; it runs alongside the heal timer and is never reset
        /// by it.
        /// </summary>
        private float ElapsedTimeDamage = 0;
        protected float TimePerDamage = 300;
        private bool damageActive = false;

        private int healTickCount = 0;

        public float TotalDurationElapsed;
        #endregion

        #region Members

        public Texture2D DefenseTexture
        {
            get { return defenseTexture; }
            set { defenseTexture = value; }
        }

        public Rectangle DefenseArea
        {
            get { return defenseArea; }
            set { defenseArea = value; }
        }
        public Vector2 DefenseOffset
        {
            get { return defenseOffset; }
            set { defenseOffset = value; }
        }
        public Vector2 Position
        {
            get { return position; }
            set { position = value; }
        }
        public float Duration
        {
            get { return duration; }
            set { duration = value; }
        }
        public float TimeLeft
        {
            get { return timeLeft; }
            set { timeLeft = value; }
        }
        
        public Color OpacityColor
        {
            get { return opacityColor; }
            set { opacityColor = value; }
        }
        /// <summary>
        /// Changes only alpha and leaves RGB as they are, so repeated calls fade the effect without
        /// tinting it.
        /// </summary>
        public void setOpacityColor(byte opacity)
        {
            opacityColor.A = opacity;
        }
        public bool Active
        {
            get { return active; }
            set { active = value; }
        }
        public bool DamageActive
        {
            get { return damageActive; }
            set { damageActive = value; }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Advances both timers by elapsed and handles at most one heal and one damage tick per
        /// call.
        /// </summary>
        public virtual void UpdateDefense(Player player,float elapsed,Vector2 offset)
        {

            ElapsedTime += elapsed;
            ElapsedTimeDamage += elapsed;

            // Uses if rather than while, so a single long frame still yields one heal. Subtracting
            // TimePerHeal keeps the remainder: 480 + 40 = 520 heals once and leaves 20.
            if (ElapsedTime > TimePerHeal)
            {
                ElapsedTime -= TimePerHeal;


                // health rejeneration
                if (player.PlayerData.Health < player.MaxHealth)
                {
                    player.PlayerData.Health += player.PlayerData.DefenseHealFactor;
                    // After the heal is added, health within one DefenseHealFactor of the maximum
                    // snaps to full. With max 100 and factor 10, health 85 becomes 95; 95 >= 90,
                    // so it is set to 100.
                    if (player.PlayerData.Health >= player.MaxHealth-player.PlayerData.DefenseHealFactor)
                        player.PlayerData.Health = player.MaxHealth;
                }

                healTickCount++;

            }

            // Once per TimePerDamage the flag is set. Nothing in this class clears it, so it stays
            // true until DamageActive is set false from outside.
            if (this.ElapsedTimeDamage > this.TimePerDamage)
            {
                this.ElapsedTimeDamage -= this.TimePerDamage;

                this.damageActive = true;
            

            }

        }
        public virtual void Initialize()
        {
        }
        #endregion
    }
}
