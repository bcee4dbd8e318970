using System;
using Microsoft.Xna.Framework;

namespace welsalor
{
    /// <summary>
    /// The animation of a slayer in slash mode: it walks, rests, kicks on
    /// contact (one hit frame a kick) and, once dead, lies down and fades away.
    /// The slayer classes give it their walk, rest and down sheets.
    /// </summary>
    public class SlayerPlayerAnimation : PlayerAnimation
    {
        #region Fields

        /// <summary>
        /// frameCount counts the updates spent in the current state. frames is the column of the
        /// sheet being shown.
        /// </summary>
        private int frameCount = 0;
        private int frames = 0;
        private bool isActive = true;

        #endregion

        public SlayerPlayerAnimation()
        {
            PlayerState = new PlayerState();
            PlayerState.MoveState = MoveState.Resting;
            // The kick lock lasts 30 updates. frameCount starts at 1 in a new state, so the hit
            // lands on update 15.
            KickFrameSpace = 30;
        }

        #region Properties

        /// <summary>
        /// False once a dead slayer has faded away: SpriteManager then removes it.
        /// </summary>
        public bool IsActive
        {
            get { return isActive; }
        }

        #endregion

        #region Animation

        /// <summary>
        /// Fades the dead slayer out a little each frame.
        /// </summary>
        public void FadeAway()
        {
            // Alpha falls by 5 per call. From 255 it reaches 5 after 50 calls, and the 51st call
            // marks the slayer inactive.
            if (OpacityColor.A > 5)
                setOpacityColor((byte)(OpacityColor.A - 5));
            else
                isActive = false;
        }

        public override void SetCurrentWalkFrame(Direction move)
        {
            currentDirection = move;
            lastDirection = move;
        }

        public override void SetCurrentRestFrame(Direction move)
        {
            currentDirection = move;
        }

        public override void UpdateFrame(GameTime gameTime)
        {
            base.UpdateFrame(gameTime);

            // A new state starts its animation from its first frame and a fresh count.
            if (PlayerState.MoveState != PlayerState.LastState)
            {
                frameCount = 0;
                frames = 0;
            }
            frameCount++;
            // Cleared on every update, so a kick can hit only on the one update the Kick case
            // allows.
            PlayerRef.CollisionManager.KickCanHit = false;

            switch (PlayerState.MoveState)
            {
                case MoveState.Walking:
                    DisplayRect = WalkDisplayRect;
                    CurrentFrame = Walk;
                    if (frameCount > WalkFrameSpace)
                    {
                        frameCount = 0;
                        frames = (frames + 1) % WalkFrames;
                    }
                    break;
                case MoveState.KnockDown:
                    DisplayRect = KnockDownRect;
                    CurrentFrame = KnockDown;
                    // Holds each knock-down frame for KnockDownSpace updates, then stays on the
                    // third frame (index 2).
                    frames = Math.Min(frameCount / KnockDownSpace, 2);
                    break;
                case MoveState.Kick:
                    // the kick hits on its middle frame only
                    PlayerRef.CollisionManager.KickCanHit = frameCount == KickFrameSpace / 2;
                    DisplayRect = RestDisplayRect;
                    CurrentFrame = Rest;
                    break;
                default:
                    DisplayRect = RestDisplayRect;
                    CurrentFrame = Rest;
                    if (frameCount > RestFrameSpace)
                    {
                        frameCount = 0;
                        frames = (frames + 1) % RestFrames;
                    }
                    break;
            }

            DisplayRectX = DisplayRect.Width * frames;
            // Sheet rows follow the order of Direction, and columns are the animation frames.
            DisplayRectY = (int)currentDirection * DisplayRect.Height;

            PlayerState.MoveLock.UpdateLock(PlayerRef);
            if (PlayerState.MoveState == MoveState.Kick && !PlayerState.MoveLock.Locked)
                PlayerState.MoveState = MoveState.Resting;
            // after the kick's end, so that the next kick counts its frames from 0
            PlayerState.LastState = PlayerState.MoveState;
        }

        #endregion
    }
}
