/*
 * Runs one battle. One of three constructors builds the players and the map and loads their
 * content. After that, each Update counts down the match clock, spawns and removes slayer enemies,
 * moves players and projectiles, checks collisions, scrolls the map and decides when a match or
 * set ends. Update and Draw share the players held by PlayerManager, the BattleMap offset that
 * turns map positions into screen positions, and static settings in GameProperties such as game
 * type, clock seconds and game and set state. realPlayerList holds only the non-slayer players,
 * and the scroll, health-bar and game-over checks count against it while enemies come and go in
 * the main list. A BattleScreen must be passed in through BattleScreenReference before Reset runs
 * or Update reaches a level change or game over. The game type must match the constructor used,
 * since only the slayer constructor creates a SlayerManager.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
namespace welsalor
{
    /// <summary>
    /// DrawableGameComponent whose Update and Draw overrides hold the per-frame battle logic and
    /// rendering; DestroyContentManager turns Enabled off so the game stops calling Update on it.
    /// </summary>
    class SpriteManager : DrawableGameComponent
    {
        /// <summary>
        /// Created in LoadContent and kept apart from Game.Content, so that DestroyContentManager
        /// can dispose of the map and player assets in one call; slayers spawned during play load
        /// through Game.Content instead.
        /// </summary>
        ContentManager spriteManagerContent;
        /// <summary>
        /// Supplies the GraphicsDevice and SpriteBatch used by Draw and receives the message box
        /// screens shown when saving fails or trial mode blocks unlocking.
        /// </summary>
        ScreenManager screenManager; 
        /// <summary>
        /// Set through BattleScreenReference; Reset, the slayer level-up and every game-over branch
        /// write text and messages to it, so it must be set before any of them run.
        /// </summary>
        BattleScreen battleScreenReference;
        /// <summary>
        /// Holds the live player list; in slayer games spawned enemies are appended to it and
        /// expired ones removed, so its count changes during play.
        /// </summary>
        public PlayerManager playerManager;
        /// <summary>
        /// Created only by the slayer constructor and left null otherwise; each use is guarded by a
        /// check that GameProperties.gameType is Slayer.
        /// </summary>
        public SlayerManager slayerManager;
        
        /// <summary>
        /// Picks the slayer spawn edge and the position along that edge.
        /// </summary>
        Random random = new Random();
        /// <summary>
        /// Supplies the scroll Offset, the edge regions that trigger scrolling, the map size used
        /// to cull projectiles, and the textures drawn behind and in front of the players.
        /// </summary>
        public BattleMap battleMap;

        // Match info (timer) assets
        Vector2 matchInfoPosition = new Vector2(GraphicsData.ScreenCenterPoint.X, GraphicsData.VPort.TitleSafeArea.Top + 7);
        /// <summary>
        /// Second and third lines of match info, centred horizontally 32 and 67 pixels below the
        /// top of the title-safe area; the sudden death line appears only in timed non-slayer games
        /// once the clock reaches zero.
        /// </summary>
        Vector2 timerPosition = new Vector2(GraphicsData.ScreenCenterPoint.X, GraphicsData.VPort.TitleSafeArea.Top + 32);
        Vector2 suddenDeathPosition = new Vector2(GraphicsData.ScreenCenterPoint.X, GraphicsData.VPort.TitleSafeArea.Top + 67);
        /// <summary>
        /// Milliseconds gathered since the clock last dropped a second; Update subtracts 1000 per
        /// tick, so leftover time carries into the next second.
        /// </summary>
        float TotalElapsed = 0.0f;


        // Item drawing list
        Texture2D hitAreaDebug;
        Texture2D collisionDebug;
        /// <summary>
        /// Set through IsPaused; while it is true, Update does nothing except clear the scroll
        /// flags, so the match clock also stops.
        /// </summary>
        bool isPaused = false;

        /// <summary>
        /// Slayers whose animation reports inactive are collected here during the player loop and
        /// removed after it, because removing entries by index inside that loop would shift the
        /// players that follow.
        /// </summary>
        List<Player> toSlayerRemove = new List<Player>();
        /// <summary>
        /// Filled per player with projectiles to drop, which are then removed after the foreach,
        /// because a List cannot be changed while a foreach walks it.
        /// </summary>
        List<Projectile> toProjectileRemove = new List<Projectile>();
        /// <summary>
        /// Replaced in each Draw by the list GameHelper.setDrawOrder returns, which fixes the order
        /// in which players, defenses and other objects are painted.
        /// </summary>
        List<DrawableObject> DrawObjectList = new List<DrawableObject>();
        public bool collisionDebugOn = true;

        /// <summary>
        /// Scroll requests for the current Update. They are cleared at its start, set either by the
        /// BattleMap Detect methods or by the region counts, and read once at the end to call the
        /// matching Scroll method.
        /// </summary>
        bool mapScrollLeft = false;
        bool mapScrollRight = false;
        bool mapScrollUp = false;
        bool mapScrollDown = false;
        /// <summary>
        /// True when at least one real player's hit area touches that edge region in this Update;
        /// at the end of Update a set flag blocks scrolling toward the opposite side.
        /// </summary>
        bool playerInLeftBox = false;
        bool playerInRightBox = false;
        bool playerInTopBox = false;
        bool playerInBottomBox = false;

        // new region based startPoint
        short[] regionDetection = new short[4];

        /// <summary>
        /// Allows at most one save attempt per set; it is cleared after a trial-mode refusal or a
        /// save attempt and set again only by ResetMatch.
        /// </summary>
        bool canSave = true;

        /// <summary>
        /// Counts Updates from 1 up to framesPerManaRegen and wraps to 0; mana is added only on
        /// Updates where it equals 1, so with 30 that happens once every 30 unpaused Updates.
        /// </summary>
        int frameCountManaRegen = 0;
        int framesPerManaRegen = 30;

        /// <summary>
        /// Updates since the last slayer spawn, compared against slayerManager.slayerDelay.
        /// </summary>
        int frameCountSlayer = 0;
        /// <summary>
        /// Raised when the human wins the set against the AI outside trial mode; other screens can
        /// read it to unlock the next opponent.
        /// </summary>
        public bool AIEnemyDefeated = false;

        /// <summary>
        /// Counts passes of the per-player loop, not Updates: with two players it rises by two per
        /// Update, and whenever it reaches 10 only the player being processed at that moment has
        /// its collision direction values reset.
        /// </summary>
        int collisionFrameCount = 0;
        /// <summary>
        /// In the two non-slayer constructors this is assigned the same List object as
        /// playerManager.Players, so both names share one list; the slayer constructor fills a
        /// separate list with only non-slayer players, which lets Reset rebuild the player list
        /// from it.
        /// </summary>
        List<Player> realPlayerList = new List<Player>(); // holds list of real players only


        // Constructor
        public SpriteManager(ScreenManager screenManager, WELSALORCharacterType HUMAN_TYPE, WELSALORCharacterType AI_TYPE, WELSALORTeam humanTeam, WELSALORTeam AITeam,PlayerIndex playerIndex, Arena arena)
            : base(screenManager.Game)
        {
            // Prepare game play operations
            GameProperties.gameState = ActiveGameState.Playing;
            // gameState and setState are both set before any player exists, so in a timed game the
            // first Update already counts down the clock.
            GameProperties.setState = ActiveSetState.SetActive;
            this.screenManager = screenManager;
            
            playerManager = new PlayerManager();
            // Both players share the given playerIndex; the human is created as Player1 with false
            // as the last argument and the AI as Player2 with true.
            playerManager.createAddPlayer(HUMAN_TYPE, playerIndex, WELSALORPlayerNumber.Player1, humanTeam, false);
            playerManager.createAddPlayer(AI_TYPE, playerIndex, WELSALORPlayerNumber.Player2, AITeam, true);

            // The BattleMap is built before LoadContent, which reads its arena and map data to
            // load textures and collision data.
            battleMap = new BattleMap(arena);

            foreach (Player p in playerManager.Players)
            {
                // Each player receives the complete player list, itself included; in slayer games
                // Update repeats this for non-slayer players every frame so that newly spawned
                // enemies are included.
                p.setOpponents(playerManager.Players);
            }
            // This copies the reference, not the list: clearing either name clears both.
            realPlayerList = playerManager.Players;

            // Content is loaded from the constructor, so the map and players must be set up before
            // this call.
            LoadContent();
        }

        // single player mode constructor
        public SpriteManager(ScreenManager screenManager, PlayerManager playerManager, Arena arena) : base(screenManager.Game)
        {
            GameProperties.gameState = ActiveGameState.Playing;
            GameProperties.setState = ActiveSetState.SetActive;
            this.screenManager = screenManager;

            // The caller supplies a PlayerManager whose players already exist.
            this.playerManager = playerManager;

            this.battleMap = new BattleMap(arena);

            foreach (Player p in playerManager.Players)
            {
                p.setOpponents(playerManager.Players);
            }

            realPlayerList = playerManager.Players;

            LoadContent();
        }

        // slayer constructor
        public SpriteManager(ScreenManager screenManager, PlayerManager playerManager, SlayerArena slayerArena) : base(screenManager.Game)
        {
            GameProperties.gameState = ActiveGameState.Playing;
            GameProperties.setState = ActiveSetState.SetActive;

            this.screenManager = screenManager;

            this.playerManager = playerManager;
            
            // The slayer manager takes the team of the first player, so the supplied list must not
            // be empty.
            this.slayerManager = new SlayerManager(playerManager.Players[0].Team);

            // Uses the SlayerArena overload; because the game type is Slayer, LoadContent later
            // sets up the map from battleMap.slayerArena.
            this.battleMap = new BattleMap(slayerArena);

            foreach (Player p in playerManager.Players)
            {
                p.setOpponents(playerManager.Players);

                // Only non-slayer players go into realPlayerList, which Reset later uses to
                // restore the list without enemies.
                if (!p.IsSlayer)
                    realPlayerList.Add(p);
            }
            LoadContent();
        }

        // Initializers
        public override void Initialize()
        {
            // Initialize for battle play setup
            isPaused = false;
            // Hands the map to the combat system; this runs after the constructor has already
            // loaded content.
            CombatManager.Initialize(battleMap);
            
            // The clock is 60 times the timeLimit value cast to int, so a value of 3 gives 180
            // seconds.
            if (GameProperties.timedGame)
            {
                GameProperties.timeLimitSeconds = 60 * (int)GameProperties.timeLimit;
            }
            // Slayer mode overrides the timed setting: the clock counts down to the next level
            // instead, starting at timePerLevelChange.
            if (GameProperties.gameType == GameType.Slayer)
                GameProperties.timeLimitSeconds = slayerManager.timePerLevelChange;

            
        }

        /// <summary>
        /// Starts a new set: it clears win and loss counts and stats, allows saving again, marks
        /// the set active and then runs the per-match Reset.
        /// </summary>
        public void ResetMatch()
        {
            canSave = true;

            foreach (Player p in playerManager.Players)
            {
                p.LossCount = 0;
                p.WinCount = 0;
                // A fresh PlayerStatData discards the slash score and other stats gathered in the
                // previous set.
                p.PlayerStatData = new PlayerStatData();
            }

            GameProperties.setState = ActiveSetState.SetActive;

            Reset();
        }

        /// <summary>
        /// Prepares the next match of a set, or the first one after ResetMatch. It restores the
        /// clock, drops slayer enemies, resets the map and respawns each player at its start point
        /// with full health and mana; it calls battleScreenReference, which must already be set.
        /// </summary>
        public void Reset()
        {
            AIEnemyDefeated = false;   
            if (GameProperties.timedGame)
            {
                GameProperties.timeLimitSeconds = 60 * (int)GameProperties.timeLimit;
            }
            if (GameProperties.gameType == GameType.Slayer)
                GameProperties.timeLimitSeconds = slayerManager.timePerLevelChange;
            
            if (GameProperties.gameType == GameType.Slayer)
            {
                // reset enemy holder,
                // clear list powerup,
                // reset bounds
                // reset list to just contain players with no enemies
                
                slayerManager.Reset();
                // Players is emptied and refilled with the same objects from realPlayerList, so
                // spawned slayers are dropped while the real players keep their win counts.
                playerManager.Players.Clear();
                playerManager.Players.AddRange(realPlayerList);


            }

            // Resets for second match in a set
            battleMap.Reset();
            foreach (Player player in playerManager.Players)
            {
                // Each assignment here clears a leftover from the previous match (stun, movement
                // state, health, mana and dead state), and IsWinOrLossCountable lets Update count
                // this player's next death once more.
                player.PlayerControl.IsStunned = false;
                player.PlayerControl.LeftTriggerPressed();
                player.IsWinOrLossCountable = true;
                player.PlayerAnimation.PlayerState.MoveState = MoveState.Resting;
                player.PlayerData.Health = player.MaxHealth;
                player.PlayerData.Mana = player.MaxMana;
                player.ActiveState = ActiveState.Alive;

                // Spawn players to opposite starting points
                player.PlayerAnimation.PlayerPosition = GameProperties.getPlayerStartPos(player.PlayerNumber);
                // Start positions are screen positions. Subtracting the map Offset gives the map
                // position, and adding it back two lines below gives the same screen point: with
                // start (400, 300) and Offset (-200, -100), PlayerPosition becomes (600, 400) and
                // ScreenPosition is (400, 300) again.
                player.PlayerAnimation.PlayerPosition -= battleMap.Offset;
                // Tile coordinates are taken from the foot point, not the sprite corner, and are
                // not rounded: with TileSize 32, position (600, 400) and foot (16, 60), the tile
                // is (19.25, 14.375).
                player.PlayerAnimation.CurrentTile = new Vector2((player.PlayerAnimation.PlayerPosition.X + player.PlayerAnimation.FootPosition.X) / BattleMap.TileSize,
                          (player.PlayerAnimation.PlayerPosition.Y + player.PlayerAnimation.FootPosition.Y) / BattleMap.TileSize);
                player.PlayerAnimation.ScreenPosition = player.PlayerAnimation.PlayerPosition + battleMap.Offset;

                // Projectiles are only marked inactive here; the next Update removes every
                // inactive projectile in its projectile pass.
                foreach (var p in player.ProjectileManager.ProjectileList)
                {
                    p.IsActive = false;
                }
                
            }

            // Returns the component to play, so the clock and game-over checks run again.
            GameProperties.gameState = ActiveGameState.Playing;
            battleScreenReference.SetDisplayTextLevelUp(BattleScreenText.Fight);
            battleScreenReference.ResetFightAnimation();

            

        }

        /// <summary>
        /// Write-only link to the hosting screen, which shows the fight, level-up and game-over
        /// text.
        /// </summary>
        public BattleScreen BattleScreenReference
        {
            set { battleScreenReference = value; }
        }
        /// <summary>
        /// Write-only pause switch that is read at the start of Update.
        /// </summary>
        public bool IsPaused
        {
            set { isPaused = value; }
        }

        // Load and unload content
        protected override void LoadContent()
        {
            // Each SpriteManager loads into its own ContentManager rooted at the Content folder.
            spriteManagerContent = new ContentManager(Game.Services, "Content");
            // Game.Tick advances the game loop by one step between load stages, so frames run
            // between the chunks of loading.
            Game.Tick();

            // Arenas
            if (GameProperties.gameType == GameType.Slayer)
            {
                //loads in slayerManager
                slayerManager.LoadContent(spriteManagerContent, Game);
                // Slayer maps are set up from slayerArena and get no foreground here; the
                // foreground step below still loads one if the map data names a foreground path.
                battleMap.setUpSlayerBattleMap(battleMap.slayerArena, spriteManagerContent);
                battleMap.ForegroundMapTexture = null; // no forground for Slayer game type
            }
            else
            {
                battleMap.setUpBattleMap(battleMap.arena, spriteManagerContent);
            }

            Game.Tick();

            // The background is loaded after the setup call, from the texture path held in
            // MapData.
            battleMap.BackgroundMapTexture = spriteManagerContent.Load<Texture2D>(battleMap.MapData.BackgroundTexturePath);

            Game.Tick();
            
            // Foreground textures for layering
            if (battleMap.MapData.ForegroundTexturePath.Equals("")) battleMap.ForegroundMapTexture = null;
            else battleMap.ForegroundMapTexture = spriteManagerContent.Load<Texture2D>(battleMap.MapData.ForegroundTexturePath);

            // Load map collision data
            battleMap.SetCollisionData();

            Game.Tick();

            // Players & collisions
            foreach (Player p in playerManager.Players)
            {
                // Each player loads its own textures, then its animation and status bar art, all
                // into the shared spriteManagerContent.
                p.LoadContent(spriteManagerContent);
                p.PlayerAnimation.LoadContent(spriteManagerContent);
                p.PlayerStatus.LoadContent(spriteManagerContent);

                // This is the same screen-to-map conversion as in Reset: PlayerPosition becomes
                // map coordinates and ScreenPosition ends up back at the player's starting screen
                // point.
                p.PlayerAnimation.PlayerPosition -= battleMap.Offset; // Offset changes player position
                // for some reason when we don't do this, the player switches sides
                p.PlayerAnimation.CurrentTile = new Vector2((p.PlayerAnimation.PlayerPosition.X + p.PlayerAnimation.FootPosition.X) / BattleMap.TileSize,
                          (p.PlayerAnimation.PlayerPosition.Y + p.PlayerAnimation.FootPosition.Y) / BattleMap.TileSize);
                p.PlayerAnimation.ScreenPosition = p.PlayerAnimation.PlayerPosition + battleMap.Offset;

                // Initializing collision stuff
                p.CollisionManager.battleMapRef = battleMap;
                // Collision checks for this player need the map and the full player list; slayers
                // spawned later get the same two references in Update.
                p.CollisionManager.playerManager = playerManager;

            }

            Game.Tick();
        }

        /// <summary>
        /// Slayer games unload through the slayer manager and other games through the map; player
        /// animations are unloaded in both cases.
        /// </summary>
        protected override void UnloadContent()
        {
            if (GameProperties.gameType == GameType.Slayer)
            {
                slayerManager.UnloadContent();
            }
            else
            {
                battleMap.UnloadContent();
            }
            foreach (Player p in playerManager.Players)
            {
                p.PlayerAnimation.UnloadContent();
            }
        }

        /// <summary>
        /// Final teardown. Disabling the component stops the game from calling Update, the player
        /// list is emptied, and disposing spriteManagerContent unloads every asset loaded through
        /// it; a forced garbage collection follows.
        /// </summary>
        public void DestroyContentManager()
        {
            Enabled = false;
            // In the non-slayer setups this also empties realPlayerList, because both names refer
            // to one list.
            playerManager.Players.Clear();
            spriteManagerContent.Dispose();
            GC.Collect();
        }

        // Draw and Update
        public override void Draw(GameTime gameTime)
        {
            // Nothing is drawn until the map reports that it is loaded.
            if (battleMap.IsLoaded)
            {
                screenManager.GraphicsDevice.Clear(Color.Black);

                // Scroll and draw the background map data first
                SpriteBatch spriteBatch = screenManager.SpriteBatch;

                // The background and its animation share one deferred batch placed at the map
                // Offset, so the whole background moves with scrolling.
                spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.NonPremultiplied);

                // Draw background map
                spriteBatch.Draw(battleMap.BackgroundMapTexture, battleMap.Offset, null, Color.White, 0.0f,
                                 Vector2.Zero, 1.0f, SpriteEffects.None, 1.0f);

                // Draw background animation
                battleMap.BattleMapAnimation.DrawBackgroundAnimation(spriteBatch);

                spriteBatch.End();

                //Separate the power ups and draw them first
                if (GameProperties.gameType == GameType.Slayer)
                {
                    // Each power-up gets its own Immediate batch, because an effect pass applied
                    // before Draw only affects sprites drawn in Immediate mode; each batch ends
                    // before the next power-up's effect is applied.
                    for (int i = 0; i < slayerManager.PowerUps.Count; i++)
                    {
                        spriteBatch.Begin(SpriteSortMode.Immediate, BlendState.NonPremultiplied);
                        slayerManager.PowerUps[i].PowerUpEffect.CurrentTechnique.Passes[0].Apply();
                        spriteBatch.Draw(slayerManager.PowerUps[i].Texture, slayerManager.PowerUps[i].ScreenPosition, null, Color.White, 0.0f,
                        Vector2.Zero, 1.0f, SpriteEffects.None, 1.0f);

                        spriteBatch.End();
                    }
                }

                // setDrawOrder returns a new list, so the old one is cleared and then replaced.
                DrawObjectList.Clear();
                DrawObjectList = GameHelper.setDrawOrder(playerManager, battleMap);

                // Draw everything on the list in order as defined by setDrawOrder
                for (int i = 0; i < DrawObjectList.Count; i++)
                {
                    // Players should be drawn with their animation and battle effects
                    if (DrawObjectList[i].DrawType == DrawType.Player)
                    {
                        
                        // Players and defenses each get their own Immediate batch, so a shader can
                        // be applied to that one sprite alone.
                        Player p = (Player)DrawObjectList[i].ObjectRef;

                        spriteBatch.Begin(SpriteSortMode.Immediate, BlendState.NonPremultiplied);

                        // The player's effect is applied only while its CollisionManager reports
                        // IsHit, so at other times the sprite is drawn without it.
                        if (DrawObjectList[i].Effect != null && ((Player)DrawObjectList[i].ObjectRef).CollisionManager.IsHit)
                        {
                            DrawObjectList[i].Effect.CurrentTechnique.Passes[0].Apply();
                        }

                        spriteBatch.Draw(DrawObjectList[i].Texture,
                                         DrawObjectList[i].Position,
                                         DrawObjectList[i].DisplayRect,
                                         DrawObjectList[i].Color,
                                         DrawObjectList[i].Rotation,
                                         DrawObjectList[i].Origin,
                                         DrawObjectList[i].Scale,
                                         SpriteEffects.None,
                                         DrawObjectList[i].Z_Index);

                        // When DrawCustom is set, the player's extra sprites are drawn inside the
                        // same batch, after the body.
                        if (p.PlayerAnimation.DrawCustom) p.PlayerAnimation.DrawCustomSprites(spriteBatch, battleMap);

                        spriteBatch.End();

                    }
                    else if (DrawObjectList[i].DrawType == DrawType.Defense)
                    {
                        spriteBatch.Begin(SpriteSortMode.Immediate, BlendState.NonPremultiplied);
                        // Unlike a player's effect, a defense's effect is applied whenever one is
                        // present.
                        if (DrawObjectList[i].Effect != null)
                        {
                            DrawObjectList[i].Effect.CurrentTechnique.Passes[0].Apply();
                        }

                        spriteBatch.Draw(DrawObjectList[i].Texture,
                                         DrawObjectList[i].Position,
                                         DrawObjectList[i].DisplayRect,
                                         DrawObjectList[i].Color,
                                         DrawObjectList[i].Rotation,
                                         DrawObjectList[i].Origin,
                                         DrawObjectList[i].Scale,
                                         SpriteEffects.None,
                                         DrawObjectList[i].Z_Index);

                        spriteBatch.End();
                    }
                    else
                    {
                        // Other objects get no shader and are drawn in a Deferred batch of their
                        // own.
                        spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.NonPremultiplied);
                        spriteBatch.Draw(DrawObjectList[i].Texture,
                                         DrawObjectList[i].Position,
                                         DrawObjectList[i].DisplayRect,
                                         DrawObjectList[i].Color,
                                         DrawObjectList[i].Rotation,
                                         DrawObjectList[i].Origin,
                                         DrawObjectList[i].Scale,
                                         SpriteEffects.None,
                                         DrawObjectList[i].Z_Index);
                        spriteBatch.End();
                    }


                }

                // Finally draw the foreground overlay on top

                spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.NonPremultiplied);

                // Foreground alpha depends on the players. The first player whose PlayerPosition.Y
                // is below the foreground animation's Offset.Y sets it to 225 and ends the loop;
                // if no player is below, it ends at 255, and with no players it keeps its previous
                // value.
                for (int i = 0; i < playerManager.Players.Count; i++)
                {
                    if (playerManager.Players[i].PlayerAnimation.PlayerPosition.Y > battleMap.BattleMapAnimation.Offset.Y)
                    {
                        battleMap.BattleMapAnimation.setOpacityColor(225);
                        break;
                    }
                    else
                        battleMap.BattleMapAnimation.setOpacityColor(255);
                }
                // The overlay is drawn only when a foreground texture exists.
                if (battleMap.ForegroundMapTexture != null)
                    spriteBatch.Draw(battleMap.ForegroundMapTexture,
                        battleMap.BattleMapAnimation.Offset,
                        null,
                        battleMap.BattleMapAnimation.OpacityColor,
                        0.0f,
                        Vector2.Zero,
                        1.0f,
                        SpriteEffects.None,
                        1.0f);
                // Draw foreground animation
                battleMap.BattleMapAnimation.DrawForegroundAnimation(spriteBatch);

                // Match Info
                if (GameProperties.gameType == GameType.Slayer)
                {
                    // Slayer info shows the level and the time to the next level as minutes and
                    // seconds: 125 seconds gives 2, a colon and getFormattedSeconds(5).
                    Fonts.DrawCenteredText(spriteBatch, Fonts.Griffon18, "Level " + slayerManager.currentLevel, 
                        matchInfoPosition, battleMap.BattleMapAnimation.InfoDrawColor);
                    Fonts.DrawCenteredText(spriteBatch, Fonts.Griffon18, 
                        "Next Level " + (GameProperties.timeLimitSeconds / 60) + ":" + GameHelper.getFormattedSeconds(GameProperties.timeLimitSeconds % 60),
                        timerPosition, battleMap.BattleMapAnimation.InfoDrawColor);
                }
                else
                {
                    // Other modes show the best-of count and, in timed games, the countdown; at
                    // zero or below, Sudden Death is added in red while Update drains health.
                    Fonts.DrawCenteredText(spriteBatch, Fonts.Griffon18, "Best of " + GameProperties.bestOf, 
                        matchInfoPosition, battleMap.BattleMapAnimation.InfoDrawColor);
                    if (GameProperties.timedGame)
                    {
                        Fonts.DrawCenteredText(spriteBatch, Fonts.Griffon26, (GameProperties.timeLimitSeconds / 60) + ":" + GameHelper.getFormattedSeconds(GameProperties.timeLimitSeconds % 60), 
                            timerPosition, battleMap.BattleMapAnimation.InfoDrawColor);
                        if (!(GameProperties.timeLimitSeconds > 0))
                            Fonts.DrawCenteredText(spriteBatch, Fonts.Griffon26, "Sudden Death!",
                                suddenDeathPosition, Color.Red);
                    }
                }

                // Draw health bars
                foreach (Player p in realPlayerList)
                {
                    // Only real players get status and win bars, drawn last in the batch so they
                    // sit over the foreground.
                    if (!p.IsSlayer) {
                        p.PlayerStatus.drawStatusBar(p.MaxHealth, p.MaxMana, p.Defense.TimeLeft, p.Defense.Duration, p.PlayerData, 0, p.PlayerNumber, spriteBatch);
                        p.PlayerStatus.drawWinsStatus(p, spriteBatch, p.PlayerNumber);
                    }
                } 
                
                spriteBatch.End();

            }
        }
        /// <summary>
        /// Runs one frame in a fixed order: clock, slayer spawning, mana tick, body targets, then
        /// per player death, collisions, scroll detection, input, animation and projectiles, and
        /// after that power-ups, slayer removal, map scrolling and the win or loss check for the
        /// current game type.
        /// </summary>
        public override void Update(GameTime gameTime)
        {
            
            // Scroll flags and region counts are cleared on every call, paused or not, so they
            // only ever describe the current Update.
            mapScrollLeft = false;
            mapScrollRight = false;
            mapScrollUp = false;
            mapScrollDown = false;
            playerInLeftBox = false;
            playerInRightBox = false;
            playerInTopBox = false;
            playerInBottomBox = false;
            // regionDetection counts real players outside a 20-pixel band around the screen
            // centre: index 0 counts those above, 1 below, 2 right and 3 left.
            regionDetection[0] = 0;
            regionDetection[1] = 0;
            regionDetection[2] = 0;
            regionDetection[3] = 0;
            // While paused, or while the Guide overlay is visible, no game state advances.
            if (!isPaused && !Guide.IsVisible)
            {
                // Match timer & sudden death

                if ((GameProperties.timedGame || GameProperties.gameType == GameType.Slayer) && GameProperties.gameState == ActiveGameState.Playing)
                {
                    // This frame's milliseconds are added; at 16 ms per frame, TotalElapsed passes
                    // 1000 after 63 frames and one second is taken off the clock.
                    TotalElapsed += gameTime.ElapsedGameTime.Milliseconds;
                    if (TotalElapsed >= 1000)
                    {
                        // Countdown to 0 by 1 seconds
                        if (GameProperties.timeLimitSeconds > 0) GameProperties.timeLimitSeconds--;
                        // Only 1000 is subtracted, so the excess carries into the next second, and
                        // at most one second is taken per Update.
                        TotalElapsed -= 1000;
                    }

                    // Sudden death rules - damage each player if beyond 0
                    if (!(GameProperties.timeLimitSeconds > 0))
                    {
                        // In Slayer mode, reaching zero advances to the next level and restarts
                        // the clock, so the health drain below never applies there.
                        if (GameProperties.gameType == GameType.Slayer)
                        {
                            slayerManager.NextLevel(battleMap.slayerArena);

                            battleScreenReference.SetDisplayTextLevelUp(BattleScreenText.LevelUp);
                            battleScreenReference.ResetFightAnimation();
                            GameProperties.timeLimitSeconds = slayerManager.timePerLevelChange;

                        }
                        else
                        {
                            // In timed modes each player loses 1 health per Update for as long as
                            // the clock stays at zero, until the death check ends the match.
                            for (int i = 0; i < playerManager.Players.Count; i++)
                            {
                                playerManager.Players[i].PlayerData.Health -= 1;
                            }
                        }
                    }
                }

                if (GameProperties.gameType == GameType.Slayer) // slayer Slayer input start
                {
                    // Counts Updates toward the next spawn; it returns to 0 whenever a slayer is
                    // due, whether or not the 100-player cap lets one spawn.
                    frameCountSlayer++;

                    for (int i = 0; i < slayerManager.PowerUps.Count; i++)
                    {
                        // Power-ups keep map positions; each frame their screen position and hit
                        // rectangle are shifted by the current Offset, so collision tests work in
                        // screen space like the players' hit areas.
                        slayerManager.PowerUps[i].ScreenPosition = slayerManager.PowerUps[i].Position + battleMap.Offset;
                        slayerManager.PowerUps[i].HitRectangle.X = (int)slayerManager.PowerUps[i].ScreenPosition.X;
                        slayerManager.PowerUps[i].HitRectangle.Y = (int)slayerManager.PowerUps[i].ScreenPosition.Y;
                    }
                     

                    if (frameCountSlayer >= slayerManager.slayerDelay)
                    {
                        Player slayerP = new Player(); // used for rays
                        // Next(0, 3) returns 0, 1 or 2, one value for each spawn edge in the
                        // switch.
                        int slayerSpawnPointNumber = random.Next(0, 3);

                        frameCountSlayer = 0;
                        // The cap counts real players and slayers together.
                        if (playerManager.Players.Count < 100)
                        {
                            for (int i = 0; i < 1; i++)
                            {
                                Vector2 slayerSpawnPoint = new Vector2(0, 0);
                                switch (slayerSpawnPointNumber)
                                {
                                    // Left and right spawns sit at x 10 and 1980 with a random y
                                    // from 10 to 1179; top spawns use y 1180 with a random x from
                                    // 10 to 1979, since Next excludes its upper bound.
                                    case (int)SlayerSpawnPointLocation.Left: slayerSpawnPoint = new Vector2(10, random.Next(10, 1180)); break;
                                    case (int)SlayerSpawnPointLocation.Top: slayerSpawnPoint = new Vector2(random.Next(10, 1980), 1180); break;
                                    case (int)SlayerSpawnPointLocation.Right: slayerSpawnPoint = new Vector2(1980, random.Next(10, 1180)); break;
                                }
                                // find closest player
                                Player Target = realPlayerList[0];
                                // The target is the real player nearest the spawn point along x
                                // only. It starts as the first real player, and a later player
                                // replaces it only when strictly closer and not dead: a spawn at x
                                // 1980 with players at x 300 and 1500 picks the second, 480 away
                                // against 1680.
                                foreach (Player p in realPlayerList)
                                {
                                    if (Math.Abs(p.PlayerAnimation.PlayerPosition.X - slayerSpawnPoint.X) <
                                        Math.Abs(Target.PlayerAnimation.PlayerPosition.X - slayerSpawnPoint.X)
                                        && p.ActiveState != ActiveState.Dead)
                                        Target = p;
                                }

                                // The new slayer's tile is computed from its foot point, the same
                                // way as for players in Reset.
                                slayerP = slayerManager.createNewSlayer(battleMap.slayerArena, slayerSpawnPoint, Target);
                                slayerP.PlayerAnimation.CurrentTile = new Vector2((slayerP.PlayerAnimation.PlayerPosition.X + slayerP.PlayerAnimation.FootPosition.X) / BattleMap.TileSize,
                                          (slayerP.PlayerAnimation.PlayerPosition.Y + slayerP.PlayerAnimation.FootPosition.Y) / BattleMap.TileSize);

                                // Initializing collision stuff
                                slayerP.CollisionManager.battleMapRef = battleMap;
                                // The slayer gets the same map and player list references that the
                                // real players got in LoadContent.
                                slayerP.CollisionManager.playerManager = playerManager;

                                //add the enemy to the list
                                playerManager.Players.Add(slayerP);
                                // The slayer is added before the per-player loop, so it is updated
                                // in this same frame, and setOpponents sees the list that now
                                // includes it.
                                slayerP.setOpponents(playerManager.Players);
                                // Slayer assets load through Game.Content, not
                                // spriteManagerContent.
                                slayerP.LoadContent(this.Game.Content);

                            }
                        }
                    }



                    // Clean up program by removing slayers that expire
                    toSlayerRemove.Clear();
                }// slayer input end


                // Run the mana regeneration every so often
                frameCountManaRegen++;
                // The counter wraps at framesPerManaRegen, so with 30 it runs 1 to 29 and then 0,
                // and the value 1 comes up once per 30 Updates.
                if (frameCountManaRegen == framesPerManaRegen) frameCountManaRegen = 0;


                // Update target zones for players to check for hits

                UpdateBodyTarget();

                // Players.Count is read on every pass; expired slayers are only taken out after
                // this loop.
                for (int i = 0; i < playerManager.Players.Count; i++)
                {
                    // Mana regen and player death
                    // Run the mana regeneration every so often
                    if (playerManager.Players[i].PlayerData.Mana < (playerManager.Players[i].MaxMana - playerManager.Players[i].PlayerData.ManaRegenFactor) &&
                        frameCountManaRegen == 1 && playerManager.Players[i].ActiveState != ActiveState.Dead)
                    {
                        // Mana rises by ManaRegenFactor and snaps to MaxMana once it is within one
                        // factor of it: with MaxMana 100 and factor 5, 90 becomes 95 and then 100.
                        // A player already above MaxMana minus the factor, such as 96, gains
                        // nothing.
                        playerManager.Players[i].PlayerData.Mana += playerManager.Players[i].PlayerData.ManaRegenFactor;
                        if (!(playerManager.Players[i].PlayerData.Mana < (playerManager.Players[i].MaxMana - playerManager.Players[i].PlayerData.ManaRegenFactor))) playerManager.Players[i].PlayerData.Mana = playerManager.Players[i].MaxMana;
                    }

                    // Health below 1 marks the player dead: mana and projectiles are cleared and
                    // the knock-down state is set, and a dead slayer rolls for a power-up at the
                    // spot where it fell.
                    if (playerManager.Players[i].PlayerData.Health < 1)
                    {
                        playerManager.Players[i].PlayerData.Mana = 0;
                        playerManager.Players[i].ProjectileManager.ProjectileList.Clear();
                        playerManager.Players[i].PlayerControl.LeftTriggerPressed();

                        playerManager.Players[i].PlayerAnimation.PlayerState.MoveState = MoveState.KnockDown;
                        playerManager.Players[i].ActiveState = ActiveState.Dead;
                        if (playerManager.Players[i].IsSlayer)
                        {
                            slayerManager.RollPowerUp(playerManager.Players[i].PlayerAnimation.PlayerPosition);
                        }
                    }

                    // reset Region Bools periodically

                    if (collisionFrameCount == 10)
                    {
                        playerManager.Players[i].CollisionManager.resetDirectionValues();
                        collisionFrameCount = 0;
                    }
                    else
                    {
                        collisionFrameCount++;
                    }





                    // Update hit rectangle for collision and slayer system
                    playerManager.Players[i].CollisionManager.HitAreaX = (int)playerManager.Players[i].PlayerAnimation.ScreenPosition.X + (int)playerManager.Players[i].CollisionManager.HitAreaOffset.X;
                    // The hit area follows the screen position plus a fixed offset, both truncated
                    // to whole pixels; the collision calls and scroll region tests below read it.
                    playerManager.Players[i].CollisionManager.HitAreaY = (int)playerManager.Players[i].PlayerAnimation.ScreenPosition.Y + (int)playerManager.Players[i].CollisionManager.HitAreaOffset.Y;


                    // Collisions
                    playerManager.Players[i].CollisionManager.IsCollidingWith();
                    // Map and view-buffer collisions run first; in slayer games only real players
                    // can then pick up power-ups.
                    playerManager.Players[i].CollisionManager.IsCollidingWithViewBuffer();
                    if (GameProperties.gameType == GameType.Slayer)
                    {
                        slayerManager.PowerUpsToRemove.Clear();
                        if (!playerManager.Players[i].IsSlayer)
                            playerManager.Players[i].CollisionManager.IsCollidingWithPowerUps(slayerManager.PowerUps, slayerManager);
                    }

                    // Scroll detection looks only at real players, so slayers near a screen edge
                    // never move the map.
                    if (!playerManager.Players[i].IsSlayer)
                    {// we need these if statements to remain inside the loop 
                        // Vertical and horizontal regions are tested separately, so a player in a
                        // corner can request both directions; a later player's Detect result
                        // overwrites an earlier player's for the same direction.
                        if (playerManager.Players[i].CollisionManager.HitArea.Intersects(battleMap.UpRegion))
                        {
                            playerInTopBox = true;
                            mapScrollUp = battleMap.DetectScrollUp(playerManager.Players[i].CollisionManager.HitArea,
                                                                   playerManager.Players[i].PlayerAnimation.LastDirection,
                                                                   playerManager.Players[i].PlayerAnimation.AtRest);
                        }
                        else if (playerManager.Players[i].CollisionManager.HitArea.Intersects(battleMap.DownRegion))
                        {
                            playerInBottomBox = true;
                            mapScrollDown = battleMap.DetectScrollDown(playerManager.Players[i].CollisionManager.HitArea,
                                                                       playerManager.Players[i].PlayerAnimation.LastDirection,
                                                                       playerManager.Players[i].PlayerAnimation.AtRest);
                        }

                        if (playerManager.Players[i].CollisionManager.HitArea.Intersects(battleMap.RightRegion))
                        {
                            playerInRightBox = true;
                            mapScrollRight = battleMap.DetectScrollRight(playerManager.Players[i].CollisionManager.HitArea,
                                                                         playerManager.Players[i].PlayerAnimation.LastDirection,
                                                                         playerManager.Players[i].PlayerAnimation.AtRest);
                        }
                        else if (playerManager.Players[i].CollisionManager.HitArea.Intersects(battleMap.LeftRegion))
                        {
                            playerInLeftBox = true;
                            mapScrollLeft = battleMap.DetectScrollLeft(playerManager.Players[i].CollisionManager.HitArea,
                                                                       playerManager.Players[i].PlayerAnimation.LastDirection,
                                                                       playerManager.Players[i].PlayerAnimation.AtRest);
                        }
                        // New Mode of detecting scroll - player must be between a certain position to scroll

                        if (playerManager.Players[i].PlayerAnimation.ScreenPosition.Y < GraphicsData.ScreenCenterPoint.Y - 10)
                            regionDetection[0]++;
                        else if (playerManager.Players[i].PlayerAnimation.ScreenPosition.Y > GraphicsData.ScreenCenterPoint.Y + 10)
                            regionDetection[1]++;

                        // A scroll request from the region counts needs every real player on the
                        // same side: with two players both above centre minus 10,
                        // regionDetection[0] reaches 2, equals the count and sets mapScrollUp. The
                        // checks sit inside the loop, so they only succeed once the last player on
                        // that side has been counted.
                        if (playerManager.Players[i].PlayerAnimation.ScreenPosition.X > GraphicsData.ScreenCenterPoint.X + 10)
                            regionDetection[2]++;
                        else if (playerManager.Players[i].PlayerAnimation.ScreenPosition.X < GraphicsData.ScreenCenterPoint.X - 10)
                            regionDetection[3]++;

                        if (realPlayerList.Count == regionDetection[0])
                            mapScrollUp = true;
                        else if (realPlayerList.Count == regionDetection[1])
                            mapScrollDown = true;
                        if (realPlayerList.Count == regionDetection[2])
                            mapScrollRight = true;
                        else if (realPlayerList.Count == regionDetection[3])
                            mapScrollLeft = true;
                    }
                    // Combat, projectile and defense hits are checked against this player's
                    // Opponents before its input is handled and its frame advanced.
                    playerManager.Players[i].CollisionManager.IsCombatCollidingWith(playerManager.Players[i].Opponents, battleMap.Offset);

                    playerManager.Players[i].CollisionManager.IsProjectileCollidingWith(playerManager.Players[i].Opponents);
                    playerManager.Players[i].CollisionManager.IsDefenseCollidingWith(playerManager.Players[i].Opponents);

                    // Handle Inputs
                    playerManager.Players[i].PlayerControl.HandleInput(gameTime);

                    // Update player frame
                    playerManager.Players[i].PlayerAnimation.UpdateFrame(gameTime);
                    // An active defense is timed with this frame's milliseconds and placed using
                    // the map Offset.
                    if (playerManager.Players[i].Defense.Active) playerManager.Players[i].Defense.UpdateDefense(playerManager.Players[i], gameTime.ElapsedGameTime.Milliseconds, battleMap.Offset);

                    toProjectileRemove.Clear();

                    // Update projectiles
                    foreach (var p in playerManager.Players[i].ProjectileManager.ProjectileList)
                    {
                        // The projectile's tile, taken before its frame advances, feeds the
                        // map-boundary test below.
                        Vector2 currentTile = new Vector2(p.CurrentPosition.X / BattleMap.TileSize, p.CurrentPosition.Y / BattleMap.TileSize);

                        // Destroy on map boundary, otherwise update frame
                        if (p.ScreenPosition.X < battleMap.Offset.X - 150 ||
                            p.ScreenPosition.X > battleMap.Offset.X + battleMap.MapWidth + 150 ||
                            p.ScreenPosition.Y < battleMap.Offset.Y - 150 ||
                            p.ScreenPosition.Y > battleMap.Offset.Y + battleMap.MapHeight + 150 ||
                            !p.IsActive)
                        {
                            // Projectiles more than 150 pixels outside the map in screen space, or
                            // already inactive, are queued for removal; the rest advance one
                            // frame.
                            toProjectileRemove.Add(p);
                        }
                        else
                        {
                            p.UpdateFrame(gameTime);
                        }

                        // Destroy on collide with map boundary
                        if (playerManager.Players[i].CollisionManager.destroyProjectile(currentTile, p.CurrentDirection)) p.HasCollided = true;
                    }
                    foreach (var p in toProjectileRemove)
                    {
                        playerManager.Players[i].ProjectileManager.ProjectileList.Remove(p);
                    }

                    // remember, that this needs to be inside the for loop
                    if (GameProperties.gameType == GameType.Slayer)
                    {
                        // A dead slayer fades out; once its animation reports inactive, it is
                        // queued and removed after the loop.
                        if (playerManager.Players[i].IsSlayer)
                        {
                            if (playerManager.Players[i].ActiveState == ActiveState.Dead)
                                ((SlayerPlayerAnimation)playerManager.Players[i].PlayerAnimation).FadeAway(); // makes the slayer fade if he's dead
                            if (!((SlayerPlayerAnimation)playerManager.Players[i].PlayerAnimation).IsActive)
                                toSlayerRemove.Add(playerManager.Players[i]); // remove slayer from list if he's set to inactive
                        }
                        // Non-slayer players refresh their opponents every frame, so slayers
                        // spawned or removed since the last frame are taken into account.
                        if (!playerManager.Players[i].IsSlayer) playerManager.Players[i].setOpponents(playerManager.Players);
                        // without this condition, the players would kill themselves
                    }
                }

                if (GameProperties.gameType == GameType.Slayer)
                {
                    // Power-up timers advance by this frame's milliseconds; after that, each entry
                    // in PowerUpsToRemove is removed from PowerUps.
                    slayerManager.UpdatePowerUps(gameTime.ElapsedGameTime.Milliseconds);
                    foreach (var p in slayerManager.PowerUpsToRemove)
                    {
                        slayerManager.PowerUps.Remove(p);
                    }
                }


                // Background map animation
                battleMap.BattleMapAnimation.UpdateMapAnimation(gameTime, battleMap.Offset);

                // Expired slayers are removed only after the per-player loop, so the indexes used
                // inside that loop stayed valid.
                if (GameProperties.gameType == GameType.Slayer) // Remove slayers that are expired
                    for (int i = 0; i < toSlayerRemove.Count; i++)
                    {
                        playerManager.Players.Remove(toSlayerRemove[i]);
                    }

                // Background and player movement logic
                if (mapScrollDown && !playerInTopBox) battleMap.ScrollDown();
                else if (mapScrollUp && !playerInBottomBox) battleMap.ScrollUp();
                // Vertical and horizontal scrolling are decided separately, each blocked when a
                // real player touches the opposite edge region; down is checked before up, and
                // left before right.
                if (mapScrollLeft && !playerInRightBox) battleMap.ScrollLeft();
                else if (mapScrollRight && !playerInLeftBox) battleMap.ScrollRight();
                // Check game status
                if (GameProperties.gameType == GameType.SinglePlayer)
                {
                    // In single player, each dead player is handled in list order, so if both are
                    // dead the messages written for the later one remain.
                    foreach (Player p in playerManager.Players)
                    {
                        // When one player is knocked out, the match is lost and a new match begins
                        if (p.ActiveState == ActiveState.Dead)
                        {
                            // IsWinOrLossCountable check makes sure the win/lose count is only done once when a player newly dies
                            if (p.IsWinOrLossCountable)
                            {
                                // The loss and the win of the first entry in Opponents are counted
                                // once per death, guarded by IsWinOrLossCountable.
                                p.LossCount += 1;
                                p.Opponents[0].WinCount += 1;
                                p.IsWinOrLossCountable = false;
                            }

                            if (!p.IsAI)
                            {
                                
                                battleScreenReference.GameOverMessage = "You have been defeated";
                                battleScreenReference.ContinueMessage = "Continue";
                                battleScreenReference.BackToMenuMessage = "Menu";
                                
                                // winOrLossNumber turns the best-of value into the count that ends
                                // the set; when the human's losses reach it, the continue text
                                // becomes Retry and the set is over.
                                if (p.LossCount == GameHelper.winOrLossNumber(GameProperties.bestOf))
                                {
                                    battleScreenReference.GameOverMessage = "";
                                    battleScreenReference.ContinueMessage = "Retry";
                                    GameProperties.setState = ActiveSetState.SetOver; // retry
                                    
                                }
                            }
                            else if (p.IsAI)
                            {
                                battleScreenReference.GameOverMessage = "Victory!";
                                battleScreenReference.BackToMenuMessage = "Menu";
                                battleScreenReference.ContinueMessage = "Continue";

                                if (p.LossCount == GameHelper.winOrLossNumber(GameProperties.bestOf))
                                {
                                    battleScreenReference.GameOverMessage = "You have defeated " + p.PlayerData.Name;
                                    // Beating the Monkey type shows Next instead of Next opponent.
                                    if (p.Type == WELSALORCharacterType.Monkey) battleScreenReference.ContinueMessage = "Next";
                                    else battleScreenReference.ContinueMessage = "Next opponent";

                                    // Update game for beating the AI.  One at a time player given access to next opponent per win.                                   
                                    if (canSave)
                                    {
                                        // Saving is gated by canSave. In trial mode a message is
                                        // shown once and saving stays blocked for the rest of the
                                        // set; otherwise the save slot records this opponent's
                                        // type and AIEnemyDefeated is raised.
                                        if (Guide.IsTrialMode)
                                        {
                                            canSave = false; // can't save during trial mode
                                            string message = "Characters and arenas will not be unlocked in demo mode";
                                            MessageBoxScreen messageBox = new MessageBoxScreen(message, true, true);
                                            screenManager.AddScreen(messageBox);
                                        }
                                        else
                                        {
                                            AIEnemyDefeated = true; // for unlocking the next opponent
                                            GameProperties.SaveGameSlot = GameHelper.updateSaveGameSlot(GameProperties.SaveGameSlot, p.Type);
                                        }
                                    }

                                    // The slot is written at most once per set: a failed write
                                    // shows a message box, and canSave is cleared either way, so
                                    // later game-over frames do not try again.
                                    if (GameProperties.IsSavingGame)
                                    {
                                        if (canSave)
                                        {
                                            try
                                            {
                                                SaveGameManager.SaveGame(GameProperties.SaveGameSlot, screenManager);
                                            }
                                            catch (Exception)
                                            {
                                                screenManager.AddScreen(new MessageBoxScreen("Cannot save progress. Check storage device and/or verify profile is logged in",true, false));
                                            }
                                            canSave = false;
                                        }
                                    }

                                    GameProperties.setState = ActiveSetState.SetOver;
                                }
                            }
                            // In single player any death ends the match, even when it does not end
                            // the set.
                            GameProperties.gameState = ActiveGameState.GameOver;
                        }
                    }
                }
                else if (GameProperties.gameType == GameType.Multiplayer)
                {
                    // Multiplayer result: first find out whether real players from more than one
                    // team are still alive, then handle each dead player.
                    WELSALORTeam victoryTeam = WELSALORTeam.None;
                    WELSALORTeam firstAliveTeam = WELSALORTeam.None;
                    bool differentTeamsAlive = false;
                    bool firstAlive = true;

                    // differentTeamsAlive becomes true as soon as a living player's team differs
                    // from the first living player's; if no one is alive, firstAliveTeam stays
                    // None.
                    foreach (Player p in realPlayerList)
                    {
                        if (p.ActiveState == ActiveState.Alive)
                        {
                            if (firstAlive)
                            {
                                firstAlive = false;
                                firstAliveTeam = p.Team;
                            }
                            else
                            {
                                if (firstAliveTeam != p.Team)
                                {
                                    differentTeamsAlive = true;
                                    break;
                                }
                            }
                        }
                    }

                    foreach (Player p in playerManager.Players)
                    {
                        if (p.ActiveState == ActiveState.Dead)
                        {
                            // IsWinOrLossCountable check makes sure the win/lose count is only done once when a player newly dies
                            if (p.IsWinOrLossCountable)
                            {
                                p.LossCount += 1;

                                p.IsWinOrLossCountable = false;
                            }

                            // If at most one team is alive, that team is declared the winner; if
                            // everyone is dead, victoryTeam is None and getColorString receives
                            // None.
                            if (!differentTeamsAlive)
                            {
                                // Declare the victorious team.
                                victoryTeam = firstAliveTeam;

                                battleScreenReference.GameOverMessage = GameHelper.getColorString(victoryTeam) + " Team Wins!";

                                // Continue is written only while the set is still active, so a
                                // Replay set by an earlier win is not overwritten.
                                if (GameProperties.setState == ActiveSetState.SetActive) battleScreenReference.ContinueMessage = "Continue";
                                battleScreenReference.BackToMenuMessage = "Menu";

                                GameProperties.gameState = ActiveGameState.GameOver;
                                
                                // Wins go to the dead player's opponents on the winning team, each
                                // once per match through IsWinOrLossCountable; reaching the
                                // threshold ends the set, so if winOrLossNumber returned 2, a
                                // second win would end it.
                                foreach (Player pW in p.Opponents)
                                {
                                    if (pW.Team == victoryTeam && pW.IsWinOrLossCountable)
                                    {
                                        pW.WinCount += 1;

                                        pW.IsWinOrLossCountable = false;

                                        
                                        if (pW.WinCount == GameHelper.winOrLossNumber(GameProperties.bestOf))
                                        {
                                            GameProperties.setState = ActiveSetState.SetOver;
                                            battleScreenReference.ContinueMessage = "Replay";
                                        }
                                    }
                                }
                                
                            }
                        }
                    }
                }
                else if (GameProperties.gameType == GameType.Slayer)
                {
                    // Slayer result: the game ends only when every real player is dead.
                    int deadCounter = 0;
                    foreach(Player p in realPlayerList)
                    {
                        if (p.ActiveState == ActiveState.Dead) 
                            deadCounter++;
                    }

                    if (deadCounter == realPlayerList.Count)
                    {
                        battleScreenReference.ContinueMessage = "Retry";
                        battleScreenReference.BackToMenuMessage = "Menu";

                        GameProperties.gameState = ActiveGameState.GameOver;
                        GameProperties.setState = ActiveSetState.SetOver;

                        // Each real player's slash score is checked against the saved score table
                        // under the gamertag signed in on their controller, or Guest, and then the
                        // slot is saved once.
                        if (GameProperties.IsSavingGame)
                        {
                            if (canSave)
                            {
                                foreach(Player p in realPlayerList)
                                {
                                    string newGamertag = "Guest";
                                    // SignedInGamers is indexed by the PlayerIndex controlling
                                    // this player and yields null when no profile is signed in on
                                    // it.
                                    SignedInGamer playerProfile = Gamer.SignedInGamers[p.PlayerControl.ControllingPlayer];
                                    if (playerProfile != null) 
                                        newGamertag = playerProfile.Gamertag;
                                    // adding it to the list of top ten highscores
                                    GameHelper.checkAndUpdateSlashScore(GameProperties.SaveGameSlot, new SlashScoreEntry(newGamertag, p.PlayerStatData.SlashScore), p);
                                }

                                try
                                {
                                    SaveGameManager.SaveGame(GameProperties.SaveGameSlot, screenManager);
                                }
                                catch (Exception)
                                {
                                    screenManager.AddScreen(new MessageBoxScreen("Cannot save progress. Check storage device and/or verify profile is logged in", true, false));
                                }
                                canSave = false;
                            }
                        }

                    }
                }

                // Clear out projectiles on Game Over state
                if (GameProperties.gameState == ActiveGameState.GameOver)
                {
                    // After game over, dead real players lose their remaining projectiles;
                    // survivors keep theirs.
                    foreach (Player p in realPlayerList)
                    {
                        if (p.ActiveState == ActiveState.Dead)
                        {
                            p.ProjectileManager.ProjectileList.Clear();
                        }
                    } 
                }
                
            }
            
        }

        // Determine target enemy region to see if a player combatant was struck
        public void UpdateBodyTarget()
        {
            // Places each player's body target rectangle at its screen position using the
            // per-direction offsets in BodyTargetRegion; Update calls this before the per-player
            // loop, so combat tests use this frame's rectangles. At screen (100, 200) with a
            // direction entry of (10, 20, 30, 40), the result is (110, 220, 30, 40).
            foreach (Player p in playerManager.Players)
            {

                // The Direction value is cast to int to index BodyTargetRegion, so that array
                // needs one entry per direction in enum order.
                Direction pDir = p.PlayerAnimation.CurrentDirection;
                //x
                p.CollisionManager.CurrentBodyTargetRegion.X = (int)p.PlayerAnimation.ScreenPosition.X +
                                              p.CollisionManager.BodyTargetRegion[(int)pDir].X;
                //y
                p.CollisionManager.CurrentBodyTargetRegion.Y = (int)p.PlayerAnimation.ScreenPosition.Y +
                                                p.CollisionManager.BodyTargetRegion[(int)pDir].Y;
                //w
                p.CollisionManager.CurrentBodyTargetRegion.Width = p.CollisionManager.BodyTargetRegion[(int)pDir].Width;
                //h
                p.CollisionManager.CurrentBodyTargetRegion.Height = p.CollisionManager.BodyTargetRegion[(int)pDir].Height;
            }

        }
    }
}
