#region Using Statements
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.GamerServices;
using LandaNor;
#endregion

namespace StandardFunctions
{
    /// <summary>
    /// Base class for screens that contain a menu of options. The user can
    /// move up and down to select an entry, or cancel to back out of the screen.
    /// </summary>
    abstract class MenuScreen : GameScreen
    {
        #region Fields

        /// <summary>
        /// selectedEntry must stay within 0 to Count-1 whenever entries exist. Each move below
        /// wraps around at both ends.
        /// </summary>
        List<MenuEntry> menuEntries = new List<MenuEntry>();
        int selectedEntry = 0;
        string menuTitle;
        /// <summary>
        /// The stick must come back into the dead zone (-0.1 to 0.1) before another move is
        /// allowed. One push therefore moves the selection by exactly one entry.
        /// </summary>
        bool backtozero = false;

        #endregion

        #region Properties


        /// <summary>
        /// Gets the list of menu entries, so derived classes can add
        /// or change the menu contents.
        /// </summary>
        protected IList<MenuEntry> MenuEntries
        {
            get { return menuEntries; }
        }


        #endregion

        #region Initialization


        /// <summary>
        /// Constructor.
        /// </summary>
        public MenuScreen(string menuTitle)
        {
            this.menuTitle = menuTitle;

            TransitionOnTime = TimeSpan.FromSeconds(1.0);
            TransitionOffTime = TimeSpan.FromSeconds(1.0);
        }

        /// <summary>
        /// Load graphics content for the screen.
        /// </summary>
        public override void LoadContent()
        {
            

            base.LoadContent();
        }


        #endregion

        #region Handle Input


        /// <summary>
        /// Responds to user input, changing the selected entry and accepting
        /// or cancelling the menu.
        /// </summary>
        public override void HandleInput(InputState input)
        {
            // Only touches in the Pressed state count. If several are pressed, the last one in the
            // collection gives the position.
            TouchCollection touches = TouchPanel.GetState();

            bool isPressed = false;
            Vector2 touchPosition = new Vector2();
            foreach (TouchLocation touchLocation in touches)
            {
                switch (touchLocation.State)
                {
                    case TouchLocationState.Pressed:
                        isPressed = true;
                        touchPosition = touchLocation.Position;
                        break;
                    case TouchLocationState.Moved:
                        break;
                    case TouchLocationState.Released:
                        break;
                }

            }
            // Look for any taps that occurred and select any entries that were tapped

            if (isPressed)
            {
                foreach (MenuEntry menuEntry in menuEntries)
                {
                    int offset = 10;

                    // This is a 10x10 box centred on the touch. A touch at (100, 50) tests the
                    // rectangle (95, 45, 10, 10).
                    Rectangle touchPositionRect = new Rectangle((int)touchPosition.X - (offset / 2),
                                                   (int)touchPosition.Y - (offset / 2),
                                                    offset,
                                                    offset);
                    // EntryPosition is set during the last Draw. An entry not yet drawn has an
                    // empty rectangle and cannot be tapped. Every entry that overlaps is selected,
                    // not only the first.
                    if (menuEntry.EntryPosition.Intersects(touchPositionRect))
                    {
                        menuEntry.OnSelectEntry();
                    }
                }
            }

            // Move to the previous menu entry?
            if (input.MenuUp)
            {
                selectedEntry--;

                // From 0, the selection wraps to the last entry. On an empty menu this leaves -1,
                // so selection must not be accepted while the menu has no entries.
                if (selectedEntry < 0)
                    selectedEntry = menuEntries.Count - 1;
            }

            // Move to the next menu entry?
            if (input.MenuDown)
            {
                selectedEntry++;

                if (selectedEntry >= menuEntries.Count)
                    selectedEntry = 0;
            }
            GamePadState currentGamePadState = GamePad.GetState(LandaNor.GlobalVariables.GamePadPlayerIndex);
            if (currentGamePadState.ThumbSticks.Left.Y < .1d)
            {
                if (GamePad.GetState(LandaNor.GlobalVariables.GamePadPlayerIndex).ThumbSticks.Left.Y > -.1d)
                {
                    backtozero = true;
                }
            }
            // On the thumbstick, positive Y is up, so pushing past 0.7 moves the selection to the
            // previous entry.
            if (GamePad.GetState(LandaNor.GlobalVariables.GamePadPlayerIndex).ThumbSticks.Left.Y > .7d && backtozero == true)
            {
                backtozero = false;
                selectedEntry--;

                if (selectedEntry < 0)
                    selectedEntry = menuEntries.Count - 1;
            }

            if (GamePad.GetState(LandaNor.GlobalVariables.GamePadPlayerIndex).ThumbSticks.Left.Y < -.7d && backtozero == true)
            {
                backtozero = false;
                selectedEntry++;

                if (selectedEntry >= menuEntries.Count)
                    selectedEntry = 0;
            }

            // Accept the menu?
            if (input.MenuSelect)
            {
                OnSelectEntry(selectedEntry);
            }
        }


        /// <summary>
        /// Handler for when the user has chosen a menu entry.
        /// </summary>
        protected virtual void OnSelectEntry(int entryIndex)
        {
            menuEntries[selectedEntry].OnSelectEntry();
        }


        /// <summary>
        /// Handler for when the user has cancelled the menu.
        /// </summary>
        protected virtual void OnCancel()
        {
            ExitScreen();
        }


        /// <summary>
        /// Helper overload makes it easy to use OnCancel as a MenuEntry event handler.
        /// </summary>
        protected void OnCancel(object sender, EventArgs e)
        {
            OnCancel();
        }


        #endregion

        #region Update and Draw


        /// <summary>
        /// Updates the menu.
        /// </summary>
        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

            // Update each nested MenuEntry object.
            for (int i = 0; i < menuEntries.Count; i++)
            {
                bool isSelected = IsActive && (i == selectedEntry);

                menuEntries[i].Update(this, isSelected, gameTime);
            }

            // Trial state is refreshed from the Guide every frame. This lets MainMenuScreen drop
            // its buy entry once the game has been bought.
            if (Guide.IsTrialMode)
                GlobalVariables.IsTrial = true;
            else
                GlobalVariables.IsTrial = false;
        }

        
        /// <summary>
        /// Draws the menu.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            SpriteFont font = ScreenManager.Font;

            if (menuEntries.Count > 0)
            {

                // The last entry sits just above y 220, and earlier entries stack upward. With a
                // LineSpacing of 30 and four entries, the tops fall at Y 190, 150, 110 and 70.
                Vector2 position = new Vector2(200f,
                    (220 - menuEntries[0].GetHeight(this)));

                // update the position of the screen depending on the screen's transition position.
                float transitionOffset = (float)Math.Pow(TransitionPosition, 2);
                // Squaring the transition makes the slide ease. At TransitionPosition 0.5 the menu
                // is 128 px lower, and at 1 it is 512 px lower.
                position.Y += transitionOffset * 512;

                // Draw each menu entry in turn.
                spriteBatch.Begin();
                for (int i = menuEntries.Count - 1; i >= 0; i--)
                {
                    MenuEntry menuEntry = menuEntries[i];
                    bool isSelected = IsActive && (i == selectedEntry);
                    // This right-aligns each entry at x 200. An entry 120 px wide is drawn at X
                    // 80.
                    position.X = 200 - font.MeasureString(menuEntry.Text).X;
                    menuEntry.Draw(this, position, isSelected, gameTime);

                    position.Y -= menuEntry.GetHeight(this) + 10;
                }
                spriteBatch.End();
            }
        }


        #endregion
    }
}
