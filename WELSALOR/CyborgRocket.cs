/*
 * Moves one rocket of a volley in the player's facing direction with a sideways drift. It then
 * turns into an explosion that slows down, plays four frames, fades out and deactivates itself.
 * The constructor seeds its own Random so each rocket gets its own travel limit. It also picks a
 * launch point by direction and varies drift and speed by rocket number. UpdateFrame switches to
 * the explosion branch once the travelled distance reaches that limit or a collision is reported.
 * On every update it also repositions the collision box and moves the rocket before calling the
 * base update.
 */
using System;

using Microsoft.Xna.Framework;

namespace welsalor
{
    internal class CyborgRocket : Projectile
    {
        private int rocketNum;
        private int maxDistance;
        private float distanceCount;
        Random randomEffect = new Random();

        //positioning
        Vector2 CollisionOffset = new Vector2(45, 45);
        float range = 1.7f;
        float rangeInc = 0.4f;
        float straightSpeed = 8.5f;
        float diagSpeed = 6.5f;

        //animation stuff
        byte opac = 255;
        byte opacInc = 45;
        int frameCount = 0;
        int frameDelay = 0;
        bool hasExploded = false;

        #region Constructor

		public CyborgRocket( Player pRef, int seed, int num )
		{
            //allow different random effects for different rockets
            randomEffect = new Random(seed);
            rocketNum = num;
            // Next's upper bound is exclusive, so the rocket explodes once distanceCount reaches a
            // value from 50 to 299.
            maxDistance = randomEffect.Next(50, 300);
            
			PlayerRef = pRef;

			IsActive = true;
			StunFactor = pRef.PlayerData.Special2StunFactor;
			KnockBackFactor = pRef.PlayerData.Special2KnockBackFactor;
			originationPoint = new Vector2[8];

			// Damage stays 0 during flight; only the explosion branch below sets it.
			Damage = 0;
			DisplayRect = new Rectangle(0, 0,
				100, 100);

			CurrentPosition = new Vector2(
				pRef.PlayerAnimation.PlayerPosition.X,
				pRef.PlayerAnimation.PlayerPosition.Y);
			CurrentDirection = pRef.PlayerAnimation.CurrentDirection;
			CollisionArea = new Rectangle(0, 0,
				10, 10);
			ProjectileTexture = pRef.PlayerAnimation.Projectile2;
			DestroyOnCollision = false;

			originationPoint[0] = new Vector2(124, 188);
			originationPoint[1] = new Vector2(201, 165);
			originationPoint[2] = new Vector2(208, 96);
			originationPoint[3] = new Vector2(178, 40);
			originationPoint[4] = new Vector2(80, 36);
			originationPoint[5] = new Vector2(1, 83);
			originationPoint[6] = new Vector2(-11, 129);
			originationPoint[7] = new Vector2(35, 164);

			// The integer value of currentDirection indexes the eight launch points, so it must
			// lie in 0..7 or the array access throws.
			CurrentPosition.X += originationPoint[(int)currentDirection].X;
			CurrentPosition.Y += originationPoint[(int)currentDirection].Y;

            //spread the rockets apart
            if (rocketNum == 1)
                range = 0;
            else if (rocketNum == 2)
                range = -range;
            else if (rocketNum == 3)
            {
                // Rocket 1 gets no drift, rocket 2 only mirrors the drift to -1.7, and rocket 3
                // mirrors it and also slows; rocket 4 or any other number keeps +1.7.
                range = -range;
                // Dividing by 1.3 slows rockets 3 and 4 to about 6.54 straight and 5.0 diagonal.
                straightSpeed /= 1.3f;
                diagSpeed /= 1.3f;
            }
            else if (rocketNum == 4)
            {
                straightSpeed /= 1.3f;
                diagSpeed /= 1.3f;
            }
		}
	
		#endregion


		#region UpdateFrame

