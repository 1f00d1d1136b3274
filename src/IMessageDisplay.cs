/*
 * Combines drawable and updateable components with a call that shows a message plus optional
 * arguments.
 */
using Microsoft.Xna.Framework;

namespace Avatar_Gold_Grab_Christmas
{
    interface IMessageDisplay: IDrawable, IUpdateable
    {
        void ShowMessage(string message, params object[] parameters);
    }
}
