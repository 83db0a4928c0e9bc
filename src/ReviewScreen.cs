using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Media;
using StandardFunctions;
using Microsoft.Xna.Framework.Input.Touch;

namespace LandaNor
{
    /// <summary>
    /// The review screen shows the results of the finished level and
    /// moves on to the next level or to the game over screen.
    /// </summary>
    class ReviewScreen : GameScreen
    {
        #region Fields
        int levelScore;
        int levelHits;
        int levelShotsFired;
        Texture2D textureBackground;
        bool aUp = true;
        Vector2 screenSize;
        #endregion
        #region Initialization

        /// <summary>
        /// Constructor.
        /// </summary>
        public ReviewScreen()
        {
            // Copy the finished level's stats before the globals are zeroed below. Each
            // construction adds levelScore to totalGameScore once, so building this screen twice
            // for one level counts the score twice.
            levelScore = GlobalVariables.levelScore;
            levelHits = GlobalVariables.levelHits;
            levelShotsFired = GlobalVariables.levelShots;
            GlobalVariables.totalGameScore += GlobalVariables.levelScore;
            GlobalVariables.levelScore = 0;
            GlobalVariables.levelShots = 0;
            GlobalVariables.levelHits = 0;
            // Uses the local copy because the global hit count is already zero. currentLevel must
            // be a valid index into levels.
            if (levelHits < GlobalVariables.levels[GlobalVariables.currentLevel].TargetHitsRequired)
            {
                GlobalVariables.GameOver = true;
            }
            // EnabledGestures is global touch state, so this replaces whatever the previous screen
            // enabled.
            TouchPanel.EnabledGestures = GestureType.Tap |
                                         GestureType.DoubleTap |
                                         GestureType.FreeDrag |
                                         GestureType.Flick;

            // Draw divides the screen size by 2 to find the centre. The int cast drops any
            // fraction.
            screenSize.X = (int)GlobalVariables.vScreenDimensions.X;
            screenSize.Y = (int)GlobalVariables.vScreenDimensions.Y;
        }
        #endregion
        #region Load Content


        /// <summary>
        /// Load graphics content for the game.
        /// </summary>
        public override void LoadContent()
        {
            textureBackground = ScreenManager.Game.Content.Load<Texture2D>("images/CorridorOfOaks-smaller");
            base.LoadContent();
        }
        /// <summary>
        /// Unload graphics content used by the game.
        /// </summary>
        public override void UnloadContent()
        {
            base.UnloadContent();
        }

        #endregion
        #region Update and Draw

