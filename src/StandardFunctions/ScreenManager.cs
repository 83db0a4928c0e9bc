#region Using Statements
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
#endregion

namespace StandardFunctions
{
    /// <summary>
    /// Keeps the stack of screens: updates them top down, hands the input to the topmost active
    /// one, and draws them bottom up.
    /// </summary>
    class ScreenManager : DrawableGameComponent
    {
        #region Fields

        List<GameScreen> screens = new List<GameScreen>();
        List<GameScreen> screensToUpdate = new List<GameScreen>();

        InputState input = new InputState();

        bool isLoaded;

        #endregion

        #region Properties

        /// <summary>
        /// Shared by all screens, so each does not need its own.
        /// </summary>
        public SpriteBatch SpriteBatch { get; private set; }

        /// <summary>
        /// The menu font, shared by all screens.
        /// </summary>
        public SpriteFont Font { get; private set; }

        #endregion

        #region Initialization

        public ScreenManager(Game game)
            : base(game)
        {
        }

        protected override void LoadContent()
        {
            SpriteBatch = new SpriteBatch(GraphicsDevice);
            Font = Game.Content.Load<SpriteFont>("fonts/menufont");
            isLoaded = true;

            foreach (GameScreen screen in GetScreens())
                screen.LoadContent();
        }

        protected override void UnloadContent()
        {
            foreach (GameScreen screen in GetScreens())
                screen.UnloadContent();
        }

        #endregion

        #region Update and Draw

        public override void Update(GameTime gameTime)
        {
            input.Update();

            screensToUpdate.Clear();
            screensToUpdate.AddRange(screens);

            bool otherScreenHasFocus = false;
            bool coveredByOtherScreen = false;

            while (screensToUpdate.Count > 0)
            {
                GameScreen screen = screensToUpdate[screensToUpdate.Count - 1];
                screensToUpdate.RemoveAt(screensToUpdate.Count - 1);

                screen.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

                if (screen.ScreenState == ScreenState.TransitionOn || screen.ScreenState == ScreenState.Active)
                {
                    if (!otherScreenHasFocus)
                    {
                        screen.HandleInput(input);
                        otherScreenHasFocus = true;
                    }
                    coveredByOtherScreen = true;
                }
            }
        }

        public override void Draw(GameTime gameTime)
        {
            foreach (GameScreen screen in GetScreens())
            {
                if (screen.ScreenState == ScreenState.Hidden)
                    continue;
                screen.Draw(gameTime);
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Loads the screen's content at once if the manager has loaded, else when it does.
        /// </summary>
        public void AddScreen(GameScreen screen)
        {
            screen.ScreenManager = this;
            screen.IsExiting = false;

            if (isLoaded)
                screen.LoadContent();

            screens.Add(screen);
        }

        /// <summary>
        /// Removes the screen at once, with no transition.
        /// </summary>
        public void RemoveScreen(GameScreen screen)
        {
            if (isLoaded)
                screen.UnloadContent();

            screens.Remove(screen);
            screensToUpdate.Remove(screen);
        }

        /// <summary>
        /// A copy of the stack, so callers may add and remove screens while looping over it.
        /// </summary>
        public GameScreen[] GetScreens()
        {
            return screens.ToArray();
        }

        #endregion
    }
}
