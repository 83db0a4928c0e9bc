/*
 * Advances the shared level index when constructed and shows that level's title and required hits
 * centred on screen until the player continues. A tap, or a press and release of A, calls
 * NextLevel, which exits every screen and starts gameplay on the new index. While the global pause
 * flag is set, Update instead tests taps against two horizontal bands, one rebuilding the main
 * menu and one exiting the game. Draw paints those bands and the pause message to match.
 */
#region Using Statements
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;
using Microsoft.Xna.Framework.Storage;
using StandardFunctions;
#endregion

namespace LandaNor
{
    /// <summary>
    /// Screen showing the next level before it starts.
    /// Waits for A to be pressed or a tap to continue
    /// </summary>
    class LevelPreparationScreen : GameScreen
    {
        #region Fields

        int levelScore;
        int hitsRequired;
        int levelShotsFired;
        Vector2 screenSize;
        string levelTitle = "";
        Texture2D textureBackground;
        /// <summary>
        /// Tracks whether A is up, so continuing needs a press followed by a release, both seen by
        /// this screen.
        /// </summary>
        bool aUp = true;

        #endregion

        #region Initialization


        /// <summary>
        /// Constructor.
        /// </summary>
        public LevelPreparationScreen()
        {
            // Each new instance moves one level forward, for example from index 0 to 1, and the
            // lookups below then read levels[1]. The index must stay within the levels collection.
            GlobalVariables.currentLevel++;
            hitsRequired = GlobalVariables.levels[GlobalVariables.currentLevel].TargetHitsRequired;
            levelTitle = GlobalVariables.levels[GlobalVariables.currentLevel].LevelTitle;

            // Touch gestures are enabled here because Update reads taps from the TouchPanel
            // gesture queue.
            TouchPanel.EnabledGestures = GestureType.DragComplete
                                        | GestureType.FreeDrag
                                        | GestureType.DoubleTap
                                        | GestureType.Tap;

            // Draw halves the screen size to find the centre.
            screenSize.X = (int)GlobalVariables.vScreenDimensions.X;
            screenSize.Y = (int)GlobalVariables.vScreenDimensions.Y;
        }

        /// <summary>
        /// Load graphics content for the screen.
        /// </summary>
        public override void LoadContent()
        {
            // Loaded through the game's shared content manager. Draw uses it only as tinted fills
            // for the pause-menu bands.
            textureBackground = ScreenManager.Game.Content.Load<Texture2D>("images\\CorridorOfOaks-smaller");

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
            if (!GlobalVariables.IsPaused)
            {
                // The loop empties the whole gesture queue every frame, so gestures from earlier
                // frames never pile up.
                while (TouchPanel.IsGestureAvailable)
                {
                    GestureSample gestures = TouchPanel.ReadGesture();
                    switch (gestures.GestureType)
                    {
                        case GestureType.Tap:
                            // When the game is not paused, a tap anywhere on the screen starts the
                            // level.
                            NextLevel();
                            break;
                        // Drag gestures are enabled, so they are read here only to take them off
                        // the queue.
                        case GestureType.FreeDrag:
                                    
                            break;
                        case GestureType.DragComplete:

                            break;
                    }
                }
            }
            else
            {
                while (TouchPanel.IsGestureAvailable)
                {
                    GestureSample gestures = TouchPanel.ReadGesture();
                    switch (gestures.GestureType)
                    {
                        case GestureType.Tap:
                            // The touch rectangle is 10 by 10 with its top-left corner at the tap
                            // point, so it extends 9 pixels right of and below the tap.
                            Rectangle touchPositionRect = new Rectangle((int)gestures.Position.X,
                                                       (int)gestures.Position.Y,
                                                     10,
                                                     10);
                            // Main Menu band from y 160 to 200. Intersects needs real overlap, so
                            // taps with Y from 151 to 199 hit it. A tap at Y 195 also touches the
                            // Exit Game band, but this test runs first and returns.
                            Rectangle r1 = new Rectangle(0,
                                                     160,
                                                     400,
                                                     40);

                            if (touchPositionRect.Intersects(r1))
                            {

                                // Every screen, this one included, is asked to exit before the
                                // menu stack is rebuilt, background first and main menu last. The
                                // return stops any remaining gestures from being read this frame.
                                foreach (GameScreen screen in ScreenManager.GetScreens())
                                    screen.ExitScreen();

                                ScreenManager.AddScreen(new BackgroundScreen());
                                ScreenManager.AddScreen(new BackgroundCamo());
                                ScreenManager.AddScreen(new MainMenuScreen());
                                return;
                            }

                            // The "Exit Game" band covers y 200 to 240, so taps with Y from 200 to
                            // 239 hit it, those above going to the main menu. It matches the text
                            // drawn at y 200.
                            r1 = new Rectangle(0,
                                               200,
                                               400,
                                               40);

                            // Ends the whole game, not only this screen.
                            if (touchPositionRect.Intersects(r1))
                            {
                                
                                ScreenManager.Game.Exit(); 
                            }

                            break;
                        case GestureType.FreeDrag:

                            break;
                        case GestureType.DragComplete:

                            break;
                    }
                }
            }

            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);
        }

