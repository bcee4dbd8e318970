using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace welsalor.Tests
{
    /// <summary>
    /// MonoGame takes the first thread that uses it for its only graphics thread, and xunit runs
    /// tests on any thread: tests that load or draw run their code on this one thread, with its one
    /// WELSALORGame, started as Program starts it and stepped frame by frame.
    /// </summary>
    static class GameThread
    {
        /// <summary>
        /// Only the game thread takes from this queue, and only Run adds to it.
        /// </summary>
        static BlockingCollection<Action> work = new BlockingCollection<Action>();

        public static WELSALORGame Game;

        static GameThread()
        {
            // A static constructor runs once, on first use of GameThread, so every test shares
            // this thread and its game. A background thread does not keep the test process alive.
            new Thread(() =>
            {
                Game = new WELSALORGame();
                // The first frame initializes the game, so its components exist before any queued
                // work runs.
                Game.RunOneFrame();
                foreach (Action a in work.GetConsumingEnumerable())
                    a();
            }) { IsBackground = true }.Start();
        }

        public static ScreenManager Screens
        {
            // Single throws unless exactly one ScreenManager is among the components.
            get { return Game.Components.OfType<ScreenManager>().Single(); }
        }

        /// <summary>
        /// The battle's SpriteManager, once a BattleScreen has loaded.
        /// </summary>
        public static SpriteManager Battle
        {
            // Single fails while no battle is loaded and after a battle is left without removing
            // its SpriteManager.
            get { return Game.Components.OfType<SpriteManager>().Single(); }
        }

        /// <summary>
        /// Runs the game for some frames.
        /// </summary>
        public static void Frames(int count)
        {
            for (int i = 0; i < count; i++)
                Game.RunOneFrame();
        }

        /// <summary>
        /// Presses and releases each key in turn, a frame each, as SDL would report them.
        /// </summary>
        public static void Press(params Keys[] keys)
        {
            // SetKeys is non-public and static, so it is reached by reflection.
            MethodInfo setKeys = typeof(Keyboard).GetMethod("SetKeys", BindingFlags.NonPublic | BindingFlags.Static);
            foreach (Keys key in keys)
            {
                setKeys.Invoke(null, new object[] { new List<Keys> { key } });
                Frames(1);
                // Each key is released for a frame before the next one, so two equal keys in a row
                // count as two presses.
                setKeys.Invoke(null, new object[] { new List<Keys>() });
                Frames(1);
            }
        }

        public static void Run(Action body)
        {
            // An exception is caught on the game thread and thrown again here with its own stack,
            // so xunit reports it from the test.
            ExceptionDispatchInfo error = null;
            using (ManualResetEventSlim done = new ManualResetEventSlim())
            {
                // done is set after the catch, so Wait returns even when body throws. Bodies run
                // one at a time, in the order they were added.
                work.Add(() => { try { body(); } catch (Exception e) { error = ExceptionDispatchInfo.Capture(e); } done.Set(); });
                done.Wait();
            }
            if (error != null)
                error.Throw();
        }
    }
}
