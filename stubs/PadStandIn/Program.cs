// Stand-in for a game pad and a touch screen, for a machine that has neither: starts the real
// game with a virtual SDL game controller that the keyboard drives, and with mouse clicks as
// touches and taps.
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input.Touch;

namespace LandaNor
{
    static class PadStandInProgram
    {
        static void Main()
        {
            using (GameHunting game = new GameHunting())
            {
                game.Components.Add(new VirtualPad(game) { FollowKeyboard = true });
                // Xvfb has no window manager to make a window full screen: a window of the
                // screen's own size (400x240) fills it instead.
                ((GraphicsDeviceManager)game.Services.GetService(typeof(IGraphicsDeviceManager))).IsFullScreen = false;
                TouchPanel.EnableMouseTouchPoint = true;
                TouchPanel.EnableMouseGestures = true;
                game.Run();
            }
        }
    }
}
