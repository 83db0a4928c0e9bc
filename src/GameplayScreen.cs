/*
 * Runs one hunting level: a scrolling forest scene with animated targets that the player pans
 * across and shoots through a zoomable scope. HandleInput turns touch, keyboard and gamepad input
 * into panning of playerLocation and into a pending shot, stored as fireShot plus a tap rectangle.
 * Update then resolves that shot against the foreground tree layers and the target collection,
 * clamps the view, and ends the level after a countdown once no active targets remain.
 * playerLocation is the shared view offset: clamping keeps it at zero or below, and the same
 * offset, scaled by GlobalVariables.scopeZoom, places every drawn layer and every target.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;
using Microsoft.Xna.Framework.Media;
using StandardFunctions;

namespace LandaNor
{
    class GameplayScreen : StandardFunctions.GameScreen
    {
        /// <summary>
        /// Offset at which the background's top-left corner is drawn. Clamping keeps it between
        /// zero and minus the amount by which the scaled background overhangs the 400x240 screen.
        /// </summary>
        Vector2 playerLocation = new Vector2(0.0f, 0.0f);
        /// <summary>
        /// Panning velocity in pixels per second. Update adds it to playerLocation and decays it by
        /// Friction each frame, and a shot zeroes it.
        /// </summary>
        Vector2 playerRotationVelocity = new Vector2(0.0f, 0.0f);
        Random random;
        /// <summary>
        /// Trigger latches: a trigger acts once when pressed past 0.9 and re-arms only after it
        /// falls below 0.1, so holding it does not repeat the action.
        /// </summary>
        bool leftTriggerUp = true;
        bool rightTriggerUp = true;
        Rectangle worldBounds;
        /// <summary>
        /// Screen size used for clamping the view; the half sizes, 200 and 120, are the screen
        /// center that the scope zoom keeps fixed.
        /// </summary>
        const float screenHeight = 240;
        const float screenWidth = 400;
        const int leftOffset = 25;
        LevelTitleTextOverlay ltto;

        /// <summary>
        /// True while zoomed in. Only a shot taken with the scope on is tested for hits, and every
        /// such shot turns the scope off again.
        /// </summary>
        bool scopeOn;

        /// <summary>
        /// Per-second velocity decay: each frame multiplies velocity by 1 - 1.9 * elapsed, so at 60
        /// updates per second (elapsed about 0.0167) about 96.8 percent of it remains.
        /// </summary>
        public const float Friction = 1.9f;
        Vector2 vDeerOrigin;

        Rectangle rDeer;
        Rectangle rBlackRod;
        Rectangle rScopePoint;
        Rectangle rBigScopePoint;

        TargetCollection targetSet;


        Texture2D textureForest;
        Texture2D textureForestTreeInFront;
        /// <summary>
        /// Pixel copies of the two foreground tree layers, filled in LoadContent, for the per-pixel
        /// occlusion test of a shot.
        /// </summary>
        Color[] cTextureForestTreeInFront;

        Texture2D textureForestTreeInFrontTopmost;
        Color[] cTextureForestTreeInFrontTopmost;

        Texture2D textureScope;
        Texture2D textureScopeSights;

        Texture2D textureBackground;
        Texture2D textureDeer;

        Texture2D textureBullet;
        Color[] cTextureBullet;

        Texture2D textureSmallPoint;
        Color[] cSmallPoint;

        Vector2 vHUDScope;
        Rectangle rHudScope;
        TouchCollection touchState;
        /// <summary>
        /// 10x10 screen rectangle at the last press or trigger shot; Update tests it against
        /// rHudScope to toggle the scope.
        /// </summary>
        Rectangle tap;
        /// <summary>
        /// Set by HandleInput and cleared by Update, so each press produces one shot resolution.
        /// </summary>
        bool fireShot;
        AudioEffectManager aem;
        /// <summary>
        /// Number of updates, counted once no active target remains, before the level ends; it
        /// drops by one per unpaused Update.
        /// </summary>
        int endLevelCountDown = 300;

        public GameplayScreen()
        {
            random = new Random();
            worldBounds = new Rectangle(0, 0, (int)screenWidth, (int)screenHeight);
            TransitionOnTime = TimeSpan.FromSeconds(0.0);
            TransitionOffTime = TimeSpan.FromSeconds(0.0);
            vHUDScope = new Vector2(335,205);
            // The 60x30 bottom-right corner of the 400x240 screen, which acts as the on-screen
            // scope toggle.
            rHudScope = new Rectangle(340, 210, 60, 30);
            rDeer = new Rectangle(100, 100,100,100);
            vDeerOrigin = new Vector2(75.0f,75.0f);
            // 20x20 box around the screen center; its point at offset 9,9 is the crosshair pixel
            // used for hit testing.
            rScopePoint = new Rectangle(190,110,20,20);
            rBigScopePoint = new Rectangle(100, 50, 200, 140);

            targetSet = new TargetCollection();
            ltto = new LevelTitleTextOverlay();
            aem = new AudioEffectManager();
            TouchPanel.EnabledGestures = GestureType.Tap | GestureType.DoubleTap | GestureType.FreeDrag | GestureType.Flick;

        }


        public override void LoadContent()
        {

            textureScopeSights = ScreenManager.Game.Content.Load<Texture2D>(@"images\scopesights6");
            textureScope = ScreenManager.Game.Content.Load<Texture2D>(@"images\scope");
            textureDeer = ScreenManager.Game.Content.Load<Texture2D>(@"images\deer");
            
            
            textureDeer = ScreenManager.Game.Content.Load<Texture2D>(@"images\deer\standing\Standing0");

            textureForest = ScreenManager.Game.Content.Load<Texture2D>(@"images\CorridorOfOaks-smaller");
            textureForestTreeInFront = ScreenManager.Game.Content.Load<Texture2D>(@"images\CorridorOfOaks-smaller-treeinfront");
            // Copies the layer's pixels into a row-major array that is width times height long,
            // one Color per pixel, as IntersectPixels expects.
            cTextureForestTreeInFront = new Color[textureForestTreeInFront.Width * textureForestTreeInFront.Height];
            textureForestTreeInFront.GetData(cTextureForestTreeInFront);

            textureForestTreeInFrontTopmost = ScreenManager.Game.Content.Load<Texture2D>(@"images\coa-smaller-treeinfront-top");
            cTextureForestTreeInFrontTopmost = new Color[textureForestTreeInFrontTopmost.Width * textureForestTreeInFrontTopmost.Height];
            textureForestTreeInFrontTopmost.GetData(cTextureForestTreeInFrontTopmost);

            textureBullet = ScreenManager.Game.Content.Load<Texture2D>(@"images\bullet");
            cTextureBullet = new Color[textureBullet.Width * textureBullet.Height];
            textureBullet.GetData(cTextureBullet);

            textureSmallPoint = ScreenManager.Game.Content.Load<Texture2D>(@"images\smallPoint");
            cSmallPoint = new Color[textureSmallPoint.Width * textureSmallPoint.Height];
            textureSmallPoint.GetData(cSmallPoint);

            targetSet.LoadTexture(textureDeer, ScreenManager.Game);
            textureBackground = textureForest;

            // Shares the unscaled background width through GlobalVariables.
            GlobalVariables.backgroundVisibleWidth = textureBackground.Width;
            ltto.LoadContent(ScreenManager.Game);
            aem.LoadContent(ScreenManager.Game);
            base.LoadContent();
        }

        public override void UnloadContent()
        {
            base.UnloadContent();
        }

        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {


            float elapsed = (float)gameTime.ElapsedGameTime.TotalSeconds;
            // Taps are read from the touch state in HandleInput. The gestures they also make are
            // dropped, so the review that follows does not take them for taps of its own.
            while (TouchPanel.IsGestureAvailable) TouchPanel.ReadGesture();
            if (!GlobalVariables.IsPaused)
            {
                // Velocity is applied before it is decayed, so this frame moves by the velocity
                // from before this frame's decay.
                playerLocation += playerRotationVelocity * elapsed;
                playerRotationVelocity *= 1.0f - Friction * elapsed;

                // A pending shot is resolved here whether or not the scope is on; without the
                // scope it can only toggle the scope through the HUD test below.
                if (fireShot)
                {
                    fireShot = false;
                    playerRotationVelocity = Vector2.Zero;
                    if (scopeOn)
                    {
                        aem.PlayGunShot();
                        GlobalVariables.levelShots++;
                        // Rebuilds the zoom-1 draw offset from the zoom-2 one (half, plus 100,60),
                        // the inverse of TurnOnScope, and places the unscaled tree layers there.
                        // Both mappings put the same forest pixel under the screen center, so the
                        // crosshair at 199,119 samples the pixel seen through the scope. Example:
                        // offset -800,-320 becomes -300,-100, and the crosshair then falls on
                        // forest pixel 499,219 in both views.
                        Rectangle worldLocation = new Rectangle((int)playerLocation.X / 2 + 100, (int)playerLocation.Y / 2 + 60, textureForest.Width, textureForest.Height);
                        Rectangle crossHairLocation = new Rectangle(rScopePoint.X + 9, rScopePoint.Y + 9, 2, 2);
                        // Occlusion order follows draw order. The topmost tree layer blocks every
                        // shot, plane 0 targets are checked next, and the lower tree layer blocks
                        // only plane 1 targets, which are drawn behind it.
                        if (!IntersectPixels(crossHairLocation, cSmallPoint, worldLocation, cTextureForestTreeInFrontTopmost))
                        {
                            // Plane 1 is tried only when the plane 0 check returns zero or less.
                            if (targetSet.CheckHit(rScopePoint, playerLocation, 0) <= 0)
                            {
                                if (!IntersectPixels(crossHairLocation, cSmallPoint, worldLocation, cTextureForestTreeInFront))
                                {
                                    targetSet.CheckHit(rScopePoint, playerLocation, 1);
                                }
                            }
                        }
                        // Every scoped shot, whether it hits, misses or is blocked, scares all
                        // targets and drops back to zoom 1.
                        targetSet.ScareAllTargets();
                        TurnOffScope();
                    }
                    // This runs after the scope may already have been turned off above, so when
                    // the tap falls on the HUD rectangle, the scope toggles from the updated
                    // state.
                    if (tap.Intersects(rHudScope))
                    {
                        if (!scopeOn)
                        {
                            TurnOnScope();
                        }
                        else { TurnOffScope(); }
                    }
                }

                // Clamps the view so the scaled background covers the screen: X stays between
                // -(width * zoom - 400) and 0. For a 1000-pixel-wide background at zoom 2 that
                // range is -1600 to 0.
                if (playerLocation.X > 0) playerLocation.X = 0;
                else if (playerLocation.X < ((textureBackground.Width * GlobalVariables.scopeZoom - screenWidth) * -1.0f))
                    playerLocation.X = (textureBackground.Width * GlobalVariables.scopeZoom - screenWidth) * -1.0f;

                if (playerLocation.Y > 0) playerLocation.Y = 0;
                else if (playerLocation.Y < ((textureBackground.Height * GlobalVariables.scopeZoom - screenHeight) * -1.0f))
                    playerLocation.Y = (textureBackground.Height * GlobalVariables.scopeZoom - screenHeight) * -1.0f;

                targetSet.Update(gameTime, playerLocation);
                // The countdown runs only while no active targets remain; starting from 300, the
                // level ends on the 301st such update.
                if (!targetSet.ActiveTargetsExist())
                {
                    if (endLevelCountDown <= 0) { EndLevel(); }
                    else
                    { endLevelCountDown--; }
                }

                if (ltto != null)
                {
                    ltto.Update();
                    // The title overlay is dropped once its scale passes 3, and both Update and
                    // Draw skip it while it is null.
                    if (ltto.scale > 3.0f) { ltto = null; }

                }
                SoftenMusic();
            }
            else
            {
                // Code for when the game is paused
                if (GamePad.GetState(GlobalVariables.GamePadPlayerIndex).Buttons.Back == ButtonState.Pressed)
                {
                    // While paused, Back exits every screen, this one included, then pushes
                    // BackgroundScreen, BackgroundCamo and MainMenuScreen in that order.
                    foreach (StandardFunctions.GameScreen screen in ScreenManager.GetScreens())
                        screen.ExitScreen();

                    ScreenManager.AddScreen(new BackgroundScreen());
                    ScreenManager.AddScreen(new BackgroundCamo());
                    ScreenManager.AddScreen(new MainMenuScreen());
                }
            }

            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);
        }

        private void SoftenMusic()
        {
 
        }

        private void EndLevel()
        {
            finishCurrentGame();
        }
        #region Scope Methods

        /// <summary>
        /// Zooms to 2x while keeping the forest pixel under the screen center fixed: new offset = 2
        /// * offset - (200,120). Example: -300,-100 becomes -800,-320, and the center (200,120)
        /// shows forest pixel 500,220 both before and after.
        /// </summary>
        private void TurnOnScope()
        {
            scopeOn = true;
            GlobalVariables.scopeZoom = 2.0f;       // Adjust the zoom level here...

            playerLocation *= 2;
            playerLocation.X = playerLocation.X - 200;
            playerLocation.Y = playerLocation.Y - 120;
        }
        /// <summary>
        /// Inverse of TurnOnScope: offset / 2 + (100,60), so -800,-320 returns to -300,-100. A
        /// result above zero is pulled back by the clamping in Update or HandleInput.
        /// </summary>
        private void TurnOffScope()
        {
            scopeOn = false;
            GlobalVariables.scopeZoom = 1.0f;
            playerLocation /= 2;
            playerLocation.X = playerLocation.X + 100;
            playerLocation.Y = playerLocation.Y + 60;
        }

        #endregion

        public override void Draw(GameTime gameTime)
        {
            // Begin without arguments draws sprites in call order, so the layerDepth values passed
            // below do not change stacking. Call order alone layers the background, plane 1
            // targets, the lower tree, plane 0 targets and the topmost tree.
            ScreenManager.SpriteBatch.Begin();

            ScreenManager.SpriteBatch.Draw(textureBackground, playerLocation, null, Color.White, 0.0f, Vector2.Zero, GlobalVariables.scopeZoom, SpriteEffects.None, 1.0f);
            
            targetSet.DrawTargets(ScreenManager.SpriteBatch, playerLocation, 1);
            ScreenManager.SpriteBatch.Draw(textureForestTreeInFront, playerLocation, null, Color.White, 0.0f, Vector2.Zero, GlobalVariables.scopeZoom, SpriteEffects.None, 0.5f);
            targetSet.DrawTargets(ScreenManager.SpriteBatch, playerLocation, 0);
            ScreenManager.SpriteBatch.Draw(textureForestTreeInFrontTopmost, playerLocation, null, Color.White, 0.0f, Vector2.Zero, GlobalVariables.scopeZoom, SpriteEffects.None, 0.2f);
            
            if (scopeOn)
            {
                // The sights image is drawn unscaled at the screen origin, over the whole scene.
                ScreenManager.SpriteBatch.Draw(textureScopeSights,Vector2.Zero, Color.White);
            }
            if (ltto != null)
            {
                ltto.Draw(ScreenManager.SpriteBatch);
            }
            if (GlobalVariables.IsPaused)
            {

                // Drawing the background tinted black over the full screen dimensions gives an
                // opaque dark backdrop for the pause text.
                ScreenManager.SpriteBatch.Draw(textureBackground, new Rectangle(0, 0, (int)GlobalVariables.vScreenDimensions.X, (int)GlobalVariables.vScreenDimensions.Y), Color.Black);
                // Each line is centered horizontally by subtracting half its measured width from
                // half the screen width.
                Vector2 messageSize = ScreenManager.Font.MeasureString("Game Paused");
                Vector2 messageSize2 = ScreenManager.Font.MeasureString("Press Start to Continue");
                Vector2 messageSize3 = ScreenManager.Font.MeasureString("Press Back to go");
                Vector2 messageSize4 = ScreenManager.Font.MeasureString("to the Main Menu");
                ScreenManager.SpriteBatch.DrawString(ScreenManager.Font, "Game Paused",
                    new Vector2((GlobalVariables.vScreenDimensions.X / 2.0f) - (messageSize.X / 2.0f), 10.0f),
                    Color.White);

                ScreenManager.SpriteBatch.DrawString(ScreenManager.Font, "Press Start to Continue",
                    new Vector2((GlobalVariables.vScreenDimensions.X / 2.0f) - (messageSize2.X / 2.0f), 60.0f),
                    Color.White);

                ScreenManager.SpriteBatch.DrawString(ScreenManager.Font, "Press Back to go",
                    new Vector2((GlobalVariables.vScreenDimensions.X / 2.0f) - (messageSize3.X / 2.0f), 120.0f),
                    Color.White);

                ScreenManager.SpriteBatch.DrawString(ScreenManager.Font, "to the Main Menu",
                    new Vector2((GlobalVariables.vScreenDimensions.X / 2.0f) - (messageSize4.X / 2.0f), 160.0f),
                    Color.White);

            }
            ScreenManager.SpriteBatch.End();
            
        }

        public override void HandleInput(InputState input)
        {



            if (input == null)
                throw new ArgumentNullException("input");

            // When a pause is requested, no input is read and no shot or movement is queued this
            // frame.
            if (input.PauseGame)
            {
                return;
            }
            else
            {
                
                touchState = TouchPanel.GetState();

                bool tapFlag = false;
                // Only a Pressed state counts, so a held finger fires once; when several presses
                // arrive together, the last one sets the tap rectangle.
                foreach (TouchLocation touchLocation in touchState)
                {
                    // look for a press
                    
                    switch (touchLocation.State)
                    {
                        case TouchLocationState.Pressed:
                            tap = new Rectangle((int)touchLocation.Position.X, (int)touchLocation.Position.Y, 10, 10);
                            tapFlag = true;
                            break;
                        case TouchLocationState.Moved:

                            break;
                        case TouchLocationState.Released:

                            break;
                    }

                }
                if (tapFlag) fireShot = true;

                

                KeyboardState keyboardState = Keyboard.GetState();
                

                // Only one branch of the chain below runs per frame: holding the D-pad or an arrow
                // key pans by one pixel and skips the trigger checks for that frame.
                GamePadState pad = input.CurrentGamePadStates[(int)GlobalVariables.GamePadPlayerIndex];
                


                if (pad.DPad.Left == ButtonState.Pressed || keyboardState.IsKeyDown(Keys.Left))
                    playerLocation.X -= 1;
                else if (input.CurrentGamePadStates[(int)GlobalVariables.GamePadPlayerIndex].DPad.Right == ButtonState.Pressed || keyboardState.IsKeyDown(Keys.Right))
                    playerLocation.X += 1;
                
                else if (input.CurrentGamePadStates[(int)GlobalVariables.GamePadPlayerIndex].Triggers.Left > 0.9 && leftTriggerUp == true)
                {
                    // The left trigger toggles the scope directly, not through the HUD tap test.
                    leftTriggerUp = false;
                    if (!scopeOn)
                    {
                        TurnOnScope();
                    }
                    else
                    {
                        TurnOffScope();
                    }
                }
       
                else if (input.CurrentGamePadStates[(int)GlobalVariables.GamePadPlayerIndex].Triggers.Left < 0.1 && leftTriggerUp == false)
                {
                    leftTriggerUp = true;
                }
                else if (input.CurrentGamePadStates[(int)GlobalVariables.GamePadPlayerIndex].Triggers.Right > 0.9 && rightTriggerUp == true)
                {
                    rightTriggerUp = false;
                    // A trigger shot is treated as a tap at the screen center so the HUD scope
                    // button test in Update can reuse the same path.
                    tap = new Rectangle((int)GlobalVariables.vScreenDimensions.X / 2, (int)GlobalVariables.vScreenDimensions.Y / 2, 10, 10);
                    fireShot = true;
                }
                else if (input.CurrentGamePadStates[(int)GlobalVariables.GamePadPlayerIndex].Triggers.Right < 0.1 && rightTriggerUp == false)
                {
                    rightTriggerUp = true;
                }



                // Stick deflection pans by up to 25 pixels horizontally and 10 vertically per
                // call. Pushing right lowers the offset, which shows more of the right side, and
                // pushing up raises it toward zero, which shows more of the top.
                playerLocation.X += input.CurrentGamePadStates[(int)GlobalVariables.GamePadPlayerIndex].ThumbSticks.Left.X * -25;
                playerLocation.Y += input.CurrentGamePadStates[(int)GlobalVariables.GamePadPlayerIndex].ThumbSticks.Left.Y * 10;

                // Same clamp as in Update, applied right after the input panning.
                if (playerLocation.X > 0) playerLocation.X = 0;
                else if (playerLocation.X < ((textureBackground.Width * GlobalVariables.scopeZoom - screenWidth) * -1.0f))
                    playerLocation.X = (textureBackground.Width * GlobalVariables.scopeZoom - screenWidth) * -1.0f;

                if (playerLocation.Y > 0) playerLocation.Y = 0;
                else if (playerLocation.Y < ((textureBackground.Height * GlobalVariables.scopeZoom - screenHeight) * -1.0f))
                    playerLocation.Y = (textureBackground.Height * GlobalVariables.scopeZoom - screenHeight) * -1.0f;
                
        
            }


        }

        private void finishCurrentGame()
        {
            foreach (StandardFunctions.GameScreen screen in ScreenManager.GetScreens())
                screen.ExitScreen();

            ScreenManager.AddScreen(new BackgroundScreen());
            ScreenManager.AddScreen(new BackgroundCamo());
            ScreenManager.AddScreen(new ReviewScreen());
        }


        /// <summary>
        /// Reports whether any pixel where the two rectangles overlap is non-transparent in both
        /// arrays. Each array is read row-major with its rectangle's width as the row length, so
        /// each rectangle must match its texture's size. Rectangles that do not overlap leave the
        /// loops empty and give false.
        /// </summary>
        bool IntersectPixels(Rectangle rectangleA, Color[] dataA, Rectangle rectangleB, Color[] dataB)
        {
            int top = Math.Max(rectangleA.Top, rectangleB.Top);
            int bottom = Math.Min(rectangleA.Bottom, rectangleB.Bottom);
            int left = Math.Max(rectangleA.Left, rectangleB.Left);
            int right = Math.Min(rectangleA.Right, rectangleB.Right);

            for (int y = top; y < bottom; y++)
            {
                for (int x = left; x < right; x++)
                {
                    Color colorA = dataA[(x - rectangleA.Left) +
                                         (y - rectangleA.Top) * rectangleA.Width];
                    Color colorB = dataB[(x - rectangleB.Left) +
                                         (y - rectangleB.Top) * rectangleB.Width];

                    if (colorA.A != 0 && colorB.A != 0)
                    {
                        // then an intersection has been found
                        return true;
                    }
                }
            }

            // no intersection found
            return false;
        }

    }
}
