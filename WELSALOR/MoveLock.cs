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

        public void SetLock(int i)
        {
            if (i > 0)
            {
                lockCount = i;
                locked = true;
            }
        }

        public void SetLockInMilliseconds(float m)
        {
            lockCount = (int)(m / 1000f * 60f);
            locked = true;
        }

        public void UpdateLock(Player p)
        {
            if (lockCount > 0)
                lockCount--;
            else if (lockCount == 0)
            {
                locked = false;
                p.PlayerControl.IsStunned = false;
            }
        }

    }
}
