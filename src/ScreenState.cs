using System;

namespace Avatar_Gold_Grab_Christmas
{
    /// <summary>
    /// Enum describes the screen transition state.
    /// </summary>
    public enum ScreenState {TransitionOn, TransitionOff, Hidden};
}
