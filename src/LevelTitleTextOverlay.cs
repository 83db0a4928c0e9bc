/*
 * Draws a centred "Level N" title that grows and fades; the caller loads the font once and then
 * calls Update and Draw again and again.
 */
#region Using Statements
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;
#endregion
namespace LandaNor
{
    class LevelTitleTextOverlay
    {
        SpriteFont titleFont;
        bool levelNumDisplayed;


        Vector2 titleLocation = new Vector2(200, 120);
        /// <summary>
        /// The title is fixed when the object is built and shows currentLevel plus one, e.g. "Level
        /// 3" for index 2.
        /// </summary>
        string title = "Level " +(GlobalVariables.currentLevel + 1);


        public float scale = 0.4f;
        float remainingVisability = 255;
        
        public LevelTitleTextOverlay()
        {
        }
        public void LoadContent(Game game)
        {
            titleFont = game.Content.Load<SpriteFont>("fonts/menufont");
        }
        public void Update()
        {
            // Opacity falls by 3 of 255 per update and reaches 0 after 85 updates, while scale
            // grows from 0.4 to 1.24.
            remainingVisability -= 3;
            if (remainingVisability <= 0)
            {
                return;
            }
            scale += .01f;
        }

        public void Draw(SpriteBatch spriteBatch)
        {
            // Half the text size is the draw origin, so the text stays centred on titleLocation as
            // it scales.
            Vector2 titlesize = titleFont.MeasureString(title);
            titlesize /= 2;

            Color tmpColor = new Color(255,255,255);
            tmpColor *= remainingVisability / 255;


            spriteBatch.DrawString(titleFont, title, titleLocation, tmpColor, 0, titlesize, scale, SpriteEffects.None, 0.0f);

        }
    }
}
