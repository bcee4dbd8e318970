/*
 * Base type for attack effects: it holds the position, drawing, damage, stun and knockback state
 * that the game and subclasses read and write directly. Subclasses override UpdateFrame and call
 * the base version last, which retires a projectile after a collision when DestroyOnCollision is
 * set.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace welsalor {
    public class Projectile {
        /// <summary>
        /// Normal projectiles get 0.9 scaled down by screen height: Y 0 gives 0.9, and Y 300 on a
        /// 600-high map gives 0.45. Behind projectiles return a constant 0.95, which is above any
        /// Normal value for a Y inside the map.
        /// </summary>
        public float getDrawOrder(int battleMapHeight) {
            if (ProjDrawOrder == ProjectileDrawOrder.Normal) return 0.9f * (1 - Math.Abs(this.ScreenPosition.Y / battleMapHeight));
            else return 0.95f;
        }

        protected Direction currentDirection;
        public Texture2D ProjectileTexture;
        public MoveState ProjectileMove;
        public Vector2 CurrentPosition;
        public Vector2 ScreenPosition;
        public Rectangle DisplayRect;
        public int Damage;
        public float Duration;
        public bool DestroyOnCollision = true;
        public int StunFactor;
        public int KnockBackFactor;
        public Player PlayerRef;
        public Rectangle CollisionArea;
        public bool IsActive;
        public bool HasCollided = false;
        public ProjectileDrawOrder ProjDrawOrder = ProjectileDrawOrder.Normal;
        public float Scale = 1;
        public float Rotation = 0;
        public Vector2 Origin = new Vector2(0, 0);
        public Vector2[] originationPoint;

        public Direction CurrentDirection {
            get { return currentDirection; }
            set { currentDirection = value; }
        }

        private Color opacityColor = new Color(255, 255, 255, 1.0f);

        public Color OpacityColor {
            get { return this.opacityColor; }
        }

        /// <summary>
        /// Changes only the alpha of the tint; the color channels stay 255.
        /// </summary>
        public void setOpacityColor(byte opacity) {
            this.opacityColor.A = opacity;
        }

        /// <summary>
        /// By default the reported direction is the projectile's own heading; subclasses may judge
        /// it by the defender's position instead.
        /// </summary>
        public virtual Direction GetCurrentDirection(Player defender) {
            return currentDirection;
        }

        public virtual void UpdateFrame(GameTime gameTime) {
            if (HasCollided && DestroyOnCollision)
                IsActive = false;
        }
    }
}
