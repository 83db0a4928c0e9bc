/*
 * Shows the end-of-game message and, when A is released, records the score and returns to the main
 * menu. HandleInput turns a press and a later release of A into one call to GetName. GetName
 * refreshes the trial flag from Guide, stores the total score in the shared high score manager
 * unless the game is a trial, and then calls NextLevel. NextLevel adds a background and the main
 * menu and exits this screen. Draw chooses a trial or full-game message from the same global flag
 * and centres it using the screen size captured in the constructor.
 */
#region Using Statements
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;
using StandardFunctions;
using Microsoft.Xna.Framework.Storage;
using System.Xml.Serialization;
#endregion

namespace LandaNor
{
    /// <summary>
    /// Screen indicating that the game is over
    /// </summary>
    class GameOverScreen : GameScreen
    {
        #region Fields

        int levelScore;
        int levelHits;
        int levelShotsFired;
        Vector2 screenSize;
        string levelTitle = "";
      
        /// <summary>
        /// True while A is seen as up. A press clears it, and only the following release sets it
        /// back and triggers GetName.
        /// </summary>
        bool aUp = true;
        bool GotPlayerName;
        string name = "";
        string typedText = "";
        IAsyncResult kbResult;
      
        /// <summary>
        /// Set before the score is stored, so GetName, which checks it together with GotPlayerName,
        /// does not add the score again on a later A release.
        /// </summary>
        bool DialogUp = false;

        #endregion

        #region Initialization


        /// <summary>
        /// Constructor.
        /// </summary>
        public GameOverScreen()
        {
            // Touch gestures are enabled even though this screen reads only the gamepad. The
            // setting is static on TouchPanel, so it stays in force for the screens that follow.
            TouchPanel.EnabledGestures = GestureType.DragComplete
                                        | GestureType.FreeDrag
                                        | GestureType.DoubleTap
                                        | GestureType.Tap;

            // Casting to int drops any fractional part of the screen dimensions before they are
            // stored back as floats.
            screenSize.X = (int)GlobalVariables.vScreenDimensions.X;
            screenSize.Y = (int)GlobalVariables.vScreenDimensions.Y;
        }

        /// <summary>
        /// Load graphics content for the screen.
        /// </summary>
        public override void LoadContent()
        {
            base.LoadContent();
        }


        /// <summary>
        /// Unload graphics content.
        /// </summary>
        public override void UnloadContent()
        {
            base.UnloadContent();
        }


        #endregion

        #region Update and Draw



        /// <summary>
        /// Updates the state of the game.
        /// </summary>
        public override void Update(GameTime gameTime,
                                    bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);
        }

        public override void HandleInput(InputState input)
        {
            if (input == null)
                throw new ArgumentNullException("input");

            if (input.PauseGame)
            {
                return;
            }
            else
            {
                GamePadButtons buttons= input.CurrentGamePadStates[(int)GlobalVariables.GamePadPlayerIndex].Buttons;
                if(buttons.A== ButtonState.Pressed)
                {
                    if (aUp)
                    {
                        aUp = false;
                        return;
                    }
                }
                // Trace: a frame with A pressed sets aUp false and returns. A later frame with A
                // released finds aUp false, so it resets aUp and calls GetName once.
                if(input.CurrentGamePadStates[(int)GlobalVariables.GamePadPlayerIndex].Buttons.A ==ButtonState.Released)
                {
                    if (!aUp)
                    {
                        aUp = true;
                        GetName();
                    }
                }
            }


        }

        private void GetName()
        {
            // The trial flag is refreshed from Guide here so that Draw and NextLevel see the
            // current licence state.
            if (Guide.IsTrialMode == true)
                GlobalVariables.IsTrial = true;
            else
                GlobalVariables.IsTrial = false;

            // In trial mode the score is not recorded, and the screen goes straight back to the
            // menu.
            if (GlobalVariables.IsTrial)
            {
                NextLevel();
                return;
            }

            if ((!GotPlayerName) && (!DialogUp))
            {
                DialogUp = true;
                // The score is stored with a single space as the name. AddNewScore uses the
                // signed-in gamer's display name instead when it holds one.
                GlobalVariables.highScoreManager.AddNewScore(GlobalVariables.totalGameScore, " ");
                NextLevel();
                return;
            }
        }

        /// <summary>
        /// Completion callback for an asynchronous keyboard-input request. It ends the request to
        /// get the typed text, marks the name as received and clears DialogUp, then stores the
        /// score under that text and leaves the screen.
        /// </summary>
        protected void GetTypedChars(IAsyncResult r)
        {
            typedText = Guide.EndShowKeyboardInput(r);
            GotPlayerName = true;
            DialogUp = false;
            GlobalVariables.highScoreManager.AddNewScore(GlobalVariables.totalGameScore, typedText);
            NextLevel();
        }

        private void NextLevel()
        {
            GlobalVariables.scopeZoom = 1f;
            if (!GlobalVariables.IsTrial)
            {
                // The background screen is added before the main menu. ExitScreen then removes
                // this screen.
                ScreenManager.AddScreen(new BackgroundScreen());
                ScreenManager.AddScreen(new MainMenuScreen());
            }
            else
            {
                ScreenManager.AddScreen(new BackgroundScreen());
                ScreenManager.AddScreen(new MainMenuScreen());
            }
            ExitScreen();
        }

        /// <summary>
        /// Draws the game over screen.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            SpriteFont font = ScreenManager.Font;
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            spriteBatch.Begin();

            string showMainMenuPreview = "";
            if (GlobalVariables.IsTrial)
            {
                showMainMenuPreview =
                    "The Trial is Over. Ow. " + "\n" + "\n" +
                    " Buy it to keep playing " + "\n" +
                    " and track high scores!";
            }
            else
            {
                // The level shown is currentLevel plus one, so an index of 2 displays as Level
                // Achieved 3.
                showMainMenuPreview =
                    "Game Over" + "\n" + "\n" +
                    "Level Achieved " + (GlobalVariables.currentLevel + 1).ToString() + "\n" +
                                                 "Total Score " +
                                                 GlobalVariables.totalGameScore.ToString();
            }

            // Compute the text position.
            Vector2 textPosition = font.MeasureString(showMainMenuPreview);

            // Centres the text: on an 800 by 480 screen, text measuring 200 by 60 gets its
            // top-left corner at (300, 210).
            textPosition.X =
                screenSize.X / 2 - textPosition.X / 2;
            textPosition.Y =
                screenSize.Y / 2 - textPosition.Y / 2;

            // Draw the game over text.
            spriteBatch.DrawString(font,
                                   showMainMenuPreview,
                                   textPosition,
                                   Color.White,
                                   0,
                                   Vector2.Zero,
                                   1,
                                   SpriteEffects.None,
                                   0);

            spriteBatch.End();
        }


        #endregion
    }
}
