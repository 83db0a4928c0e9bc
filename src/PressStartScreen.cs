using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using StandardFunctions;
using Microsoft.Xna.Framework.Input.Touch;
namespace LandaNor
{
    /// <summary>
    /// Waits for Start on any of the four pads. The pad that presses it becomes GamePadPlayerIndex,
    /// which later screens read.
    /// </summary>
    class PressStartScreen : GameScreen
    {
        #region Fields

        SpriteFont menuFont;
        bool once = false;
        string sText;
        /// <summary>
        /// Centre of the screen, taken from vScreenDimensions when the screen is created.
        /// </summary>
        Vector2 textLocation = new Vector2(GlobalVariables.vScreenDimensions.X / 2, GlobalVariables.vScreenDimensions.Y / 2);

        #endregion

        #region Initialization

        public PressStartScreen()
        {


            TouchPanel.EnabledGestures = GestureType.Tap;
        }

        public override void LoadContent()
        {
            menuFont = ScreenManager.Game.Content.Load<SpriteFont>("fonts/menufont");
            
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
            // Pads are checked in order One to Four, so if several press Start in the same update,
            // the first one checked sets the index.
            GamePadState gamepad1 = GamePad.GetState(PlayerIndex.One);
            if (gamepad1.Buttons.Start == ButtonState.Pressed)
            {
                GlobalVariables.GamePadPlayerIndex = PlayerIndex.One;
                StartGame();
                return;
            }
            GamePadState gamepad2 = GamePad.GetState(PlayerIndex.Two);
            if (gamepad2.Buttons.Start == ButtonState.Pressed)
            {
                GlobalVariables.GamePadPlayerIndex = PlayerIndex.Two;
                StartGame();
                return;
            }
            GamePadState gamepad3 = GamePad.GetState(PlayerIndex.Three);
            if (gamepad3.Buttons.Start == ButtonState.Pressed)
            {
                GlobalVariables.GamePadPlayerIndex = PlayerIndex.Three;
                StartGame();
                return;
            }
            GamePadState gamepad4 = GamePad.GetState(PlayerIndex.Four);
            if (gamepad4.Buttons.Start == ButtonState.Pressed)
            {
                GlobalVariables.GamePadPlayerIndex = PlayerIndex.Four;
                StartGame();
            }
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);
        }
        /// <summary>
        /// High scores are set up before the menu is used. The menu is added before this screen is
        /// removed, so the stack is never empty.
        /// </summary>
        private void StartGame()
        {
            ScreenManager.AddScreen(new MainMenuScreen());
            GlobalVariables.SetupHighScores();
            ScreenManager.RemoveScreen(this);
        }


        /// <summary>
        /// Draws the background screen.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            spriteBatch.Begin();
            sText = "Press Start";
            Vector2 textSize = menuFont.MeasureString(sText);
            // Subtracting half the measured size centres the text. For 800x480 with 200x40 text it
            // draws at (300, 220).
            spriteBatch.DrawString(menuFont, sText, textLocation-textSize/2, Color.White);
            spriteBatch.End();
        }
        #endregion
    }

}