		public override void UpdateFrame(GameTime gameTime)
		{
            // distanceCount never decreases, so once the limit is reached this branch runs on
            // every later update.
            if (distanceCount >= maxDistance || HasCollided)
            {
                // Setting frameDelay to 8 on the first explosion update makes the > 7 check below
                // pass at once, so the first frame and its damage land on that same update.
                if (!hasExploded) frameDelay = 8; //hit the ground
                if (straightSpeed > 0 || diagSpeed > 0)
                {
                    // Speeds fall by 0.4 per update and snap to 0 below that, taking about 22
                    // updates from 8.5 and 17 from 6.5; range steps down only from positive values
                    // (1.7, 1.3, ..., 0.1, -0.3, then 0), while negative drift is zeroed on the
                    // first update.
                    if (straightSpeed > rangeInc) straightSpeed -= rangeInc; else straightSpeed = 0;
                    if (diagSpeed > rangeInc) diagSpeed -= rangeInc; else diagSpeed = 0;
                    if (range > 0) range -= rangeInc; else range = 0;
                }
                hasExploded = true;

			    // frameCount reaches 4 only after the last explosion frame is drawn, so fading
			    // starts one update after each later advance, every 8 updates, with DisplayRect.X
			    // held at 300.
			    if ( frameCount > 3 )
			    {
					frameCount = 3;
                    // Opacity goes 255, 210, 165, 120, 75, 30, and at 30 the <= 45 check
                    // deactivates the rocket after five fade steps.
                    opac -= opacInc; //fade out

                    setOpacityColor(opac); //set color (fading out)
                    // 210 occurs only on the first fade step, so the cue plays once per volley,
                    // from rocket 4 alone.
                    if (opac == 210 && rocketNum == 4) //hard to hear
                        AudioManager.PlayCue("CyborgExplosion");
                    if (opac <= opacInc) //fade completely
                        IsActive = false;    //destroy
			    }

			    if ( frameDelay > 7 )
			    {
                    // The 50x50 box at offset 25 keeps the same center, 50 by 50 inside the
                    // 100x100 cell, as the 10x10 flight box at offset 45.
                    CollisionOffset.X = 25;
                    CollisionOffset.Y = 25;
                    CollisionArea.Height = 50;
                    CollisionArea.Width = 50;
                    // Damage is set only on frame-advance updates and cleared by the else on all
                    // others, so an exploding rocket hits once every 8 updates.
                    Damage = PlayerRef.PlayerData.Special2Damage; //do damage after exploding

				    DisplayRect.X = 100 * frameCount;
				    frameDelay = 0;
				    frameCount++;
			    }
			    else Damage = 0; //no damage when exploding, but about to

			    frameDelay++;
            }
           
            // ScreenPosition is refreshed by the base update at the end, so this box follows the
            // previous update's position.
            CollisionArea.X = (int)(ScreenPosition.X + CollisionOffset.X);
            CollisionArea.Y = (int)(ScreenPosition.Y + CollisionOffset.Y);

            //straight movement with a single small sideways drift
            switch (currentDirection)
            {
                case Direction.Down:
                    CurrentPosition.Y += straightSpeed;
                    CurrentPosition.X += range;
                    break;
                case Direction.DownRight:
                    CurrentPosition.X += diagSpeed;
                    // Diagonal drift bends only the vertical step; for rocket 2 moving down-right,
                    // Y grows by 6.5 - 1.7 = 4.8 per update.
                    CurrentPosition.Y += (diagSpeed + range);
                    break;
                case Direction.Right:
                    CurrentPosition.X += straightSpeed;
                    CurrentPosition.Y += range;
                    break;
                case Direction.UpRight:
                    CurrentPosition.X += diagSpeed;
                    CurrentPosition.Y -= (diagSpeed + range);
                    break;
                case Direction.Up:
                    CurrentPosition.Y -= straightSpeed;
                    CurrentPosition.X += range;
                    break;
                case Direction.UpLeft:
                    CurrentPosition.X -= diagSpeed;
                    CurrentPosition.Y -= (diagSpeed + range);
                    break;
                case Direction.Left:
                    CurrentPosition.X -= straightSpeed;
                    CurrentPosition.Y += range;
                    break;
                case Direction.DownLeft:
                    CurrentPosition.X -= diagSpeed;
                    CurrentPosition.Y += (diagSpeed + range);
                    break;
            }
            
            // Distance counts straightSpeed even on diagonals, and keeps growing more slowly as
            // the explosion slows the rocket.
            distanceCount += straightSpeed;
            

			//base updates screen positions, rotation matrixes, etc.
			base.UpdateFrame(gameTime);
		}

		#endregion
	}
}
