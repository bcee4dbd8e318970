/*
 * Builds a battle by hand, without the loading screens. The constructor runs on the game thread
 * and loads the alien arena map and two players: a human Ninja on pad One facing right at
 * (400,400), and an AI Alien on pad Two facing left at (500,400). Step repeats the order of work
 * of one battle frame. Each test presses a button, runs a counted number of frames and checks
 * health, stun, position or animation frames. xunit makes a new instance for each test, so every
 * test starts from fresh players, though the static game state they share is set again each time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Xunit;

namespace welsalor.Tests
{
    /// <summary>
    /// Hits, defense and knockback through the players, collision and combat managers as SpriteManager joins them.
    /// </summary>
    public class CombatTests
    {
        BattleMap map = new BattleMap(Arena.AlienArena);
        PlayerManager players = new PlayerManager();
        /// <summary>
        /// Every Step advances animations by a fixed 16 ms, so 22 steps are 352 ms of game time.
        /// </summary>
        GameTime frame = new GameTime(TimeSpan.Zero, TimeSpan.FromMilliseconds(16));

        public CombatTests()
        {
            // Loading uses the graphics device, so it runs on the game thread, as the test bodies
            // do.
            GameThread.Run(Load);
        }

        void Load()
        {
            Game game = GameThread.Game;
            GraphicsData.Initialize(game.GraphicsDevice);
            GameProperties.Initialize(game.GraphicsDevice);
            // gameType and soundFX are static, so these lines also hold for any test that runs
            // after this one.
            GameProperties.gameType = GameType.SinglePlayer;
            GameProperties.soundFX = false;

            ContentManager content = new ContentManager(game.Services, "Content");
            // The map is set up and its collision data built before CombatManager is given it.
            // Offset zero makes screen positions equal map positions, which Place and the hit
            // checks count on.
            map.setUpBattleMap(map.arena, content);
            map.SetCollisionData();
            map.Offset = Vector2.Zero;
            CombatManager.Initialize(map);

            // The last argument marks the AI: the Ninja is human and the Alien is the AI.
            players.createAddPlayer(WELSALORCharacterType.Ninja, PlayerIndex.One, WELSALORPlayerNumber.Player1, WELSALORTeam.BlueTeamOne, false);
            players.createAddPlayer(WELSALORCharacterType.Alien, PlayerIndex.Two, WELSALORPlayerNumber.Player2, WELSALORTeam.RedTeamTwo, true);
            foreach (Player p in players.Players)
            {
                p.LoadContent(content);
                p.PlayerAnimation.LoadContent(content);
                // Each player is given the whole list, itself included.
                p.setOpponents(players.Players);
                p.CollisionManager.battleMapRef = map;
                p.CollisionManager.playerManager = players;
            }
            Place(Attacker, 400, 400);
            Place(Defender, 500, 400);
            // One Step before any test places both body target regions, which the hit checks and
            // the projectile test read.
            Step();
        }

        Player Attacker { get { return players.Players[0]; } }
        Player Defender { get { return players.Players[1]; } }

        /// <summary>
        /// Puts a player at a map position as SpriteManager.LoadContent does, facing the other player.
        /// </summary>
        void Place(Player p, float x, float y)
        {
            p.PlayerAnimation.PlayerPosition = new Vector2(x, y);
            // CurrentTile is the foot point in tiles of 20 pixels: position plus FootPosition,
            // divided by 20.
            p.PlayerAnimation.CurrentTile = (p.PlayerAnimation.PlayerPosition + p.PlayerAnimation.FootPosition) / 20;
            p.PlayerAnimation.ScreenPosition = p.PlayerAnimation.PlayerPosition + map.Offset;
            // Each player faces the other: the attacker looks right, toward the defender 100
            // pixels to its right.
            p.PlayerAnimation.CurrentDirection = p == Attacker ? Direction.Right : Direction.Left;
        }

        /// <summary>
        /// One frame of SpriteManager.Update: body targets, hits, then each player's animation.
        /// </summary>
        void Step()
        {
            foreach (Player p in players.Players)
            {
                // Body regions are kept per direction and relative to the sprite; offsetting the
                // current one by the screen position puts it where the player stands.
                Rectangle body = p.CollisionManager.BodyTargetRegion[(int)p.PlayerAnimation.CurrentDirection];
                body.Offset((int)p.PlayerAnimation.ScreenPosition.X, (int)p.PlayerAnimation.ScreenPosition.Y);
                p.CollisionManager.CurrentBodyTargetRegion = body;
            }
            // All body regions are placed before any hit check, so neither player is tested
            // against a region left from the last frame.
            foreach (Player p in players.Players)
            {
                p.CollisionManager.IsCombatCollidingWith(p.Opponents, map.Offset);
                p.CollisionManager.IsProjectileCollidingWith(p.Opponents);
                p.PlayerAnimation.UpdateFrame(frame);
            }
        }

        [Fact]
        public void PunchAndKickThatLandTakeHealthAndStun()
        {
            GameThread.Run(() =>
            {
                int health = Defender.PlayerData.Health;
                // X is the punch. The test expects it to land exactly once within the next 22
                // steps (352 ms).
                Attacker.PlayerControl.XButtonPressed();
                for (int i = 0; i < 22; i++)
                    Step();
                Assert.Equal(health - Attacker.PlayerData.PunchDamage, Defender.PlayerData.Health);
                Assert.True(Defender.PlayerControl.IsStunned);

                // Both players are put back at their starting places, so the kick starts from the
                // same distance as the punch.
                Place(Attacker, 400, 400);
                Place(Defender, 500, 400);
                Attacker.PlayerControl.AButtonPressed();
                for (int i = 0; i < 22; i++)
                    Step();
                // A is the kick. Its damage adds to the punch's, and the defender is stunned
                // again.
                Assert.Equal(health - Attacker.PlayerData.PunchDamage - Attacker.PlayerData.KickDamage, Defender.PlayerData.Health);
                Assert.True(Defender.PlayerControl.IsStunned);
            });
        }

        [Fact]
        public void ProjectileThatLandsTakesHealthAndStuns()
        {
            GameThread.Run(() =>
            {
                int health = Defender.PlayerData.Health;
                // B fires the projectile. After 14 steps the test expects it to be the first entry
                // in the attacker's list.
                Attacker.PlayerControl.BButtonPressed();
                for (int i = 0; i < 14; i++)
                    Step();
                Projectile star = Attacker.ProjectileManager.ProjectileList[0];
                // The star is moved onto the corner of the defender's body region rather than
                // flown there, so the hit does not depend on flight time.
                star.ScreenPosition = new Vector2(Defender.CollisionManager.CurrentBodyTargetRegion.X, Defender.CollisionManager.CurrentBodyTargetRegion.Y);
                star.UpdateFrame(frame);
                Step();
                Assert.Equal(health - star.Damage, Defender.PlayerData.Health);
                Assert.True(Defender.PlayerControl.IsStunned);
                Assert.True(star.HasCollided);

                // spent, it stays in the list until the next frame and hurts no more
                star.UpdateFrame(frame);
                Step();
                Assert.Equal(health - star.Damage, Defender.PlayerData.Health);
            });
        }

        [Fact]
        public void DefendingPlayerHealsAndTakesReducedDamageWithoutStun()
        {
            GameThread.Run(() =>
            {
                // The defender starts at full health, so the assertion below is MaxHealth - 100
                // plus one heal.
                Defender.PlayerData.Health -= 100;
                Defender.PlayerControl.LeftBumperPressed();
                // With the left bumper held, this single UpdateDefense call heals by
                // DefenseHealFactor exactly once.
                Defender.Defense.UpdateDefense(Defender, 600, map.Offset);
                Assert.Equal(Defender.MaxHealth - 100 + Defender.PlayerData.DefenseHealFactor, Defender.PlayerData.Health);

                int health = Defender.PlayerData.Health;
                // While the defense is up, this attack costs the defender 10 health and causes no
                // stun.
                CombatManager.ResolveMeleeAttack(Attacker, Defender, 100, 20);
                Assert.Equal(health - 10, Defender.PlayerData.Health);
                Assert.False(Defender.PlayerControl.IsStunned);
            });
        }

        [Fact]
        public void KnockBackPushesByItsFactorAndStopsAtAWall()
        {
            GameThread.Run(() =>
            {
                // A factor of 20 pushes right by 20 pixels, so x goes from 500 to 520.
                KnockBackManager.KnockBackMelee(Direction.Right, Defender, 20, map);
                Assert.Equal(520, Defender.PlayerAnimation.PlayerPositionX);

                // At x 40 the defender is near the left border. A push of 200 to the left is cut
                // short at tile 2, the first tile past the two tiles of wall.
                Place(Defender, 40, 400);
                KnockBackManager.KnockBackMelee(Direction.Left, Defender, 200, map);
                Assert.Equal(2, (int)Defender.PlayerAnimation.CurrentTile.X);
            });
        }

        [Fact]
        public void MovesGoTheDistanceAsked()
        {
            GameThread.Run(() =>
            {
                CollisionManager c = Attacker.CollisionManager;
                // Whole-number moves go exactly that far: (400,400) becomes (395,397).
                c.ChangeCharacterPositionX(-5);
                c.ChangeCharacterPositionY(-3);
                Assert.Equal(new Vector2(395, 397), Attacker.PlayerAnimation.PlayerPosition);

                // a float move goes in steps of 0.4
                c.ChangeCharacterPositionX(-2.4f);
                // 395 - 2.4 gives 392.6 and 397 + 2.4 gives 399.4. Adding up steps of 0.4 drifts
                // slightly, so the checks allow three decimal places.
                c.ChangeCharacterPositionY(2.4f);
                Assert.Equal(392.6f, Attacker.PlayerAnimation.PlayerPosition.X, 3);
                Assert.Equal(399.4f, Attacker.PlayerAnimation.PlayerPosition.Y, 3);
            });
        }

        [Fact]
        public void KnockedDownPlayerShowsEachFrameOfItsFall()
        {
            GameThread.Run(() =>
            {
                List<int> frames = new List<int>();
                // KnockDown is set directly, without a hit, so only the animation is under test.
                Defender.PlayerAnimation.PlayerState.MoveState = MoveState.KnockDown;
                for (int i = 0; i < 20; i++)
                {
                    Step();
                    // DisplayRect.X divided by its width gives the frame's column in the sheet: 0,
                    // 1 or 2 widths in.
                    frames.Add(Defender.PlayerAnimation.DisplayRect.X / Defender.PlayerAnimation.DisplayRect.Width);
                }
                // Across 20 steps, the frames first seen must be 0, then 1, then 2, and no others.
                Assert.Equal(new[] { 0, 1, 2 }, frames.Distinct());
            });
        }

        [Fact]
        public void ProjectileAtAWallIsDestroyedUnlessItFliesAwayFromIt()
        {
            GameThread.Run(() =>
            {
                // the map's border is two tiles of wall
                Assert.False(Attacker.CollisionManager.destroyProjectile(new Vector2(10, 2), Direction.Down));
                // (2,2) is the corner free tile, so DownLeft heads into the left wall and the
                // projectile is destroyed. At (10,2), beside the top wall, Up heads into the wall
                // and is destroyed, while Down heads away from it and survives.
                Assert.True(Attacker.CollisionManager.destroyProjectile(new Vector2(2, 2), Direction.DownLeft));
                Assert.True(Attacker.CollisionManager.destroyProjectile(new Vector2(10, 2), Direction.Up));
            });
        }
    }
}
