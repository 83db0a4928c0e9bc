/*
 * Animates a backdrop made of five tinted, flipped copies of one camouflage texture that drift and
 * spin inside a 400 by 240 area. While GlobalVariables.loading is set, it also draws a black
 * "loading" label whose opacity pulses. The constructor seeds each layer's random motion, Update
 * advances positions, spins and the label alpha on each call, and Draw renders the layers in index
 * order, so LoadContent must run before the first Draw.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Media;
using StandardFunctions;

namespace LandaNor
{
    class BackgroundCamo : GameScreen
    {
        Texture2D tCamo;
        /// <summary>
        /// camoOrigin is the point in the texture, in texture pixels, that each layer's location
        /// puts on screen and that the layer rotates about.
        /// </summary>
        Vector2 screenOrigin, camoOrigin;
        float zoom = 1.0f;
        float rotation;
        /// <summary>
        /// These five-element arrays run in parallel, so index i in each of them describes the same
        /// layer.
        /// </summary>
        Vector2[] camoVelocity = new Vector2[5];
        Vector2[] camoLocation = new Vector2[5];
        Color[] camoColors = new Color[5];
        float[] camoRotation = new float[5];
        float[] camoRotationVelocity = new float[5];
        Random ran;
        SpriteEffects[] camoEffects = new SpriteEffects[5];

        Color loadingDrawColor = new Color(0, 0, 0, 255);
        /// <summary>
        /// True while the label alpha is falling; Update flips it at each end of the 0 to 1 range.
        /// </summary>
        bool alphaDown = true;
        public BackgroundCamo()
        {
            ran = new Random();
            screenOrigin.X = 200;
            screenOrigin.Y = 120;
            camoOrigin.X = 500;
            camoOrigin.Y = 500;
            for (int i = 0; i < 5; i++)
            {
                camoLocation[i].X = 200;
                camoLocation[i].Y = 120;
                // Next(1, 50) returns 1 to 49, so each speed part starts between 0.01 and 0.49
                // pixels per update and is always positive.
                int ranTmp = ran.Next(1, 50);
                camoVelocity[i].X = ranTmp / 100.0f;
                ranTmp = ran.Next(1, 50);
                camoVelocity[i].Y = ranTmp / 100.0f;
                // Next(1, 10) gives 1 to 9, and the random sign turns that into a spin of plus or
                // minus 0.001 to 0.009 radians per update; for example, 7 with a flip gives
                // -0.007.
                ranTmp = ran.Next(1, 10);
                if (ran.NextDouble() > 0.5)
                {
                    ranTmp = ranTmp * -1;
                }
                camoRotationVelocity[i] = ranTmp / 1000.0f;
            }

            camoColors[0] = new Color(85, 60, 25, 255);
            camoEffects[0] = SpriteEffects.FlipHorizontally;
            camoColors[1] = new Color(52, 52, 31, 225);
            camoEffects[1] = SpriteEffects.FlipVertically;
            camoColors[2] = new Color(64, 64, 33, 225);
            camoEffects[2] = SpriteEffects.None;
            camoColors[3] = new Color(72, 50, 10, 225);
            camoEffects[3] = SpriteEffects.FlipHorizontally;
            camoColors[4] = new Color(60, 50, 30, 220);
            camoEffects[4] = SpriteEffects.FlipVertically;
        }

        public override void LoadContent()
        {
            tCamo = ScreenManager.Game.Content.Load<Texture2D>("images/camo3");
        }


        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            for (int i = 0; i < 5; i++)
            {
                camoRotation[i] = camoRotation[i] + camoRotationVelocity[i];
                // Edges are tested before the move, so a layer can pass an edge by up to one step;
                // it then gets a new random speed that points back inside, e.g. X at 400.2 gets
                // -0.01 to -0.49.
                if (camoLocation[i].X <= 0)
                {
                    int ranTmp = ran.Next(1, 50);
                    camoVelocity[i].X = ranTmp / 100.0f;

                }
                if (camoLocation[i].X >= 400)
                {
                    int ranTmp = ran.Next(1, 50);
                    camoVelocity[i].X = ranTmp / 100.0f;
                    camoVelocity[i].X = camoVelocity[i].X * -1;
                }

                if (camoLocation[i].Y <= 0)
                {
                    int ranTmp = ran.Next(1, 50);
                    camoVelocity[i].Y = ranTmp / 100.0f;

                }
                if (camoLocation[i].Y >= 240)
                {
                    int ranTmp = ran.Next(1, 50);
                    camoVelocity[i].Y = ranTmp / 100.0f;

                    camoVelocity[i].Y = camoVelocity[i].Y * -1;
                }
                camoLocation[i] = camoLocation[i] + camoVelocity[i];
            }
            if (GlobalVariables.loading)
            {
                // The alpha goes through a Vector4 because Color stores bytes; from 1 it falls
                // 0.01 per update to 0 and then climbs back, about 200 updates per pulse.
                Vector4 loadingDrawColorVec = loadingDrawColor.ToVector4();
                if (alphaDown)
                {
                    loadingDrawColorVec.W = loadingDrawColorVec.W - .01f;

                }
                else
                {
                    loadingDrawColorVec.W = loadingDrawColorVec.W + .01f;
                }
                if (loadingDrawColorVec.W < 0)
                {
                    alphaDown = false;
                    loadingDrawColorVec.W = 0;
                }
                else if (loadingDrawColorVec.W > 1)
                {
                    alphaDown = true;
                    loadingDrawColorVec.W = 1;
                }
                loadingDrawColor = new Color(loadingDrawColorVec);
            }
        }

        public override void Draw(GameTime gameTime)
        {
            ScreenManager.GraphicsDevice.Clear(new Color(60, 50, 30, 255));
            ScreenManager.SpriteBatch.Begin();
            for (int i = 0; i < 5; i++)
            {
                // Begin with no arguments draws in call order, so the layer depth of 1 has no
                // effect and layer 4 lands on top.
                ScreenManager.SpriteBatch.Draw(tCamo, camoLocation[i], null, camoColors[i], camoRotation[i], camoOrigin, zoom, camoEffects[i], 1);
            }
            if (GlobalVariables.loading == true)
            {
                ScreenManager.SpriteBatch.DrawString(ScreenManager.Font, "loading", new Vector2(280, 190), loadingDrawColor);
            }
            ScreenManager.SpriteBatch.End();
        }
    }

}
