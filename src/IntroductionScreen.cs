/*
 * Shows the game introduction text read from an XML file, scrolling it up half a pixel per update.
 * A new press of A starts a game and Back leaves the screen. StartGame clears the pause flag, adds
 * a GameplayScreen and removes this screen, while Back only removes this screen.
 */
#region Using Statements
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;
using Microsoft.Xna.Framework.Content;
using System.IO.IsolatedStorage;
using System.Xml.Serialization;
using System.IO;
using System.Xml;
using Microsoft.Xna.Framework.GamerServices;
using StandardFunctions;
#endregion
namespace LandaNor
{
    #region Introduction
    class IntroductionScreen : GameScreen
    {
        SpriteFont creditFont;
        string sText;
        Vector2 textLocation = new Vector2(25, 230);
        bool once = false;
        /// <summary>
        /// Starts true so an A press held over from the previous screen cannot start the game; A
        /// must be released first.
        /// </summary>
        bool aDown = true;

        #region Initialization
        public IntroductionScreen()
        {
            TouchPanel.EnabledGestures = GestureType.Tap;
        }

        public override void LoadContent()
        {
            sText = LoadFromFile();
            creditFont = ScreenManager.Game.Content.Load<SpriteFont>("fonts/creditfont");
            base.LoadContent();
        }
        /// <summary>
        /// Returns the inner XML of the first gameintro element, markup included, or an empty
        /// string if any step throws, in which case Draw shows no text.
        /// </summary>
        public string LoadFromFile()
        {
            string returnString = "";
            try
            {
                using (XmlReader reader = XmlReader.Create("Text/gameIntroduction.xml"))
                {
                    reader.MoveToContent();
                    reader.ReadToFollowing("gameintro");
                    returnString = reader.ReadInnerXml();
                }
            }
            catch
            {
                returnString = "";
            }
            return returnString;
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
            GamePadState gamepad1 = GamePad.GetState(GlobalVariables.GamePadPlayerIndex);
            // StartGame does not return from Update, so in this same call the scroll, the base
            // update and the Back check still run after the screen removes itself.
            if (gamepad1.Buttons.A == ButtonState.Pressed && aDown == false)
            {
                StartGame();
            }

            if (GamePad.GetState(GlobalVariables.GamePadPlayerIndex).Buttons.A == ButtonState.Released)
            {
                aDown = false;
            }
            // From a start Y of 230, the top of the text reaches Y 0 after 460 updates.
            textLocation.Y = textLocation.Y - .5f;
            base.Update(gameTime, otherScreenHasFocus,coveredByOtherScreen);

            // Unlike the A check, Back is read only when no other screen covers this one.
            if (!coveredByOtherScreen)
            {
                GamePadState gamepad = GamePad.GetState(GlobalVariables.GamePadPlayerIndex);
                if (gamepad.Buttons.Back == ButtonState.Pressed)
                {
                    ScreenManager.RemoveScreen(this);
                }
            }
        }
        private void StartGame()
        {
            GlobalVariables.IsPaused = false;
            ScreenManager.AddScreen(new GameplayScreen());
            ScreenManager.RemoveScreen(this);
        }

        /// <summary>
        /// Draws the background screen.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            spriteBatch.Begin();
            // Scale 1, no rotation and a zero origin draw the text at its normal size with its
            // top-left corner at textLocation.
            spriteBatch.DrawString(creditFont, sText, textLocation, Color.White, 0, Vector2.Zero, 1, SpriteEffects.None, 0.0f);
            spriteBatch.End();
        }
        #endregion
    }
    #endregion

}
