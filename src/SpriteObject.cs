/*
 * Holds an active flag and an alpha level that each Update lowers by alphaChangeRate, stopping at
 * zero.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;


namespace Avatar_Gold_Grab_Christmas
{
    class SpriteObject
    {
         public float alphaLevel = 0;
         public static float alphaChangeRate = 0.02f;
         public bool active;

         public void Update()
        {
            alphaLevel = MathHelper.Max(0, alphaLevel - alphaChangeRate);
        }
    }
}
