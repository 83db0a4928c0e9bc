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
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;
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
        readonly string saveFolder = Directory.CreateTempSubdirectory("landanor").FullName;

        /// <summary>Every kind of screen that has been on top, in any frame.</summary>
        internal readonly System.Collections.Generic.HashSet<Type> SeenOnTop = new System.Collections.Generic.HashSet<Type>();

        /// <summary>How often the game asked to exit; the tests keep it running.</summary>
        internal int ExitsAsked;
        volatile bool closing;

        internal GameHunting Game;
        internal ScreenManager Screens;
        internal VirtualPad Pad;

        public GameHost()
        {
            // Saved games go to a fresh folder, never the user's own.
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", saveFolder);
            thread = new Thread(Run) { IsBackground = true };
            thread.Start();
            WaitUntil(() => Game != null && frame > 0);
        }

        void Run()
        {
            try
            {
                Game = new GameHunting();
                Pad = PadStandInProgram.Attach(Game);
                Game.Components.Add(new Driver(this));
                Game.Exiting += (sender, e) => { if (!closing) { ExitsAsked++; e.Cancel = true; } };
                Screens = Game.Components.OfType<ScreenManager>().Single();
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
            if (Thread.CurrentThread == thread)
                return f();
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
            Assert.Fail("Not reached in " + maxFrames + " frames; screens: " +
                string.Join(", ", Do(() => Screens.GetScreens()).Select(s => s.GetType().Name)));
        }

        /// <summary>
        /// Changes the pad and waits until the game reads the change: a slow frame runs several
        /// updates before SDL looks at the pad again.
        /// </summary>
        void Change(Action change)
        {
            GamePadState before = Do(() => GamePad.GetState(PlayerIndex.One));
            Do(change);
            WaitUntil(() => GamePad.GetState(PlayerIndex.One) != before, 60);
            Frames(2);
        }

        /// <summary>Presses a pad button and lets it go again.</summary>
        public void Press(int button)
        {
            Change(() => Pad.SetButton(button, true));
            Change(() => Pad.SetButton(button, false));
        }

        public void Hold(int button, bool down) => Change(() => Pad.SetButton(button, down));

        /// <summary>Pulls a trigger all the way and lets it go again.</summary>
        public void Pull(int trigger)
        {
            Change(() => Pad.SetAxis(trigger, short.MaxValue));
            Change(() => Pad.SetAxis(trigger, VirtualPad.Released));
        }

        /// <summary>Touches the screen at one point and lets go: a tap.</summary>
        public void Tap(Vector2 position)
        {
            Do(() => Pad.Touch(TouchLocationState.Pressed, position));
            Frames(2);
            Do(() => Pad.Touch(TouchLocationState.Released, position));
            Frames(3);
        }

        internal GameScreen Top => Do(() => Screens.GetScreens().Last());

        internal bool Shows<T>() => Do(() => Screens.GetScreens().Any(s => s is T && !s.IsExiting));

        /// <summary>Waits for the loader to finish: levels and animations are set up.</summary>
        internal void Loaded() => WaitUntil(() => !GlobalVariables.loading);

        /// <summary>
        /// Brings the game to the main menu: through Press Start the first time, else the way
        /// the paused hunt's Back goes there.
        /// </summary>
        internal MainMenuScreen ToMainMenu()
        {
            WaitUntil(() => !(Screens.GetScreens().Last() is LoadingScreen));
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

        /// <summary>Moves the menu's selection down to the entry and presses A.</summary>
        internal void Choose(MainMenuScreen menu, string entry)
        {
            int index = Do(() => MenuTests.Entries(menu).IndexOf(entry));
            Assert.True(index >= 0, entry);
            FieldInfo selected = typeof(MenuScreen).GetField("selectedEntry", BindingFlags.NonPublic | BindingFlags.Instance);
            while (Do(() => (int)selected.GetValue(menu)) != index)
                Press(VirtualPad.DPadDown);
            Press(VirtualPad.A);
        }

        /// <summary>Start Game from the main menu, then A on the introduction.</summary>
        internal GameplayScreen StartHunt()
        {
            Choose(ToMainMenu(), "Start Game");
            WaitUntil(() => Screens.GetScreens().Last() is IntroductionScreen);
            Press(VirtualPad.A);
            WaitUntil(() => Screens.GetScreens().Last() is GameplayScreen);
            return (GameplayScreen)Top;
        }

        public static T Field<T>(object owner, string name) =>
            (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);

        public static void SetField(object owner, string name, object value) =>
            owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(owner, value);

        public void Dispose()
        {
            closing = true;
            if (thread.IsAlive)
                actions.Enqueue(() => Game.Exit());
            thread.Join(10000);
            Directory.Delete(saveFolder, true);
        }
    }
}
