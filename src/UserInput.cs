using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace Avatar_Gold_Grab_Christmas
{
    /// <summary>
    /// The pads and the keyboard as they are held this frame, read by PlayerObject for a grab.
    /// The keyboard counts as pad one.
    /// </summary>
    public static class UserInput
    {
        public static KeyboardState keyboardState;
        public static GamePadState[] gamePadStates = new GamePadState[4];

        static readonly Buttons[] grabButtons = new Buttons[] { Buttons.A, Buttons.B, Buttons.X, Buttons.Y,
            Buttons.LeftShoulder, Buttons.RightShoulder, Buttons.LeftTrigger, Buttons.RightTrigger,
            Buttons.DPadUp, Buttons.DPadDown, Buttons.DPadLeft, Buttons.DPadRight, Buttons.Start, Buttons.Back };

        public static void Initialize()
        {
            keyboardState = new KeyboardState();
            gamePadStates = new GamePadState[4];
        }

        public static void Update(GameTime gameTime)
        {
            keyboardState = Keyboard.GetState();
            for (int i = 0; i < gamePadStates.Length; i++)
                gamePadStates[i] = GamePad.GetState((PlayerIndex)i);
        }

        /// <summary>
        /// True while any button of that pad is down or, for pad one, any key.
        /// </summary>
        public static bool isAnyButtonDown(PlayerIndex playerIndex)
        {
            if (playerIndex == PlayerIndex.One && keyboardState.GetPressedKeys().Length > 0)
                return true;

            foreach (Buttons button in grabButtons)
            {
                if (gamePadStates[(int)playerIndex].IsButtonDown(button))
                    return true;
            }
            return false;
        }
    }
}
