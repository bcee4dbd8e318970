/*
 * Counts down a movement lock by one tick per UpdateLock call, then releases it and clears the
 * stun flag once the count is spent.
 */
using Microsoft.Xna.Framework;
namespace welsalor
{
    /// <summary>
    /// Current Player Movement Lock Status
    /// </summary>
    public class MoveLock
    {
        bool locked = false;
        int lockCount = 0;

        public MoveLock()
        {

        }

        public bool Locked
        {
            get { return locked; }
        }

        public void SetLock(int frames)
        {
            if (frames > 0)
            {
                lockCount = frames;
                locked = true;
            }
        }

        public void SetLockInMilliseconds(float milliseconds)
        {
            // Converts milliseconds to 60-per-second ticks, so 500 gives 30. Unlike SetLock, a
            // value of 0 still locks until the next UpdateLock.
            lockCount = (int)(milliseconds / 1000f * 60f);
            locked = true;
        }

        /// <summary>
        /// After SetLock(3), the lock holds through three calls and releases on the fourth.
        /// </summary>
        public void UpdateLock(Player player)
        {
            if (lockCount > 0)
                lockCount--;
            else if (lockCount == 0)
            {
                locked = false;
                player.PlayerControl.IsStunned = false;
            }
        }

    }
}
