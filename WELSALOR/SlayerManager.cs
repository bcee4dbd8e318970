/*
 * Supplies the computer-controlled slayer opponents and the mana power-ups of slayer mode.
 * LoadContent must run first: it loads walk, rest and down textures and PlayerData for seven
 * slayer kinds, giving most of them the team color picked in the constructor. createNewSlayer
 * builds the slayer that matches an arena. NextLevel raises the level and, at higher levels,
 * strengthens that arena's PlayerData through upgradeSlayer. RollPowerUp occasionally spawns a
 * mana power-up, and UpdatePowerUps ages the power-ups, queues expired ones for removal and pulses
 * their shader intensity.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using welsalor_data;

namespace welsalor
{
    public class SlayerManager
    {
        private Random random = new Random();
        public int currentLevel = 1;

        public List<PowerUp> PowerUps = new List<PowerUp>();
        public List<PowerUp> PowerUpsToRemove = new List<PowerUp>();
        public Effect PowerUpEffect;
        public Texture2D AlienSlayerWalk;
        public Texture2D MonkeySlayerWalk;
        public Texture2D CyborgSlayerWalk;
        public Texture2D ElfSlayerWalk;
        public Texture2D MageSlayerWalk;
        public Texture2D NinjaSlayerWalk;
        public Texture2D NjDevilSlayerWalk;

        public Texture2D AlienSlayerRest;
        public Texture2D MonkeySlayerRest;
        public Texture2D CyborgSlayerRest;
        public Texture2D ElfSlayerRest;
        public Texture2D MageSlayerRest;
        public Texture2D NinjaSlayerRest;
        public Texture2D NjDevilSlayerRest;

        public Texture2D AlienSlayerDown;
        public Texture2D MonkeySlayerDown;
        public Texture2D CyborgSlayerDown;
        public Texture2D ElfSlayerDown;
        public Texture2D MageSlayerDown;
        public Texture2D NinjaSlayerDown;
        public Texture2D NjDevilSlayerDown;

        public Texture2D StunnedTextureSlayer;

        public PlayerData AlienSlayerData;
        public PlayerData MonkeySlayerData;
        public PlayerData CyborgSlayerData;
        public PlayerData ElfSlayerData;
        public PlayerData MageSlayerData;
        public PlayerData NinjaSlayerData;
        public PlayerData DevilSlayerData;

        private float RUNSPEED_LEFT_RIGHT = 1.2f;

        private float RUNSPEED_UP_DOWN = 1.2f;


        /// <summary>
        /// RollPowerUp succeeds when a draw from 0 to 9999 is below 25, which is a 25-in-10000
        /// (0.25%) chance per roll.
        /// </summary>
        private int powerUpChances = 10000;
        private int manaPowerUpChance= 25;

        public Texture2D ManaUpTexture;

        public float slayerTimeCount = 0;
        /// <summary>
        /// NextLevel lowers this by one per call until it reaches 0, and Reset restores it to 25.
        /// </summary>
        public float slayerDelay = 25;
        public int timePerLevelChange = 30;

        public string slayerTeamColor = "Blue";


        public SlayerManager(WELSALORTeam opponentTeam)
        {
            // Teams below RedTeamTwo take the color string of the next team value; RedTeamTwo and
            // any team above it keep the default Blue.
            if (opponentTeam < WELSALORTeam.RedTeamTwo)
                slayerTeamColor = GameHelper.getColorString(opponentTeam + 1);
        }


        public void LoadContent(ContentManager c, Game game)
        {
            #region Textures.Player2

            // Each game.Tick call runs one pass of the game loop between the first few loads.
            game.Tick();
            // Alien, monkey, elf, mage and ninja assets take a team-color suffix; the cyborg and
            // NJDevil assets are loaded without one.
            AlienSlayerWalk = c.Load<Texture2D>("Character\\Alien\\AlienWalk" + slayerTeamColor);
            game.Tick();
            MonkeySlayerWalk = c.Load<Texture2D>("Character\\Monkey\\MonkeyWalk" + slayerTeamColor);
            game.Tick();
            CyborgSlayerWalk = c.Load<Texture2D>("Character\\Cyborg\\CyborgWalk");
            game.Tick();
            ElfSlayerWalk = c.Load<Texture2D>("Character\\Elf\\ElfWalk" + slayerTeamColor);
            MageSlayerWalk = c.Load<Texture2D>("Character\\Mage\\MageWalk" + slayerTeamColor);
            NinjaSlayerWalk = c.Load<Texture2D>("Character\\Ninja\\NinjaWalk" + slayerTeamColor);
            NjDevilSlayerWalk = c.Load<Texture2D>("Character\\NJDevil\\NJDevilWalk");

            AlienSlayerRest = c.Load<Texture2D>("Character\\Alien\\AlienRest" + slayerTeamColor);
            MonkeySlayerRest = c.Load<Texture2D>("Character\\Monkey\\MonkeyRest" + slayerTeamColor);
            CyborgSlayerRest = c.Load<Texture2D>("Character\\Cyborg\\CyborgRest");
            ElfSlayerRest = c.Load<Texture2D>("Character\\Elf\\ElfRest" + slayerTeamColor);
            MageSlayerRest = c.Load<Texture2D>("Character\\Mage\\MageRest" + slayerTeamColor);
            NinjaSlayerRest = c.Load<Texture2D>("Character\\Ninja\\NinjaRest" + slayerTeamColor);
            NjDevilSlayerRest = c.Load<Texture2D>("Character\\NJDevil\\NJDevilRest");

            AlienSlayerDown = c.Load<Texture2D>("Character\\Alien\\AlienDown" + slayerTeamColor);
            MonkeySlayerDown = c.Load<Texture2D>("Character\\Monkey\\MonkeyDown" + slayerTeamColor);
            CyborgSlayerDown = c.Load<Texture2D>("Character\\Cyborg\\CyborgDown");
            ElfSlayerDown = c.Load<Texture2D>("Character\\Elf\\ElfDown" + slayerTeamColor);
            MageSlayerDown = c.Load<Texture2D>("Character\\Mage\\MageDown" + slayerTeamColor);
            NinjaSlayerDown = c.Load<Texture2D>("Character\\Ninja\\NinjaDown" + slayerTeamColor);
            NjDevilSlayerDown = c.Load<Texture2D>("Character\\NJDevil\\NJDevilDown");

            // upgradeSlayer later changes these PlayerData objects in place. ContentManager
            // returns its cached instance when a name is loaded again, so the upgrades outlive a
            // second LoadContent on the same manager.
            AlienSlayerData = c.Load<PlayerData>("Character\\Slayers\\AlienSlayerData");
            MonkeySlayerData = c.Load<PlayerData>("Character\\Slayers\\MonkeySlayerData");
            CyborgSlayerData = c.Load<PlayerData>("Character\\Slayers\\CyborgSlayerData");
            ElfSlayerData = c.Load<PlayerData>("Character\\Slayers\\ElfSlayerData");
            MageSlayerData = c.Load<PlayerData>("Character\\Slayers\\MageSlayerData");
            NinjaSlayerData = c.Load<PlayerData>("Character\\Slayers\\NinjaSlayerData");
            DevilSlayerData = c.Load<PlayerData>("Character\\Slayers\\DevilSlayerData");

            ManaUpTexture = c.Load<Texture2D>("PowerUp\\mana_banana");

            PowerUpEffect = c.Load<Effect>("Effects\\BrightBlur");
            #endregion
        }

        /// <summary>
        /// After this call, upgradeSlayer would dereference null PlayerData, and createNewSlayer
        /// would pass null data to the new slayer.
        /// </summary>
        public void UnloadContent()
        {
            #region Textures.Player2

            AlienSlayerWalk.Dispose();
            MonkeySlayerWalk.Dispose();
            CyborgSlayerWalk.Dispose();
            ElfSlayerWalk.Dispose();
            MageSlayerWalk.Dispose();
            NinjaSlayerWalk.Dispose();
            NjDevilSlayerWalk.Dispose();

            AlienSlayerRest.Dispose();
            MonkeySlayerRest.Dispose();
            CyborgSlayerRest.Dispose();
            ElfSlayerRest.Dispose();
            MageSlayerRest.Dispose();
            NinjaSlayerRest.Dispose();
            NjDevilSlayerRest.Dispose();

            AlienSlayerDown.Dispose();
            MonkeySlayerDown.Dispose();
            CyborgSlayerDown.Dispose();
            ElfSlayerDown.Dispose();
            MageSlayerDown.Dispose();
            NinjaSlayerDown.Dispose();
            NjDevilSlayerDown.Dispose();

            AlienSlayerData = null;
            MonkeySlayerData = null;
            CyborgSlayerData = null;
            ElfSlayerData = null;
            MageSlayerData = null;
            NinjaSlayerData = null;
            DevilSlayerData = null;


            #endregion

        }

        public void NextLevel(SlayerArena slayerArena)
        {
            // Example: starting at level 1, no upgrade happens up to level 25. The first upgrade
            // comes at level 26 and then at every second level, so by level 30 the arena's slayer
            // data has gained 3 kick damage and 6 health.
            this.currentLevel++;
            // Level n leaves the delay at 26 minus n, so it reaches 0 at level 26 and stays there.
            if (slayerDelay > 0)
                slayerDelay--;

            if (this.currentLevel >= 25)
            {
                if (this.currentLevel % 2 == 0)
                {
                    upgradeSlayer(slayerArena);

                }
            }
        }

        /// <summary>
        /// Only the counters go back; PlayerData already raised by upgradeSlayer keeps its higher
        /// stats.
        /// </summary>
        public void Reset()
        {
            currentLevel = 1;
            slayerTimeCount = 0;
            slayerDelay = 25;
        }

        public Player createNewSlayer(SlayerArena slayerArena, Vector2 startPos, Player opponent)
        {
            // Each arena maps to one slayer kind, and alien also covers any arena not listed.
            // upgradeSlayer uses the same mapping, so an upgrade lands on the data this method
            // passes for that arena.
            switch (slayerArena)
            {

                case SlayerArena.Grass:
                    return new ElfSlayer(startPos, this.ElfSlayerWalk, this.ElfSlayerRest, this.ElfSlayerDown, this.ElfSlayerData, opponent);
                case SlayerArena.Moon:
                    return new AlienSlayer(startPos, this.AlienSlayerWalk, this.AlienSlayerRest, this.AlienSlayerDown, this.AlienSlayerData, opponent);
                case SlayerArena.Snow:
                    return new NJDevilSlayer(startPos, this.NjDevilSlayerWalk, this.NjDevilSlayerRest, this.NjDevilSlayerDown, this.DevilSlayerData, opponent);
                case SlayerArena.Chip:
                    return new CyborgSlayer(startPos, this.CyborgSlayerWalk, this.CyborgSlayerRest, this.CyborgSlayerDown, this.CyborgSlayerData, opponent);
                case SlayerArena.Desert:
                    return new NinjaSlayer(startPos, this.NinjaSlayerWalk, this.NinjaSlayerRest, this.NinjaSlayerDown, this.NinjaSlayerData, opponent);
                case SlayerArena.Dungeon:
                    return new MageSlayer(startPos, this.MageSlayerWalk, this.MageSlayerRest, this.MageSlayerDown, this.MageSlayerData, opponent);
                case SlayerArena.Chess:
                    return new MonkeySlayer(startPos, this.MonkeySlayerWalk, this.MonkeySlayerRest, this.MonkeySlayerDown, this.MonkeySlayerData, opponent);
                default:
                    return new AlienSlayer(startPos, this.AlienSlayerWalk, this.AlienSlayerRest, this.AlienSlayerDown, this.AlienSlayerData, opponent);
            }
        }

        public void upgradeSlayer(SlayerArena slayerArena)
        {
            // Each call adds 1 kick damage and 2 health to one arena's data, with no upper limit.
            switch (slayerArena)
            {
                case SlayerArena.Grass:
                    this.ElfSlayerData.KickDamage += 1;
                    this.ElfSlayerData.Health += 2;
                    break;
                case SlayerArena.Moon:
                    this.AlienSlayerData.KickDamage += 1;
                    this.AlienSlayerData.Health += 2;
                    break;
                case SlayerArena.Snow:
                    this.DevilSlayerData.KickDamage += 1;
                    this.DevilSlayerData.Health += 2;
                    break;
                case SlayerArena.Chip:
                    this.CyborgSlayerData.KickDamage += 1;
                    this.CyborgSlayerData.Health += 2;
                    break;
                case SlayerArena.Desert:
                    this.NinjaSlayerData.KickDamage += 1;
                    this.NinjaSlayerData.Health += 2;
                    break;

                case SlayerArena.Dungeon:
                    this.MageSlayerData.KickDamage += 1;
                    this.MageSlayerData.Health += 2;
                    break;
                case SlayerArena.Chess:
                    this.MonkeySlayerData.KickDamage += 1;
                    this.MonkeySlayerData.Health += 2;
                    break;
                default:
                    this.AlienSlayerData.KickDamage += 1;
                    this.AlienSlayerData.Health += 2;
                    break;
            }
        }

        public void RollPowerUp(Vector2 pos) {
            // The power-up's source rectangle covers the whole mana texture, and every spawned
            // power-up is passed the same PowerUpEffect object.
            if (random.Next(0, powerUpChances) < manaPowerUpChance)
                PowerUps.Add(new PowerUp(pos, this.ManaUpTexture, new Rectangle(0, 0, ManaUpTexture.Width, ManaUpTexture.Height), PowerUpType.ManaUp, PowerUpEffect));
        }

        public void UpdatePowerUps(float Elapsed)
        {
            // Expired or inactive power-ups are only queued in PowerUpsToRemove, because removing
            // them from PowerUps inside this foreach would make the enumerator throw.
            foreach(PowerUp pUp in PowerUps) {
                pUp.Elapsed += Elapsed;
                if (pUp.Elapsed > pUp.Duration)
                {
                    pUp.PowerUpActive = false;
                }
                if (!pUp.PowerUpActive)
                    PowerUpsToRemove.Add(pUp);
                // Intensity moves 0.1 per call and reverses only after it passes a bound, so it
                // overshoots by up to 0.1: with a max of 1.0 it climbs to about 1.1 before it
                // falls.
                if (pUp.wayUp)
                {
                    pUp.Intensity += .1f;
                }
                else
                    pUp.Intensity -= .1f;
                if (pUp.Intensity > pUp.max)
                    pUp.wayUp = false;
                else if (pUp.Intensity < pUp.min)
                    pUp.wayUp = true;

                pUp.PowerUpEffect.Parameters["Intensity"].SetValue(pUp.Intensity);
            }
        }
    }
}
