// Runs the real GameHunting on its own thread under the display, with the virtual pad attached,
// and lets tests act on the game thread between frames.
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using LandaNor;
using Microsoft.Xna.Framework;
using StandardFunctions;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace LandaNor.Tests
{
    [CollectionDefinition("Game")]
    public class GameCollection : ICollectionFixture<GameHost> { }

    public sealed class GameHost : IDisposable
    {
        readonly ConcurrentQueue<Action> actions = new ConcurrentQueue<Action>();
        readonly Thread thread;
        volatile Exception failure;
        int frame;

        /// <summary>Every kind of screen that has been on top, in any frame.</summary>
        internal readonly System.Collections.Generic.HashSet<Type> SeenOnTop = new System.Collections.Generic.HashSet<Type>();

        internal GameHunting Game;
        internal ScreenManager Screens;
        internal VirtualPad Pad;

        public GameHost()
        {
            // Saved games go to a fresh folder, never the user's own.
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Directory.CreateTempSubdirectory("landanor").FullName);
            thread = new Thread(Run) { IsBackground = true };
            thread.Start();
            WaitUntil(() => Game != null && frame > 0);
        }

        void Run()
        {
            try
            {
                Game = new GameHunting();
                Pad = new VirtualPad(Game);
                Game.Components.Add(Pad);
                Game.Components.Add(new Driver(this));
                Screens = Game.Components.OfType<ScreenManager>().Single();
                ((GraphicsDeviceManager)Game.Services.GetService(typeof(IGraphicsDeviceManager))).IsFullScreen = false;
                Game.Run();
            }
            catch (Exception e)
            {
                failure = e;
            }
        }

        class Driver : GameComponent
        {
            readonly GameHost host;
            public Driver(GameHost host) : base(host.Game) { this.host = host; }
            public override void Update(GameTime gameTime)
            {
                host.SeenOnTop.Add(host.Screens.GetScreens().Last().GetType());
                while (host.actions.TryDequeue(out Action action))
                    action();
                host.frame++;
            }
        }

        /// <summary>Runs f on the game thread after the next frame's screens have updated.</summary>
        public T Do<T>(Func<T> f)
        {
            T result = default;
            Exception error = null;
            var done = new ManualResetEventSlim();
            actions.Enqueue(() =>
            {
                try { result = f(); } catch (Exception e) { error = e; }
                done.Set();
            });
            while (!done.Wait(100))
                if (failure != null || !thread.IsAlive)
                    throw new Exception("The game stopped", failure);
            if (error != null)
                throw new Exception("On the game thread", error);
            return result;
        }

        public void Do(Action a) => Do(() => { a(); return 0; });

        public void Frames(int count)
        {
            for (int i = 0; i < count; i++)
                Do(() => { });
        }

        public void WaitUntil(Func<bool> condition, int maxFrames = 1200)
        {
            for (int i = 0; i < maxFrames; i++)
                if (Do(condition))
                    return;
            Assert.Fail("Not reached in " + maxFrames + " frames");
        }

        /// <summary>Presses a pad button and lets it go again.</summary>
        public void Press(int button)
        {
            Do(() => Pad.SetButton(button, true));
            Frames(3);
            Do(() => Pad.SetButton(button, false));
            Frames(3);
        }

        internal GameScreen Top => Do(() => Screens.GetScreens().Last());

        internal bool Shows<T>() => Do(() => Screens.GetScreens().Any(s => s is T && !s.IsExiting));

        /// <summary>Brings the game to the main menu, through Press Start the first time.</summary>
        internal MainMenuScreen ToMainMenu()
        {
            WaitUntil(() => Screens.GetScreens().Last() is PressStartScreen || Screens.GetScreens().Any(s => s is MainMenuScreen));
            if (Top is PressStartScreen)
                Press(VirtualPad.Start);
            if (!(Top is MainMenuScreen))
                Do(() =>
                {
                    foreach (GameScreen screen in Screens.GetScreens())
                        screen.ExitScreen();
                    Screens.AddScreen(new BackgroundScreen());
                    Screens.AddScreen(new BackgroundCamo());
                    Screens.AddScreen(new MainMenuScreen());
                });
            WaitUntil(() => Screens.GetScreens().Last() is MainMenuScreen m && m.IsActive);
            return (MainMenuScreen)Top;
        }

        public static T Field<T>(object owner, string name) =>
            (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);

        public static void SetField(object owner, string name, object value) =>
            owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(owner, value);

        public void Dispose()
        {
            if (thread.IsAlive)
                actions.Enqueue(() => Game.Exit());
            thread.Join(10000);
        }
    }
}
