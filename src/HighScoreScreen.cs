/*
 * Shows the high score table as rows that scroll up half a pixel per update, and goes back to the
 * main menu on a tap, the Back button or a new press of A. Update reads touch gestures first,
 * throwing away the first gesture the screen sees, and then checks the pad. MainMenu adds a new
 * MainMenuScreen and removes this one. LoadContent reads a credit string from an XML file and
 * loads the font that Draw uses.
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
    #region High Scores
    class HighScoreScreen : GameScreen
    {
        SpriteFont creditFont;
        string sCredits;
        Vector2 scoresLocation = new Vector2(20, 240);
        /// <summary>
        /// once stays false until one gesture has been read, so that first gesture is dropped
        /// instead of counting as a tap.
        /// </summary>
        bool once = false;
        /// <summary>
        /// Starts true so an A press still held when the screen opens does nothing; A must be
        /// released first, and that release clears this flag.
        /// </summary>
        bool aDown = true;

        #region Initialization
        public HighScoreScreen()
        {
            TouchPanel.EnabledGestures = GestureType.Tap;
        }

        public override void LoadContent()
        {
            sCredits = LoadFromFile();
            creditFont = ScreenManager.Game.Content.Load<SpriteFont>("fonts/creditfont");
            base.LoadContent();
        }
        /// <summary>
        /// Returns the inner XML of the first credit element in Text/credits.xml, or an empty
        /// string if any step throws.
        /// </summary>
        public string LoadFromFile()
        {
            string returnString = "";
            try
            {
                using (XmlReader reader = XmlReader.Create("Text/credits.xml"))
                {
                    reader.MoveToContent();
                    reader.ReadToFollowing("credit");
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
            while (TouchPanel.IsGestureAvailable)
            {
                GestureSample gesture = TouchPanel.ReadGesture();
                if (once == true)
                {
                    switch (gesture.GestureType)
                    {
                        case GestureType.Tap:
                            MainMenu();
                            // Returning here skips the rest of Update, including the scroll step
                            // and the base update, once the screen has removed itself.
                            return;
                    }
                }
                else
                {
                    once = true;
                }
            }
            // From a start Y of 240, the first row reaches Y 0 after 480 updates.
            scoresLocation.Y = scoresLocation.Y - .5f;
            if (!coveredByOtherScreen)
            {
                GamePadState gamepad = GamePad.GetState(GlobalVariables.GamePadPlayerIndex);
                if (gamepad.Buttons.Back == ButtonState.Pressed)
                {
                    MainMenu();
                    return;
                }
            }

            GamePadState gamepad1 = GamePad.GetState(GlobalVariables.GamePadPlayerIndex);
            // Unlike the Back check, this A check runs even when another screen covers this one.
            // It does not return either, so the base update still runs after MainMenu.
            if (gamepad1.Buttons.A == ButtonState.Pressed && aDown == false)
            {
                MainMenu();
            }

            if (GamePad.GetState(GlobalVariables.GamePadPlayerIndex).Buttons.A == ButtonState.Released)
            {
                aDown = false;
            }
            base.Update(gameTime, otherScreenHasFocus,coveredByOtherScreen);
        }
        private void MainMenu()
        {
            ScreenManager.AddScreen(new MainMenuScreen());
            ScreenManager.RemoveScreen(this);
        }
        /// <summary>
        /// Draws the background screen.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            spriteBatch.Begin();

            Vector2 rowOffset = new Vector2(100, 0);
            Vector2 hsLocation= new Vector2(0, 0);
            
            // Expects highscoretable to hold at least 100 entries. Row i is drawn 100 pixels right
            // of scoresLocation and 20 * i pixels down.
            for (int i = 0; i < 100; i++)
            {
               hsLocation = scoresLocation + rowOffset;
               // Each row shows the score, then a space, then the name.
               spriteBatch.DrawString(creditFont, GlobalVariables.highScoreManager.highscoretable[i].score.ToString() + " "+GlobalVariables.highScoreManager.highscoretable[i].name, hsLocation, Color.White);
                rowOffset.Y = rowOffset.Y +20;}
            spriteBatch.End();
        }
        #endregion
    }
    #endregion
}
