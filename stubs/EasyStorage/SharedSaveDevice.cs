// Replacement for the EasyStorage library's shared save device: there is one disk "device",
// chosen without asking, and it can never be unplugged.
using System;
using Microsoft.Xna.Framework;

namespace EasyStorage
{
    /// <summary>
    /// A save device shared by all players.
    /// </summary>
    public class SharedSaveDevice : SaveDevice
    {
        bool selectionPending;

        public SharedSaveDevice()
        {
        }

        // Never raised: the one device can be neither declined nor unplugged. Kept so the
        // game's handlers still attach.
#pragma warning disable 67
        public event EventHandler<SaveDevicePromptEventArgs> DeviceSelectorCanceled;
        public event EventHandler<SaveDevicePromptEventArgs> DeviceDisconnected;
#pragma warning restore 67

        /// <summary>
        /// Raised on the update after PromptForDevice, once the disk device is chosen.
        /// </summary>
        public event EventHandler DeviceSelected;

        /// <summary>
        /// Chooses the disk device; DeviceSelected follows on the next Update.
        /// </summary>
        public void PromptForDevice()
        {
            selectionPending = true;
        }

        public override void Update(GameTime gameTime)
        {
            if (selectionPending)
            {
                selectionPending = false;
                if (DeviceSelected != null)
                    DeviceSelected(this, EventArgs.Empty);
            }
            base.Update(gameTime);
        }
    }

    /// <summary>
    /// Lets a handler say what happens after the selector is cancelled or the device is lost.
    /// </summary>
    public class SaveDevicePromptEventArgs : EventArgs
    {
        public SaveDeviceEventResponse Response { get; set; }
    }

    public enum SaveDeviceEventResponse
    {
        Prompt,
        Force,
        Nothing,
    }
}
