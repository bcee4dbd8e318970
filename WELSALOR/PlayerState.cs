/*
 * Holds a player's current and previous MoveState together with a MoveLock. The constructor
 * creates the MoveLock, so it starts non-null, and all three are plain read-write properties.
 */
namespace welsalor
{
    public class PlayerState
    {
        MoveLock moveLock;
        MoveState moveState,lastState;

        public PlayerState()
        {
            moveLock = new MoveLock();
        }

        public MoveLock MoveLock
        {
            get { return moveLock; }
            set { moveLock = value; }
        }

        public MoveState MoveState
        {
            get { return moveState; }
            set { moveState = value; }
        }

        public MoveState LastState
        {
            get { return lastState;}
            set { lastState = value; }
        }
    }
}
