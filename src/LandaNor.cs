/*
 * Sets up the game and a few of its screens and helpers on top of XNA. GameHunting builds the
 * graphics device, gamer services and a screen manager, adds a background screen and a
 * LoadingScreen, and toggles a global pause flag on each fresh Start press. LoadingScreen loads
 * assets and global setup on a worker thread, polls it each update and then swaps itself for
 * PressStartScreen. CreditsScreen scrolls text read from an XML file and returns to the main menu
 * on a tap, Back or A. zParticles moves a looping fading point, and AudioEffectManager cycles a
 * gunshot through ten sound slots; shared flags live in GlobalVariables.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;
using StandardFunctions;
using Microsoft.Xna.Framework.Input.Touch;
using System.Xml;
using System.Xml.Serialization;
namespace LandaNor
{
    /// <summary>
    /// A single particle that waits out a delay, then drifts right by its speed and up by 0.3 on
    /// every Update while its visibility counts down from 255. When the count drops below zero it
    /// jumps back to its spawn point and starts again, so it loops forever. Update never checks
    /// inUse, so callers decide which particles to update.
    /// </summary>
    class zParticles
    {
        /// <summary>
        /// Stored so Update can return the particle here at the end of each cycle.
        /// </summary>
        public Vector2 vSpawnLocation = Vector2.Zero;

        public Vector2 vLocation = Vector2.Zero;

        /// <summary>
        /// Number of Update calls to wait before movement begins; it is reduced by one per call.
        /// </summary>
        public int visabilityCountDown;

        /// <summary>
        /// Reduced by one per moving Update. From 255 it takes 256 updates to reach -1 and reset,
        /// which is about 8.5 seconds at the 30 updates per second set in GameHunting.
        /// </summary>
        public int remainingVisability = 255;

        /// <summary>
        /// Horizontal step per update. The default 0.5 applies only until Spawn overwrites it.
        /// </summary>
        private float speed = 0.5f;

        public bool inUse;
        /// <summary>
        /// Resets every per-cycle field, so a reused particle starts fresh from the new location
        /// with the given speed and delay.
        /// </summary>
        internal void Spawn(Vector2 vNewLocation, float Speed, int VisabilityDelay)
        {
            this.vSpawnLocation = vNewLocation;
            this.vLocation = vNewLocation;
            this.inUse = true;
            this.remainingVisability = 255;
            this.speed = Speed;
            this.visabilityCountDown = VisabilityDelay;
        }


        internal void Update()
        {
            // The delay phase ends once the counter reaches zero or less, so a zero or negative
            // VisabilityDelay starts movement on the first Update.
            if (this.visabilityCountDown <= 0)
            {
                this.vLocation.X = this.vLocation.X + this.speed;
                // Y decreases, which moves the particle up the screen in XNA's top-down
                // coordinates.
                this.vLocation.Y = this.vLocation.Y - 0.3f;
                this.remainingVisability--;
                if (this.remainingVisability < 0)
                {
                    // The reset restores position and visibility but not the delay counter. That
                    // counter stays at zero or below, so every later cycle starts moving at once.
                    this.vLocation = this.vSpawnLocation;
                    this.remainingVisability = 255;
                }
            }
            else
            {
                this.visabilityCountDown--;
            }
        }
    }
    /// <summary>
    /// Shows while assets load on a background thread and hands over to PressStartScreen when
    /// loading has finished.
    /// </summary>
    class LoadingScreen : GameScreen
    {
        /// <summary>
        /// Null before LoadContent starts the worker and again after Update sees it finish. The
        /// null check in LoadContent keeps a second call from starting another thread.
        /// </summary>
        Thread backgroundThread;

        /// <summary>
        /// Runs on the worker thread. It pulls each asset through the game's shared ContentManager
        /// and discards the returned object. The ContentManager caches loaded assets by name, so
        /// later Load calls for these names on other screens get the cached copies. The deer frames
        /// are Standing0 to Standing48 (49 frames), Walk0 to Walk39 (40 frames), Running0 to
        /// Running15 (16 frames) and Dead0.
        /// </summary>
        void BackgroundLoadContent()
        {
            this.ScreenManager.Game.Content.Load<object>("images\\camo3");
            this.ScreenManager.Game.Content.Load<object>("fonts\\creditfont");
            this.ScreenManager.Game.Content.Load<object>("images\\forest");
            this.ScreenManager.Game.Content.Load<object>("images\\outdoors");
            this.ScreenManager.Game.Content.Load<object>("images\\scopesights6");
            this.ScreenManager.Game.Content.Load<object>("images\\scope");
            this.ScreenManager.Game.Content.Load<object>("images\\deer");
            this.ScreenManager.Game.Content.Load<object>("images\\blackRod");
            this.ScreenManager.Game.Content.Load<object>("images\\bullet");
            this.ScreenManager.Game.Content.Load<object>("images\\smallPoint");
            this.ScreenManager.Game.Content.Load<object>("images\\CorridorOfOaks-smaller");
            this.ScreenManager.Game.Content.Load<object>("images\\CorridorOfOaks-smaller-treeinfront");
            this.ScreenManager.Game.Content.Load<object>("images\\coa-smaller-treeinfront-top");
            this.ScreenManager.Game.Content.Load<object>("images\\deer\\standing\\Standing0");
            this.ScreenManager.Game.Content.Load<object>("images\\deer\\standing\\Standing1");
            this.ScreenManager.Game.Content.Load<object>("images\\deer\\standing\\Standing2");
            this.ScreenManager.Game.Content.Load<object>("images\\deer\\standing\\Standing3");
            this.ScreenManager.Game.Content.Load<object>("images\\deer\\standing\\Standing4");
            this.ScreenManager.Game.Content.Load<object>("images\\deer\\standing\\Standing5");
            this.ScreenManager.Game.Content.Load<object>("images\\deer\\standing\\Standing6");
            this.ScreenManager.Game.Content.Load<object>("images\\deer\\standing\\Standing7");
            this.ScreenManager.Game.Content.Load<object>("images\\deer\\standing\\Standing8");
            this.ScreenManager.Game.Content.Load<object>("images\\deer\\standing\\Standing9");
            this.ScreenManager.Game.Content.Load<object>("images\\deer\\standing\\Standing10");
            this.ScreenManager.Game.Content.Load<object>("images\\deer\\standing\\Standing11");
            this.ScreenManager.Game.Content.Load<object>("images\\deer\\standing\\Standing12");
            this.ScreenManager.Game.Content.Load<object>("images\\deer\\standing\\Standing13");
            this.ScreenManager.Game.Content.Load<object>("images\\deer\\standing\\Standing14");
            this.ScreenManager.Game.Content.Load<object>("images\\deer\\standing\\Standing15");
            this.ScreenManager.Game.Content.Load<object>("images\\deer\\standing\\Standing16");
            this.ScreenManager.Game.Content.Load<object>("images\\deer\\standing\\Standing17");
            this.ScreenManager.Game.Content.Load<object>("images\\deer\\standing\\Standing18");
            this.ScreenManager.Game.Content.Load<object>("images\\deer\\standing\\Standing19");
            this.ScreenManager.Game.Content.Load<object>("images\\deer\\standing\\Standing20");
            this.ScreenManager.Game.Content.Load<object>("images\\deer\\standing\\Standing21");
            this.ScreenManager.Game.Content.Load<object>("images\\deer\\standing\\Standing22");
            this.ScreenManager.Game.Content.Load<object>("images\\deer\\standing\\Standing23");
            this.ScreenManager.Game.Content.Load<object>("images\\deer\\standing\\Standing24");
            this.ScreenManager.Game.Content.Load<object>("images\\deer\\standing\\Standing25");
            this.ScreenManager.Game.Content.Load<object>("images\\deer\\standing\\Standing26");
            this.ScreenManager.Game.Content.Load<object>("images\\deer\\standing\\Standing27");
            this.ScreenManager.Game.Content.Load<object>("images\\deer\\standing\\Standing28");
            this.ScreenManager.Game.Content.Load<object>("images\\deer\\standing\\Standing29");
            this.ScreenManager.Game.Content.Load<object>("images\\deer\\standing\\Standing30");
            this.ScreenManager.Game.Content.Load<object>("images\\deer\\standing\\Standing31");
            this.ScreenManager.Game.Content.Load<object>("images\\deer\\standing\\Standing32");
            this.ScreenManager.Game.Content.Load<object>("images\\deer\\standing\\Standing33");
            this.ScreenManager.Game.Content.Load<object>("images\\deer\\standing\\Standing34");
            this.ScreenManager.Game.Content.Load<object>("images\\deer\\standing\\Standing35");
            this.ScreenManager.Game.Content.Load<object>("images\\deer\\standing\\Standing36");
            this.ScreenManager.Game.Content.Load<object>("images\\deer\\standing\\Standing37");
            this.ScreenManager.Game.Content.Load<object>("images\\deer\\standing\\Standing38");
            this.ScreenManager.Game.Content.Load<object>("images\\deer\\standing\\Standing39");
            this.ScreenManager.Game.Content.Load<object>("images\\deer\\standing\\Standing40");
            this.ScreenManager.Game.Content.Load<object>("images\\deer\\standing\\Standing41");
            this.ScreenManager.Game.Content.Load<object>("images\\deer\\standing\\Standing42");
            this.ScreenManager.Game.Content.Load<object>("images\\deer\\standing\\Standing43");
            this.ScreenManager.Game.Content.Load<object>("images\\deer\\standing\\Standing44");
            this.ScreenManager.Game.Content.Load<object>("images\\deer\\standing\\Standing45");
            this.ScreenManager.Game.Content.Load<object>("images\\deer\\standing\\Standing46");
            this.ScreenManager.Game.Content.Load<object>("images\\deer\\standing\\Standing47");
            this.ScreenManager.Game.Content.Load<object>("images\\deer\\standing\\Standing48");
            this.ScreenManager.Game.Content.Load<object>("images\\deer\\walking\\Walk0");
            this.ScreenManager.Game.Content.Load<object>("images\\deer\\walking\\Walk1");
            this.ScreenManager.Game.Content.Load<object>("images\\deer\\walking\\Walk2");
            this.ScreenManager.Game.Content.Load<object>("images\\deer\\walking\\Walk3");
            this.ScreenManager.Game.Content.Load<object>("images\\deer\\walking\\Walk4");
            this.ScreenManager.Game.Content.Load<object>("images\\deer\\walking\\Walk5");
            this.ScreenManager.Game.Content.Load<object>("images\\deer\\walking\\Walk6");
            this.ScreenManager.Game.Content.Load<object>("images\\deer\\walking\\Walk7");
            this.ScreenManager.Game.Content.Load<object>("images\\deer\\walking\\Walk8");
            this.ScreenManager.Game.Content.Load<object>("images\\deer\\walking\\Walk9");
            this.ScreenManager.Game.Content.Load<object>("images\\deer\\walking\\Walk10");
            this.ScreenManager.Game.Content.Load<object>("images\\deer\\walking\\Walk11");
            this.ScreenManager.Game.Content.Load<object>("images\\deer\\walking\\Walk12");
            this.ScreenManager.Game.Content.Load<object>("images\\deer\\walking\\Walk13");
            this.ScreenManager.Game.Content.Load<object>("images\\deer\\walking\\Walk14");
            this.ScreenManager.Game.Content.Load<object>("images\\deer\\walking\\Walk15");
            this.ScreenManager.Game.Content.Load<object>("images\\deer\\walking\\Walk16");
            this.ScreenManager.Game.Content.Load<object>("images\\deer\\walking\\Walk17");
            this.ScreenManager.Game.Content.Load<object>("images\\deer\\walking\\Walk18");
            this.ScreenManager.Game.Content.Load<object>("images\\deer\\walking\\Walk19");
            this.ScreenManager.Game.Content.Load<object>("images\\deer\\walking\\Walk20");
            this.ScreenManager.Game.Content.Load<object>("images\\deer\\walking\\Walk21");
            this.ScreenManager.Game.Content.Load<object>("images\\deer\\walking\\Walk22");
            this.ScreenManager.Game.Content.Load<object>("images\\deer\\walking\\Walk23");
            this.ScreenManager.Game.Content.Load<object>("images\\deer\\walking\\Walk24");
            this.ScreenManager.Game.Content.Load<object>("images\\deer\\walking\\Walk25");
            this.ScreenManager.Game.Content.Load<object>("images\\deer\\walking\\Walk26");
            this.ScreenManager.Game.Content.Load<object>("images\\deer\\walking\\Walk27");
            this.ScreenManager.Game.Content.Load<object>("images\\deer\\walking\\Walk28");
            this.ScreenManager.Game.Content.Load<object>("images\\deer\\walking\\Walk29");
            this.ScreenManager.Game.Content.Load<object>("images\\deer\\walking\\Walk30");
            this.ScreenManager.Game.Content.Load<object>("images\\deer\\walking\\Walk31");
            this.ScreenManager.Game.Content.Load<object>("images\\deer\\walking\\Walk32");
            this.ScreenManager.Game.Content.Load<object>("images\\deer\\walking\\Walk33");
            this.ScreenManager.Game.Content.Load<object>("images\\deer\\walking\\Walk34");
            this.ScreenManager.Game.Content.Load<object>("images\\deer\\walking\\Walk35");
            this.ScreenManager.Game.Content.Load<object>("images\\deer\\walking\\Walk36");
            this.ScreenManager.Game.Content.Load<object>("images\\deer\\walking\\Walk37");
            this.ScreenManager.Game.Content.Load<object>("images\\deer\\walking\\Walk38");
            this.ScreenManager.Game.Content.Load<object>("images\\deer\\walking\\Walk39");
            this.ScreenManager.Game.Content.Load<object>("images\\deer\\running\\Running0");
            this.ScreenManager.Game.Content.Load<object>("images\\deer\\running\\Running1");
            this.ScreenManager.Game.Content.Load<object>("images\\deer\\running\\Running2");
            this.ScreenManager.Game.Content.Load<object>("images\\deer\\running\\Running3");
            this.ScreenManager.Game.Content.Load<object>("images\\deer\\running\\Running4");
            this.ScreenManager.Game.Content.Load<object>("images\\deer\\running\\Running5");
            this.ScreenManager.Game.Content.Load<object>("images\\deer\\running\\Running6");
            this.ScreenManager.Game.Content.Load<object>("images\\deer\\running\\Running7");
            this.ScreenManager.Game.Content.Load<object>("images\\deer\\running\\Running8");
            this.ScreenManager.Game.Content.Load<object>("images\\deer\\running\\Running9");
            this.ScreenManager.Game.Content.Load<object>("images\\deer\\running\\Running10");
            this.ScreenManager.Game.Content.Load<object>("images\\deer\\running\\Running11");
            this.ScreenManager.Game.Content.Load<object>("images\\deer\\running\\Running12");
            this.ScreenManager.Game.Content.Load<object>("images\\deer\\running\\Running13");
            this.ScreenManager.Game.Content.Load<object>("images\\deer\\running\\Running14");
            this.ScreenManager.Game.Content.Load<object>("images\\deer\\running\\Running15");
            this.ScreenManager.Game.Content.Load<object>("images\\deer\\dead\\Dead0");
            // Level and animation setup run after every asset above is loaded, and still before
            // Update's Join can succeed, so the next screen sees them ready.
            GlobalVariables.SetupLevels();
            AnimationSequences.defineAnimations();
            // Copies the platform's trial state into the global flag; both branches together
            // amount to a direct assignment.
            if (Guide.IsTrialMode == true)
            {
                GlobalVariables.IsTrial = true;
            }
            else
            {
                GlobalVariables.IsTrial = false;
            }
        }
        public override void LoadContent()
        {
            if (backgroundThread == null)
            {
                backgroundThread = new Thread(new ThreadStart(BackgroundLoadContent));
                backgroundThread.Start();
            }
            base.LoadContent();
        }
        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            if (backgroundThread != null)
            {
                // Join(10) blocks the game thread for at most 10 ms per update and returns true
                // once the worker has ended. Only then is the screen replaced. ResetElapsedTime
                // stops the game loop from trying to catch up on the time spent loading.
                if (backgroundThread.Join(10))
                {
                    backgroundThread = null;
                    this.ExitScreen();
                    GlobalVariables.loading = false;
                    this.ScreenManager.AddScreen(new PressStartScreen());
                    this.ScreenManager.Game.ResetElapsedTime();
                }
            }
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);
        }
    }
    /// <summary>
    /// Game entry class: configures a fullscreen landscape back buffer, registers the gamer
    /// services and screen manager components, and handles the Start-button pause toggle before the
    /// components update.
    /// </summary>
    public class GameHunting : Microsoft.Xna.Framework.Game
    {
        GraphicsDeviceManager graphics;

        ScreenManager screenManager;

        GamerServicesComponent gsc;

        bool backDown = false;

        /// <summary>
        /// Latch that is set when Start toggles the pause. Holding Start across many frames flips
        /// the pause only once until the button is released.
        /// </summary>
        bool startDown = false;
        public GameHunting()
        {
            this.graphics = new GraphicsDeviceManager(this);
            this.graphics.IsFullScreen = true;
            this.gsc = new GamerServicesComponent(this);
            this.Components.Add(gsc);
            // Back buffer size comes from GlobalVariables.vScreenDimensions, truncated to whole
            // pixels.
            this.graphics.PreferredBackBufferWidth = (int)GlobalVariables.vScreenDimensions.X;
            this.graphics.PreferredBackBufferHeight = (int)GlobalVariables.vScreenDimensions.Y;
            this.graphics.SupportedOrientations = DisplayOrientation.LandscapeLeft;
            this.Content.RootDirectory = "Content";
            // One frame every 1/30 second. With XNA's default fixed time step, Update runs 30
            // times per second, which the per-update step sizes elsewhere in this file rely on.
            base.TargetElapsedTime = TimeSpan.FromSeconds(1.0 / 30);
            this.screenManager = new ScreenManager(this);
            this.Components.Add(this.screenManager);
            // BackgroundCamo is added before LoadingScreen, so both are present from the first
            // frame.
            this.screenManager.AddScreen(new BackgroundCamo());
            this.screenManager.AddScreen(new LoadingScreen());
        }
        protected override void Initialize()
        {
            base.Initialize();
        }
        protected override void LoadContent()
        {
        }
        protected override void UnloadContent()
        {
        }
        protected override void Update(GameTime gameTime)
        {
            GamePadState state = GamePad.GetState(GlobalVariables.GamePadPlayerIndex);
            GamePadButtons buttons = state.Buttons;


            // Pause toggles only on the first frame Start is seen pressed while the latch is
            // clear. Example: Start held for 5 frames flips IsPaused once, not five times.
            if (buttons.Start == ButtonState.Pressed && startDown == false)
            {
                startDown = true;
                if (GlobalVariables.IsPaused == false)
                {
                    GlobalVariables.IsPaused = true;
                }
                else
                {
                    GlobalVariables.IsPaused = false;
                }
            }
            // Reads the pad state again instead of reusing buttons. A release clears the latch so
            // the next press toggles again.
            if (GamePad.GetState(GlobalVariables.GamePadPlayerIndex).Buttons.Start == ButtonState.Released)
            {
                startDown = false;
            }
            // Components, including the screen manager, update inside base.Update after the pause
            // flag has changed, so screens see the new pause state in the same frame.
            base.Update(gameTime);
        }
        protected override void Draw(GameTime gameTime)
        {
            base.Draw(gameTime);
        }
    }
    /// <summary>
    /// Scrolls the credits text upward and returns to the main menu on a tap, the Back button or a
    /// fresh A press.
    /// </summary>
    class CreditsScreen : GameScreen
    {
        string sCredits;

        //test, need to Vector2 to adjust move the scrolling up the screen
        Vector2 creditsLocation = new Vector2(20f, 240f);

        SpriteFont creditFont;

        /// <summary>
        /// False until the first gesture has been read and ignored; only gestures after that one
        /// can trigger a return to the menu.
        /// </summary>
        bool once;

        /// <summary>
        /// Starts true, so A must be seen released at least once before pressing it leaves the
        /// screen. An A still held from the previous screen therefore does not exit right away.
        /// </summary>
        bool aDown = true;
        public CreditsScreen()
        {
            // Sets the gesture filter on the global TouchPanel, so it stays in effect for later
            // screens unless they change it.
            TouchPanel.EnabledGestures = GestureType.Tap;
        }
        public override void LoadContent()
        {
            // The credits text is read once, on load; changes to the file after this are not
            // picked up.
            sCredits = LoadFromFile();
            creditFont = this.ScreenManager.Game.Content.Load<SpriteFont>("fonts\\creditfont");
            base.LoadContent();
        }

        /// <summary>
        /// Returns the inner XML of the first "credit" element in Text/credits.xml. Markup and
        /// entities inside it come back as raw text, not decoded.
        /// </summary>
        public string LoadFromFile()
        {
            string output;
            // Any exception while opening or reading the file, such as a missing file or malformed
            // XML, makes the credits an empty string instead of failing the screen load.
            try
            {
                using (XmlReader xmlReader = XmlReader.Create("Text/credits.xml"))
                {
                    xmlReader.MoveToContent();
                    xmlReader.ReadToFollowing("credit");
                    output = xmlReader.ReadInnerXml();
                }
            }
            catch (Exception)
            {
                output = "";
            }
            return output;
        }
        
        public override void UnloadContent()
        {
            base.UnloadContent();
        }
        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            // Drains every queued gesture each update. A tap returns at once, which skips the
            // gamepad checks, the scroll step and base.Update for this frame.
            while(TouchPanel.IsGestureAvailable)
            {
                GestureSample gs = TouchPanel.ReadGesture();
                if(once)
                {

                    switch(gs.GestureType)
                    {
                        case GestureType.Tap:
                            MainMenu();
                            return;
                    }
                }
                else
                {
                    once = true;
                }
            }
            GamePadState state = GamePad.GetState(GlobalVariables.GamePadPlayerIndex);
            GamePadButtons buttons = state.Buttons;

            // Back leaves on any frame it is pressed, with no release latch, unlike A.
            if(buttons.Back == ButtonState.Pressed)
            {
                MainMenu();
                return;
            }
            // No return follows this call, so the rest of Update still runs on the frame A
            // triggers the menu.
            if(buttons.A == ButtonState.Pressed && aDown == false)
            {
                MainMenu();
            }

            // Pad state is read again instead of reusing buttons. A release arms the A check for
            // the next press.
            if(GamePad.GetState(GlobalVariables.GamePadPlayerIndex).Buttons.A == ButtonState.Released)
            {
                aDown = false;
            }

            // At 0.5 pixels per update from Y = 240, the top of the text reaches Y = 0 after 480
            // updates, about 16 seconds at 30 updates per second. Nothing stops the scroll, so the
            // text keeps moving off the top.
            creditsLocation.Y -= .5f;
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);
        }
        /// <summary>
        /// Adds the menu before removing this screen, so the screen manager always holds a screen
        /// during the switch.
        /// </summary>
        private void MainMenu()
        {
            ScreenManager.AddScreen(new MainMenuScreen());
            ScreenManager.RemoveScreen(this);
        }
        public override void Draw(GameTime gameTime)
        {
            // Uses the screen manager's shared SpriteBatch with its own Begin/End pair; the text
            // is drawn white, unscaled and unrotated from its top-left corner.
            SpriteBatch spriteBatch = this.ScreenManager.SpriteBatch;
            spriteBatch.Begin();
            spriteBatch.DrawString(creditFont, sCredits, creditsLocation, Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0f);
            spriteBatch.End();
        }
    }
    /// <summary>
    /// Keeps ten sound slots and plays them in turn, one slot per gunshot.
    /// </summary>
    class AudioEffectManager
    {
        /// <summary>
        /// Index of the next slot to play. PlayGunShot keeps it in the range 0 to 9 between calls.
        /// </summary>
        int lastEffectPlayed;

        AudioEffect[] effectsCollection = new AudioEffect[10];
        /// <summary>
        /// Creates one AudioEffect per slot so LoadContent can fill each slot's sound.
        /// </summary>
        public AudioEffectManager()
        {
            for (int i = 0; i < effectsCollection.Length; i++)
            {
                effectsCollection[i] = new AudioEffect();
            }
        }
        /// <summary>
        /// Must run before PlayGunShot so each slot holds a sound. Every slot loads the same asset
        /// name, and the ContentManager returns its cached instance for a repeated name, so all ten
        /// slots refer to one SoundEffect.
        /// </summary>
        public void LoadContent(Game game)
        {
            for (int i = 0; i < this.effectsCollection.Length; i++)
            {
                this.effectsCollection[i].sound = game.Content.Load<SoundEffect>("sounds\\m1");
            }
        }
        public void PlayGunShot()
        {
            // The post-increment plays the current slot and then advances. Example: with the index
            // at 9, slot 9 plays, the index becomes 10, and the check below wraps it to 0.
            this.effectsCollection[this.lastEffectPlayed++].sound.Play();
            if(lastEffectPlayed >= this.effectsCollection.Length)
            {
                this.lastEffectPlayed = 0;
            }
        }
    }
}
