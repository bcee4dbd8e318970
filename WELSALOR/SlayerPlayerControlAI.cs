/*
 * Drives a slash-mode slayer each frame through HandleInput, which keeps a target, retargets when
 * it dies, kicks on body overlap and otherwise turns and steps toward it. A kick sets the Kick
 * state and a move lock of KickFrameSpace frames. HandleInput returns early while that lock holds,
 * so the slayer stands until SlayerPlayerAnimation ends the kick.
 */
using System;
using Microsoft.Xna.Framework;

namespace welsalor
{
    /// <summary>
    /// The control of a slayer: it walks to its target, the nearest living
    /// player, and kicks it on contact.
    /// </summary>
    public class SlayerPlayerControlAI : PlayerControl
    {
        #region Fields

        private const float RUNSPEED = 1.2f;

        private Player target;

        #endregion

        public SlayerPlayerControlAI(Player opponent)
        {
            target = opponent;
            RunSpeed = RUNSPEED;
        }

        #region Input

        public override void HandleInput(GameTime gameTime)
        {
            // Dead or kicking slayers take no action this frame.
            if (Player.ActiveState == ActiveState.Dead || Player.PlayerAnimation.PlayerState.MoveLock.Locked)
                return;

            if (target.ActiveState == ActiveState.Dead)
            {
                Player nearest = null;
                // Only Alive opponents count, and nearness compares PlayerPosition values, not
                // body centers.
                foreach (Player p in Player.Opponents)
                {
                    if (p.ActiveState == ActiveState.Alive && (nearest == null || distanceTo(p) < distanceTo(nearest)))
                        nearest = p;
                }
                // With no living opponent the dead target is kept, so the search runs again next
                // frame.
                if (nearest == null)
                {
                    AtRest();
                    return;
                }
                target = nearest;
            }

            if (Player.CollisionManager.CurrentBodyTargetRegion.Intersects(target.CollisionManager.CurrentBodyTargetRegion))
            {
                AButtonPressed();
                return;
            }

            // from the middle of its body to the middle of the target's, on the map
            Vector2 way = bodyCenter(target) - bodyCenter(Player);

            // the 8 directions in the order of Direction: Down, DownRight, Right, ...
            int sector = (int)Math.Round(Math.Atan2(way.X, way.Y) / (Math.PI / 4));
            // Atan2 takes X first, so straight down is angle 0; for example way (10, 10) gives π/4
            // and sector 1, and way (-10, 0) gives -2, which wraps to 6.
            Player.PlayerAnimation.SetCurrentWalkFrame((Direction)((sector + 8) % 8));

            // An axis moves only while more than RunSpeed remains on it, so a way.X of 0.5 gives
            // no horizontal step; a blocked side flag also stops it.
            if (way.X > RunSpeed && !Player.CollisionManager.Right)
                Player.CollisionManager.ChangeCharacterPositionX(RunSpeed);
            else if (way.X < -RunSpeed && !Player.CollisionManager.Left)
                Player.CollisionManager.ChangeCharacterPositionX(-RunSpeed);
            if (way.Y > RunSpeed && !Player.CollisionManager.Bottom)
                Player.CollisionManager.ChangeCharacterPositionY(RunSpeed);
            else if (way.Y < -RunSpeed && !Player.CollisionManager.Top)
                Player.CollisionManager.ChangeCharacterPositionY(-RunSpeed);

            Player.PlayerAnimation.AtRest = false;
            Player.PlayerAnimation.PlayerState.MoveState = MoveState.Walking;
        }

        private static Vector2 bodyCenter(Player p)
        {
            // The region is picked by the current facing, and adding the player position turns its
            // center into map coordinates.
            Point center = p.CollisionManager.BodyTargetRegion[(int)p.PlayerAnimation.CurrentDirection].Center;
            return p.PlayerAnimation.PlayerPosition + new Vector2(center.X, center.Y);
        }

        private float distanceTo(Player p)
        {
            return Vector2.Distance(p.PlayerAnimation.PlayerPosition, Player.PlayerAnimation.PlayerPosition);
        }

        #endregion

        #region Moves

        public override void AtRest()
        {
            Player.PlayerAnimation.AtRest = true;
            Player.PlayerAnimation.PlayerState.MoveState = MoveState.Resting;
        }

        /// <summary>
        /// The kick: it hits once, in the middle of the lock.
        /// </summary>
        public override void AButtonPressed()
        {
            Player.PlayerAnimation.PlayerState.MoveState = MoveState.Kick;
            // The lock lasts KickFrameSpace frames, and SlayerPlayerAnimation lets the kick hit
            // only on the middle one.
            Player.PlayerAnimation.PlayerState.MoveLock.SetLock(Player.PlayerAnimation.KickFrameSpace);
        }

        #endregion
    }
}