        /// <summary>
        /// The constructor has already advanced currentLevel, so gameplay starts on the level this
        /// screen showed. All screens, this one too, are exited before GameplayScreen is added.
        /// </summary>
        private void NextLevel()
        {
            GlobalVariables.scopeZoom = 1f;
            foreach (GameScreen screen in ScreenManager.GetScreens())
                screen.ExitScreen();
            ScreenManager.AddScreen(new GameplayScreen());
        }

        public override void HandleInput(InputState input)
        {
            if (input == null)
                throw new ArgumentNullException("input");

            // While the pause input is active, A is not tracked, so a press made during pause
            // changes nothing.
            if (input.PauseGame)
            {
                return;
            }
            else
            {
                GamePadButtons buttons = input.CurrentGamePadStates[(int)GlobalVariables.GamePadPlayerIndex].Buttons;
                if (buttons.A == ButtonState.Pressed)
                {
                    if (aUp)
                    {
                        aUp = false;
                        return;
                    }
                }
                // Trace: a frame with A pressed sets aUp false and returns. A later frame with A
                // released finds aUp false, resets it and calls NextLevel once.
                if (input.CurrentGamePadStates[(int)GlobalVariables.GamePadPlayerIndex].Buttons.A == ButtonState.Released)
                {
                    if (!aUp)
                    {
                        aUp = true;
                        NextLevel();
                    }
                }
            }


        }

        /// <summary>
        /// Draws the level preview or the pause menu.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            SpriteFont font = ScreenManager.Font;
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            spriteBatch.Begin();

            // When not paused, the preview reads for example Next Level, the title, a blank line
            // and Hits Required 12, with the count taken from the current level.
            if (!GlobalVariables.IsPaused)
            {
                // Concatenate the text for the level preview.
                string showMainMenuPreview =
                    "Next Level " + "\n" +
                    GlobalVariables.levels[GlobalVariables.currentLevel].LevelTitle +
                    "\n" + "\n" +
                    "Hits Required " +
                    GlobalVariables.levels[GlobalVariables.currentLevel].TargetHitsRequired.ToString();

                // Compute the text position.
                Vector2 textPosition = font.MeasureString(showMainMenuPreview);

                // Centres the block: with a 480 by 800 screen and text measuring 200 by 90, the
                // corner lands at (140, 355).
                textPosition.X =
                    screenSize.X / 2 - textPosition.X / 2;
                textPosition.Y =
                    screenSize.Y / 2 - textPosition.Y / 2;

                // Draw the level preview text.
                spriteBatch.DrawString(font,
                                       showMainMenuPreview,
                                       textPosition,
                                       Color.White,
                                       0,
                                       Vector2.Zero,
                                       1,
                                       SpriteEffects.None,
                                       0);
            }
            else
            {
                ScreenManager.SpriteBatch.DrawString(ScreenManager.Font, "   Game Paused" +
                    "\n" + "Press Back to Play",
                    new Vector2(80, 60), Color.White,
                    0,
                    Vector2.Zero,
                    1,
                    SpriteEffects.None,
                    0);

                // The black fill from y 160 to 240 covers both tap bands tested in Update.
                ScreenManager.SpriteBatch.Draw(textureBackground,
                                               new Rectangle(0, 160, 400, 80),
                                               Color.Black);

                ScreenManager.SpriteBatch.DrawString(ScreenManager.Font, "     Main Menu",
                    new Vector2(80, 160), Color.White,
                    0,
                    Vector2.Zero,
                    1,
                    SpriteEffects.None,
                    0);

                // A 4-pixel blue line from y 198 to 202 marks the border at y 200 between the Main
                // Menu and Exit Game bands.
                ScreenManager.SpriteBatch.Draw(textureBackground,
                                               new Rectangle(0, 198, 400, 4),
                                               Color.Blue);

                // The Exit Game label is drawn at y 200, the top of the band that exits the game.
                ScreenManager.SpriteBatch.DrawString(ScreenManager.Font, "     Exit Game",
                    new Vector2(90, 200), Color.White,
                    0,
                    Vector2.Zero,
                    1,
                    SpriteEffects.None,
                    0);

            }

            spriteBatch.End();
        }


        #endregion
    }
}