        /// <summary>
        /// Updates the state of this game screen. This method checks the GameScreen.IsActive
        /// property, so the game screen will only update when it is active.
        /// </summary>
        /// <param name="gameTime">Snapshot of the game timing values provided by the framework.</param>
        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            if (GlobalVariables.IsPaused == false)
            {
                // Read until the queue is empty so no old gesture carries over. Any tap anywhere
                // moves on.
                while (TouchPanel.IsGestureAvailable)
                {
                    GestureSample gesture = TouchPanel.ReadGesture();
                    switch (gesture.GestureType)
                    {
                        case GestureType.Tap:
                            NextLevel();
                            break;
                    }
                }
            }
            else
            {
                while (TouchPanel.IsGestureAvailable)
                {
                    GestureSample gesture = TouchPanel.ReadGesture();
                    switch (gesture.GestureType)
                    {
                        case GestureType.Tap:
                            // A 10x10 box at the touch point is tested against the two 40-pixel
                            // rows drawn in the paused view: main menu at y 160-200 and exit at y
                            // 200-240.
                            Rectangle r1 = new Rectangle((int)gesture.Position.X, (int)gesture.Position.Y, 10, 10);
                            //check to see if main menu was touched.
                            if (r1.Intersects(new Rectangle(0, 160, 400, 40)))
                            {
                                //remove all screens, then re-add the ones the main screen expects. then add the main menu.
                                foreach (GameScreen s in ScreenManager.GetScreens())
                                {
                                    // Existing screens are exited before the new ones are added,
                                    // so the loop never reaches the replacements.
                                    s.ExitScreen();
                                }
                                ScreenManager.AddScreen(new BackgroundScreen());
                                ScreenManager.AddScreen(new BackgroundCamo());
                                ScreenManager.AddScreen(new MainMenuScreen());
                                return;
                            }
                            //check to see if exit game text was touched.
                            if (r1.Intersects(new Rectangle(0, 200, 400, 40)))
                            {
                                ScreenManager.Game.Exit();
                            }
                            break;
                    }
                }
            }
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);
        }
        private void NextLevel()
        {
            // Zoom is reset whether the next screen is a level or game over.
            GlobalVariables.scopeZoom = 1f;
            if (GlobalVariables.GameOver == false)
            {
                // The next screen is added before this one exits, so the stack is never empty.
                ScreenManager.AddScreen(new LevelPreparationScreen());
                ExitScreen();
            }
            else
            {
                ScreenManager.AddScreen(new GameOverScreen());
                ExitScreen();
            }
        }
        /// <summary>
        /// Lets the game respond to player input. Unlike the Update method,
        /// this will only be called when the gameplay screen is active.
        /// </summary>
        public override void HandleInput(InputState input)
        {
            if (input == null)
                throw new ArgumentNullException("input");

            // While pause is requested, the A button is ignored.
            if (input.PauseGame)
                return;

            var buttons = input.CurrentGamePadStates[(int)GlobalVariables.GamePadPlayerIndex].Buttons;
            // A acts on release. The press clears aUp and the release calls NextLevel. A button
            // already held when the screen opens still advances once it is let go.
            if (buttons.A == ButtonState.Pressed && aUp == true)
            {
                aUp = false;
                return;
            }
            if (input.CurrentGamePadStates[(int)GlobalVariables.GamePadPlayerIndex].Buttons.A == ButtonState.Released && aUp == false)
            {
                aUp = true;
                NextLevel();
            }
        }
        /// <summary>
        /// Draws the background screen.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            SpriteFont font = ScreenManager.Font;

            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            spriteBatch.Begin();

            // The paused text and panels sit at the same y positions as the tap rectangles in
            // Update.
            if (GlobalVariables.IsPaused == false)
            {
                string temptext = "Shots Fired " + levelShotsFired.ToString() + "\nShots Hit " + levelHits.ToString() +
                    "\nLevel Score " + levelScore.ToString() + "\n\nTotal Score " + GlobalVariables.totalGameScore.ToString();

                Vector2 textsize = font.MeasureString(temptext);

                // textsize is reused as the top-left draw position. For an 800x480 screen and
                // 200x100 text: X = 400 - 100 = 300, Y = 240 - 50 = 190.
                textsize.X = screenSize.X / 2 - textsize.X / 2;
                textsize.Y = (screenSize.Y / 2) - textsize.Y / 2;
                spriteBatch.DrawString(font, temptext, textsize, Color.White);
            }

            else
            {
                ScreenManager.SpriteBatch.DrawString(ScreenManager.Font, "   Game Paused\nPress Back to Play", new Vector2(80, 60), Color.White);
                // The background texture tinted black serves as a panel behind both menu rows. The
                // blue strip at y 198-202 separates them.
                ScreenManager.SpriteBatch.Draw(textureBackground, new Rectangle(0, 160, 400, 80), Color.Black);
                ScreenManager.SpriteBatch.DrawString(ScreenManager.Font, "     Main Menu", new Vector2(80, 160), Color.White);
                ScreenManager.SpriteBatch.Draw(textureBackground, new Rectangle(0, 198, 400, 4), Color.Blue);
                ScreenManager.SpriteBatch.DrawString(ScreenManager.Font, "     Exit Game", new Vector2(90, 200), Color.White);
            }
            spriteBatch.End();
        }
        #endregion
    }
}
