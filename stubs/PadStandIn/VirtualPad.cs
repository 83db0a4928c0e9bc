// Stand-in for a game pad and a touch screen: an SDL virtual game controller inside the game's
// own process, which MonoGame reports as a connected pad, and touches handed to MonoGame's touch
// panel, which DesktopGL never feeds itself. With FollowKeyboard it copies keys onto the pad and
// the left mouse button onto the touch panel each frame.
using System;
using System.Reflection;
using System.Runtime.InteropServices;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;

namespace LandaNor
{
    public class VirtualPad : GameComponent
    {
        public const int A = 0, Back = 4, Start = 6;
        public const int DPadUp = 11, DPadDown = 12, DPadLeft = 13, DPadRight = 14;
        public const int LeftX = 0, LeftY = 1, LeftTrigger = 4, RightTrigger = 5;
        // SDL spreads a trigger's whole axis over 0 to 1: a let-go trigger is the axis's lowest value.
        public const short Released = short.MinValue;

        const string Sdl = "libSDL2-2.0.so.0";

        [StructLayout(LayoutKind.Sequential)]
        struct VirtualJoystickDesc
        {
            public ushort version, type, naxes, nbuttons, nhats, vendor_id, product_id, padding;
            public uint button_mask, axis_mask;
            public IntPtr name, userdata, Update, SetPlayerIndex, Rumble, RumbleTriggers, SetLED, SendEffect;
        }

        [DllImport(Sdl)] static extern int SDL_JoystickAttachVirtualEx(ref VirtualJoystickDesc desc);
        [DllImport(Sdl)] static extern IntPtr SDL_JoystickOpen(int deviceIndex);
        [DllImport(Sdl)] static extern int SDL_JoystickSetVirtualButton(IntPtr joystick, int button, byte value);
        [DllImport(Sdl)] static extern int SDL_JoystickSetVirtualAxis(IntPtr joystick, int axis, short value);
        [DllImport(Sdl)] static extern IntPtr SDL_GetError();

        static readonly MethodInfo addTouchEvent = typeof(TouchPanel).GetMethod("AddEvent",
            BindingFlags.NonPublic | BindingFlags.Static, null,
            new[] { typeof(int), typeof(TouchLocationState), typeof(Vector2), typeof(bool) }, null);

        IntPtr joystick;
        bool mouseDown;

        /// <summary>Copy the keyboard onto the pad in each Update.</summary>
        public bool FollowKeyboard { get; set; }

        public VirtualPad(Game game) : base(game) { }

        /// <summary>Attaches the controller; SDL is running once the Game is constructed.</summary>
        public override void Initialize()
        {
            var desc = new VirtualJoystickDesc { version = 1, type = 1, naxes = 6, nbuttons = 15 };
            int index = SDL_JoystickAttachVirtualEx(ref desc);
            joystick = index < 0 ? IntPtr.Zero : SDL_JoystickOpen(index);
            if (joystick == IntPtr.Zero)
                throw new InvalidOperationException("No virtual pad: " + Marshal.PtrToStringAnsi(SDL_GetError()));
            SetAxis(LeftTrigger, Released);
            SetAxis(RightTrigger, Released);
            base.Initialize();
        }

        public void SetButton(int button, bool down) => SDL_JoystickSetVirtualButton(joystick, button, (byte)(down ? 1 : 0));

        public void SetAxis(int axis, short value) => SDL_JoystickSetVirtualAxis(joystick, axis, value);

        /// <summary>One touch, as a mouse would make it (MonoGame's mouse-as-touch).</summary>
        public void Touch(TouchLocationState state, Vector2 position) =>
            addTouchEvent.Invoke(null, new object[] { 0, state, position, true });

        public override void Update(GameTime gameTime)
        {
            if (!FollowKeyboard)
                return;
            MouseState mouse = Mouse.GetState();
            bool down = mouse.LeftButton == ButtonState.Pressed;
            if (down || mouseDown)
                Touch(!down ? TouchLocationState.Released : mouseDown ? TouchLocationState.Moved : TouchLocationState.Pressed,
                    new Vector2(mouse.X, mouse.Y));
            mouseDown = down;

            KeyboardState keys = Keyboard.GetState();
            SetButton(Start, keys.IsKeyDown(Keys.Enter));
            SetButton(A, keys.IsKeyDown(Keys.Space));
            SetButton(Back, keys.IsKeyDown(Keys.Back));
            SetButton(DPadUp, keys.IsKeyDown(Keys.Up));
            SetButton(DPadDown, keys.IsKeyDown(Keys.Down));
            SetButton(DPadLeft, keys.IsKeyDown(Keys.Left));
            SetButton(DPadRight, keys.IsKeyDown(Keys.Right));
            SetAxis(LeftX, Stick(keys, Keys.A, Keys.D));
            SetAxis(LeftY, Stick(keys, Keys.W, Keys.S));
            SetAxis(LeftTrigger, keys.IsKeyDown(Keys.Z) ? short.MaxValue : Released);
            SetAxis(RightTrigger, keys.IsKeyDown(Keys.X) ? short.MaxValue : Released);
        }

        static short Stick(KeyboardState keys, Keys low, Keys high) =>
            keys.IsKeyDown(low) ? short.MinValue : keys.IsKeyDown(high) ? short.MaxValue : (short)0;
    }
}
