/*
 * Shows a popup with a looping loading bar while it polls an IAsyncResult on each update. Once the
 * operation completes and a handler is subscribed, it raises OperationCompleted, deactivates
 * itself and clears the result. The result must be supplied through setNetworkBusyScreen. If it is
 * never supplied, or nobody subscribes, the screen stays open.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Net;
using Microsoft.Xna.Framework.GamerServices;

namespace Avatar_Gold_Grab_Christmas
{
    /// <summary>
    /// A popup screen with a loading bar, shown while a network
    /// operation is in progress.
    /// </summary>
    class NetworkBusyScreen : GameScreen
    {
        public event EventHandler<OperationCompletedEventArgs> OperationCompleted;

        IAsyncResult asyncResult;

        public void setNetworkBusyScreen(IAsyncResult asyncResult)
        {
            this.asyncResult = asyncResult;
        }

        public NetworkBusyScreen(string name)
        {
            this.name = name;
            this.IsPopup = true;
        }

        public override void LoadContent(Microsoft.Xna.Framework.Content.ContentManager content)
        {

        }

        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);
            Menu.Update(gameTime, "frameMp");
            Menu.Update(gameTime, "loadingBarEmpty");
            Menu.Update(gameTime, "loadingBarFilled");

            
            // The bar grows by 5 on each update and is reset to 0 after passing 115. For example,
            // 115 becomes 120, which is then reset to 0, so one cycle takes 24 updates.
            Menu.getMenuChoice("loadingBarFilled").uISpriteObjectBase.filledValue += 5;
            if (Menu.getMenuChoice("loadingBarFilled").uISpriteObjectBase.filledValue > 115)
                Menu.getMenuChoice("loadingBarFilled").uISpriteObjectBase.filledValue = 0;

            //When someone is listening and the network action is finished, complete the action.
            if (OperationCompleted != null)
            {
                // The null check lets the screen run before a result has been supplied.
                if (asyncResult != null && asyncResult.IsCompleted == true)
                {
                    if (OperationCompleted != null)
                    {
                        OperationCompleted(this, new OperationCompletedEventArgs(asyncResult));
                    }
                    this.DeActivate();
                    // Clearing the result stops the event from being raised again on the next
                    // update.
                    asyncResult = null;
                }
            }
        }

        public override void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            Menu.Draw(spriteBatch, "frameMp");
            Menu.Draw(spriteBatch, "loadingBarEmpty");
            Menu.Draw(spriteBatch, "loadingBarFilled");
        }
    }
}
