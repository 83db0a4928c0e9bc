#region Using Statements
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using LandaNor;
#endregion

namespace StandardFunctions
{
    /// <summary>
    /// Reads the four game pads once per update and tells menu actions from new presses on the
    /// chosen pad.
    /// </summary>
    public class InputState
    {
        public readonly GamePadState[] CurrentGamePadStates = new GamePadState[4];
        public readonly GamePadState[] LastGamePadStates = new GamePadState[4];

        public void Update()
        {
            for (int i = 0; i < 4; i++)
            {
                LastGamePadStates[i] = CurrentGamePadStates[i];
                CurrentGamePadStates[i] = GamePad.GetState((PlayerIndex)i);
            }
        }

        public bool MenuUp
        {
            get { return IsNewButtonPress(Buttons.DPadUp); }
        }

        public bool MenuDown
        {
            get { return IsNewButtonPress(Buttons.DPadDown); }
        }

        public bool MenuSelect
        {
            get { return IsNewButtonPress(Buttons.A); }
        }

        public bool PauseGame
        {
            get { return IsNewButtonPress(Buttons.Start) || IsNewButtonPress(Buttons.Back); }
        }

        /// <summary>
        /// True when the button is down on GlobalVariables.GamePadPlayerIndex now and was up in
        /// the update before.
        /// </summary>
        bool IsNewButtonPress(Buttons button)
        {
            int i = (int)GlobalVariables.GamePadPlayerIndex;
            return CurrentGamePadStates[i].IsButtonDown(button) && LastGamePadStates[i].IsButtonUp(button);
        }
    }
}
