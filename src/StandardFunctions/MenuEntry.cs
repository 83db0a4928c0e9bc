#region Using Statements
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
#endregion

namespace StandardFunctions
{
    /// <summary>
    /// Helper class represents a single entry in a MenuScreen. By default this
    /// just draws the entry text string, but it can be customized to display menu
    /// entries in different ways. This also provides an event that will be raised
    /// when the menu entry is selected.
    /// </summary>
    class MenuEntry
    {
        #region Fields

        /// <summary>
        /// The text rendered for this entry.
        /// </summary>
        string text;

        /// <summary>
        /// Store the selection fade value.
        /// </summary>
        float selectionFade;

        #endregion

        #region Properties


        /// <summary>
        /// Gets or sets the text of this menu entry.
        /// </summary>
        public string Text
        {
            get { return text; }
            set { text = value; }
        }


        /// <summary>
        /// Event raised when the menu entry is selected.
        /// </summary>
        public event EventHandler<EventArgs> Selected;


        /// <summary>
        /// Method for raising the Selected event.
        /// </summary>
        protected internal virtual void OnSelectEntry()
        {
            if (Selected != null)
                Selected(this, EventArgs.Empty);
        }


        #endregion

        #region Initialization


        /// <summary>
        /// Constructs a new menu entry with the specified text.
        /// </summary>
        public MenuEntry(string text)
        {
            this.text = text;
        }


        #endregion

        #region Update and Draw


        /// <summary>
        /// Updates the menu entry.
        /// </summary>
        public virtual void Update(MenuScreen screen, bool isSelected,
                                                      GameTime gameTime)
        {
            // there is no such thing as a selected item on Windows Phone, so we always
            // force isSelected to be false
#if WINDOWS_PHONE
            isSelected = false;
#endif

            // When the menu selection changes, entries gradually fade between
            // their selected and deselected appearance, rather than instantly
            // popping to the new state.
            float fadeSpeed = (float)gameTime.ElapsedGameTime.TotalSeconds * 2;

            if (isSelected)
                selectionFade = Math.Min(selectionFade + fadeSpeed, 1f);
            else
                selectionFade = Math.Max(selectionFade - fadeSpeed, 0f);
        }


        /// <summary>
        /// Draws the menu entry. This can be overridden to customize the appearance.
        /// </summary>
        public virtual void Draw(MenuScreen screen, Vector2 position,
                                        bool isSelected, GameTime gameTime)
        {
            // Draw the selected entry in red, otherwise white.
            Color color = isSelected ? Color.Red : Color.White;

            float scale = 1;

            // Modify the alpha to fade text out during transitions.
            color = new Color(color.R, color.G, color.B, (int)screen.TransitionAlpha);

            // Draw text, centered on the middle of each line.
            ScreenManager screenManager = screen.ScreenManager;
            SpriteBatch spriteBatch = screenManager.SpriteBatch;
            SpriteFont font = screenManager.Font;

            Vector2 origin = new Vector2(-1f, -1);
            spriteBatch.DrawString(
                font,
                text,
                position,
                Color.Black,
                0,
                origin,
                scale,
                SpriteEffects.None,
                0);

            origin = new Vector2(0f, 0);
            spriteBatch.DrawString(
                font,
                text,
                position,
                color,
                0,
                origin,
                scale,
                SpriteEffects.None,
                0);

            Vector2 size = font.MeasureString(text);
            EntryPosition = new Rectangle((int)position.X,
                                              (int)position.Y,
                                              (int)(size.X * scale),
                                              (int)(size.Y * scale));
        }

        /// <summary>
        /// The key method, holds the rectangle of the button for button tests
        /// </summary>
        public Rectangle EntryPosition { get; set; }


        /// <summary>
        /// Queries how much space this menu entry requires.
        /// </summary>
        public virtual int GetHeight(MenuScreen screen)
        {
            return screen.ScreenManager.Font.LineSpacing;
        }


        #endregion
    }
}
