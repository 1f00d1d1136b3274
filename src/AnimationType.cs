/*
 * Names the animation kinds a character can play: four idle, four ready and four player-idle
 * variants, then grab, win, trolled, lost and no-grab.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Avatar_Gold_Grab_Christmas
{
    public enum AnimationType
    {
        Idle1,
        Idle2,
        Idle3,
        Idle4,

        Ready1, 
        Ready2, 
        Ready3, 
        Ready4, 

        idlePlayer1, 
        idlePlayer2, 
        idlePlayer3, 
        idlePlayer4,

        Grab, 
        Win, 
        Trolled, 
        Lost, 
        
        NoGrab
    }
}
