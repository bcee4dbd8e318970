/*
 * Holds the AI tuning for a computer-controlled fighter: a direction-change delay and an indexed
 * list of moves, each with a random duration range, a required movement and a detection rectangle.
 * SetFacingDirection is a static helper that picks one of eight directions from the relative foot
 * positions of two players. It needs no AIManager instance and keeps no state.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace welsalor
{
    public class AIManager
    {
        public float DirectionChangeDelay;
        /// <summary>
        /// Moves are looked up by list position, so a move's index here is the id that GetMove
        /// expects.
        /// </summary>
        public List<AIMove> AIMoves = new List<AIMove>();

        public AIManager(float dirDelay)
        {
            DirectionChangeDelay = dirDelay;
        }

        /// <summary>
        /// Plain list indexing: an id outside 0..Count-1 throws ArgumentOutOfRangeException instead
        /// of returning null.
        /// </summary>
        public AIMove GetMove(int moveId)
        {
            return AIMoves[moveId];
        }

        /// <summary>
        /// Compares foot points (position plus FootPosition) with a 40-pixel dead band on each
        /// axis. For example, opponent foot (100,100) and AI foot (200,200): 100 &lt; 200-40, so
        /// the upper branch is taken, and 100 &lt; 200-40 again, so UpLeft.
        /// </summary>
        public static Direction SetFacingDirection(Player opponent, Player aiAttacker)
        {
                Vector2 oppPos = opponent.PlayerAnimation.PlayerPosition + opponent.PlayerAnimation.FootPosition;
                Vector2 aiPos = aiAttacker.PlayerAnimation.PlayerPosition + aiAttacker.PlayerAnimation.FootPosition;

                if (oppPos.Y < aiPos.Y - 40)
                {
                        if (oppPos.X < aiPos.X - 40)
                        { 
                            return Direction.UpLeft; 
                        }
                    else if (oppPos.X > aiPos.X + 40)
                    {
                            return Direction.UpRight; 
                    }
                    else
                            return Direction.Up;
                        
                }
                else if (oppPos.Y > aiPos.Y + 40)
                {
                    if (oppPos.X < aiPos.X - 40)
                    {
                            return Direction.DownLeft; 
                        }

                    else if (oppPos.X > aiPos.X + 40)
                    {
                            return Direction.DownRight; 
                    }
                    else
                        return Direction.Down;
                }
                else if (oppPos.Y >= aiPos.Y - 40 && oppPos.Y <= aiPos.Y + 40)//middle
                {
                    if (oppPos.X <= aiPos.X)
                    {
                        return Direction.Left;
                    }
                    else if (oppPos.X >= aiPos.X)
                    {
                        return Direction.Right; 
                    }
                    else
                        return Direction.Down;
                }
                else
                    return Direction.Down;
        }
    }

    /// <summary>
    /// One AI move: bounds for how long it lasts, the movement it needs and the rectangle that
    /// triggers it.
    /// </summary>
    public class AIMove
    {
        private int moveId;

        private float durationLowerBound;
        private float durationUpperBound;
        private float duration;

        public AIMovements movementRequired;

        //The set radius to activate an attack.
        private Rectangle detectionRect;
        

        /// <summary>
        /// Duration is not set here; it stays 0 until assigned through the property.
        /// </summary>
        public AIMove(float minDuration, float maxDuration, int moveId, AIMovements movementReq, Rectangle detectRect)
        {
            this.durationLowerBound = minDuration;
            this.durationUpperBound = maxDuration;
            this.moveId = moveId;
            this.movementRequired = movementReq;
            this.DetectionRect = detectRect;
        }

        public AIMove(float minDuration, float maxDuration, int moveId, AIMovements movementReq, Vector2 detectRect)
        {
          
        }

        public int MoveId
        {
            get { return moveId; }
            set { moveId = value; }
        }

        public float DurationLowerBound
        {
            get { return durationLowerBound; }
            set { durationLowerBound = value; }
        }

        public float DurationUpperBound
        {
                
            get { return durationUpperBound; }
            set { durationUpperBound = value; }
        }

        /// <summary>
        /// The current duration, kept apart from the lower and upper bounds so a caller can store a
        /// value between them.
        /// </summary>
        public float Duration
        {
            get { return duration; }
            set { duration = value; }
        }

        public AIMovements MovementRequired
        {
            get { return movementRequired; }
            set { movementRequired = value; }
        }

        public Rectangle DetectionRect
        {
            get { return detectionRect; }
            set { detectionRect = value; }
        }
    }
}
