// Stand-in for a game pad and a touch screen, for a machine that has neither: starts the real
// game with a virtual SDL game controller that the keyboard drives, and with mouse clicks as
// touches and taps.
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input.Touch;

namespace LandaNor
{
    public static class PadStandInProgram
    {
        static void Main()
        {
            using (GameHunting game = new GameHunting())
            {
                Attach(game).FollowKeyboard = true;
                game.Run();
            }
        }

        /// <summary>Adds the virtual pad and turns on mouse-as-touch, before the game runs.</summary>
        public static VirtualPad Attach(GameHunting game)
        {
            var pad = new VirtualPad(game);
            game.Components.Add(pad);
            TouchPanel.EnableMouseTouchPoint = true;
            TouchPanel.EnableMouseGestures = true;
            // Xvfb has no window manager to make a window full screen: a window of the
            // screen's own size (400x240) fills it instead.
            ((GraphicsDeviceManager)game.Services.GetService(typeof(IGraphicsDeviceManager))).IsFullScreen = false;
            return pad;
        }
    }
}
