#region Using Statements
using System;
using Microsoft.Xna.Framework;
#endregion

namespace StandardFunctions
{
    /// <summary>
    /// Where a screen is in its life: coming on, fully on, going off, or hidden under others.
    /// </summary>
    public enum ScreenState
    {
        TransitionOn,
        Active,
        TransitionOff,
        Hidden,
    }

    /// <summary>
    /// A layer of the game that the ScreenManager updates, hands input to and draws. Screens
    /// slide on and off over TransitionOnTime and TransitionOffTime.
    /// </summary>
    abstract class GameScreen
    {
        #region Properties

        public TimeSpan TransitionOnTime { get; protected set; } = TimeSpan.Zero;

        public TimeSpan TransitionOffTime { get; protected set; } = TimeSpan.Zero;

        /// <summary>
        /// 0 when the screen is fully on, 1 when it is fully off.
        /// </summary>
        public float TransitionPosition { get; protected set; } = 1;

        /// <summary>
        /// Alpha of the screen on the 0-255 scale: 255 fully on, 0 fully off.
        /// </summary>
        public float TransitionAlpha
        {
            get { return 255 - TransitionPosition * 255; }
        }

        public ScreenState ScreenState { get; protected set; } = ScreenState.TransitionOn;

        /// <summary>
        /// Set by ExitScreen: the screen goes off and then removes itself.
        /// </summary>
        public bool IsExiting { get; protected internal set; }

        /// <summary>
        /// True while the screen is on and no screen above it has the input.
        /// </summary>
        public bool IsActive
        {
            get
            {
                return !otherScreenHasFocus &&
                       (ScreenState == ScreenState.TransitionOn || ScreenState == ScreenState.Active);
            }
        }

        bool otherScreenHasFocus;

        /// <summary>
        /// Set when the screen is added, and kept after it is removed.
        /// </summary>
        public ScreenManager ScreenManager { get; internal set; }

        #endregion

        #region Initialization

        public virtual void LoadContent() { }

        public virtual void UnloadContent() { }

        #endregion

        #region Update and Draw

        /// <summary>
        /// Moves the transition on or off. Unlike HandleInput, this runs whether or not the
        /// screen has the input, and while it is covered.
        /// </summary>
        public virtual void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            this.otherScreenHasFocus = otherScreenHasFocus;

            if (IsExiting)
            {
                ScreenState = ScreenState.TransitionOff;
                if (!UpdateTransition(gameTime, TransitionOffTime, 1))
                    ScreenManager.RemoveScreen(this);
            }
            else if (coveredByOtherScreen)
            {
                ScreenState = UpdateTransition(gameTime, TransitionOffTime, 1) ? ScreenState.TransitionOff : ScreenState.Hidden;
            }
            else
            {
                ScreenState = UpdateTransition(gameTime, TransitionOnTime, -1) ? ScreenState.TransitionOn : ScreenState.Active;
            }
        }

        /// <summary>
        /// Returns false once the transition has reached its end.
        /// </summary>
        bool UpdateTransition(GameTime gameTime, TimeSpan time, int direction)
        {
            float delta = time == TimeSpan.Zero ? 1 :
                (float)(gameTime.ElapsedGameTime.TotalMilliseconds / time.TotalMilliseconds);

            TransitionPosition += delta * direction;

            if ((direction < 0 && TransitionPosition <= 0) || (direction > 0 && TransitionPosition >= 1))
            {
                TransitionPosition = MathHelper.Clamp(TransitionPosition, 0, 1);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Called only on the topmost active screen.
        /// </summary>
        public virtual void HandleInput(InputState input) { }

        public virtual void Draw(GameTime gameTime) { }

        #endregion

        #region Public Methods

        /// <summary>
        /// Removes the screen at once when it has no off transition, else lets it go off first.
        /// </summary>
        public void ExitScreen()
        {
            if (TransitionOffTime == TimeSpan.Zero)
                ScreenManager.RemoveScreen(this);
            else
                IsExiting = true;
        }

        #endregion
    }
}
