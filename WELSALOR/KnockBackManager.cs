using System;
using Microsoft.Xna.Framework;

namespace welsalor
{
    /* ClassName: KnockBackManager
     * Class is responsible for pushing a hit player away from the attack*/
    public static class KnockBackManager
    {
        #region Knock Back
        /// <summary>
        /// Pushes the defender along the attacker's direction
        /// </summary>
        public static void KnockBackMelee(Direction direction, Player defender, int factor, BattleMap battleMap)
        {
            KnockBack(direction, defender, factor);
        }

        /// <summary>
        /// Pushes the defender along the projectile's direction
        /// </summary>
        public static void KnockBackProjectile(Projectile projectile, Player defender, BattleMap battleMap)
        {
            KnockBack(projectile.GetCurrentDirection(defender), defender, projectile.KnockBackFactor);
        }

        /// <summary>
        /// Moves the player factor pixels along the direction, one pixel at a time,
        /// through its collision manager, so that walls and players stop it
        /// </summary>
        private static void KnockBack(Direction direction, Player player, int factor)
        {
            // Direction counts eighths of a turn from Down: x and y are -1, 0 or 1
            int x = (int)Math.Round(Math.Sin((int)direction * MathHelper.PiOver4));
            // Worked values: 0 gives (0, 1); 1 gives (1, 1) because 0.707 rounds to 1; 3 gives (1,
            // -1).
            int y = (int)Math.Round(Math.Cos((int)direction * MathHelper.PiOver4));
            CollisionManager collisionManager = player.CollisionManager;

            // One pixel per step, with the flags read again before each pixel. Each axis is
            // checked on its own, so a blocked axis still lets the other move. A factor of 0 or
            // less moves nothing.
            for (int i = 0; i < factor; i++)
            {
                if ((x > 0 && !collisionManager.Right) || (x < 0 && !collisionManager.Left))
                    collisionManager.ChangeCharacterPositionX(x);
                if ((y > 0 && !collisionManager.Bottom) || (y < 0 && !collisionManager.Top))
                    collisionManager.ChangeCharacterPositionY(y);
            }
        }
        #endregion
    }
}
