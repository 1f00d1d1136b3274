/*
 * A single-entry start screen. Pressing the entry opens the storage device selector. Choosing a
 * device hands it to GlobalSave, sets running so the record can be loaded, and moves to the main
 * menu.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using EasyStorage;

namespace Avatar_Gold_Grab_Christmas
{
    class PressStartScreen : MenuScreen
    {
        #region Fields

        MenuEntry startMenuEntry = new MenuEntry("Press A to Start", true);
        IAsyncSaveDevice saveDevice;

        #endregion

        #region Initialization

        public PressStartScreen(string name)
            : base(name)
        {
            this.name = name;
            startMenuEntry.Selected += StartMenuEntrySelected;
            MenuEntries.Add(startMenuEntry);
        }     

        #endregion

        #region Handle Input

        void StartMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            PromptMe();
        }     

        #endregion

        #region Other

        void PromptMe()
        {

            EasyStorageSettings.SetSupportedLanguages(Language.English);
            var saveDevice = new SharedSaveDevice();
            // Added as a game component so the game updates it; it is also kept in this screen's
            // field.
            GlobalProperties.avatarGoldGrab.Components.Add(saveDevice);
            this.saveDevice = saveDevice;

            // A cancelled selector or a disconnected device is answered with Force, so the player
            // is asked for a device again rather than going on without one.
            saveDevice.DeviceSelectorCanceled += (s, e) => e.Response = SaveDeviceEventResponse.Force;
            saveDevice.DeviceDisconnected += (s, e) => e.Response = SaveDeviceEventResponse.Force;
            saveDevice.PromptForDevice();


            // The game moves to the main menu only after a device is chosen. That device becomes
            // the one GlobalSave loads the record from, once.
            saveDevice.DeviceSelected += (s, e) => {
                // The sender is the chosen device; GlobalSave uses it both for loading and for
                // SaveRecord.
                GlobalSave.SaveDevice = (SaveDevice)s;
                GlobalSave.running = true;
                ScreenControl.setActiveDistinct("mainMenuScreen");
                ScreenControl.setInputDistinct("mainMenuScreen");
                 
            };





        }      

        #endregion

        

       

    }
}
