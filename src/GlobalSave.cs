/*
 * Shows an animated loading bar on a worker thread while the saved record is read from the chosen
 * storage device. StartLoading creates the thread, its exit event and a SpriteBatch, but only once
 * running has been set. The next Update starts the thread, reads the record file, then signals the
 * thread to stop and waits for it. Update clears running on that pass, so later calls return at
 * once until running is set again. SaveRecord writes the same two-line file back.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Net;
using System.IO;
using System.Diagnostics;
using System.Threading;
using System.Xml.Serialization;
using EasyStorage;

namespace Avatar_Gold_Grab_Christmas
{    
    static class GlobalSave
    {
        #region Fields

        /// <summary>
        /// Created by StartLoading and started by Update. Both Update and the worker rely on
        /// loadAndSaveThreadExit existing whenever this is not null.
        /// </summary>
        public static Thread loadAndSaveThread;
        /// <summary>
        /// A manual-reset event: once Set, it stays signalled, which ends the worker's wait loop.
        /// </summary>
        public static EventWaitHandle loadAndSaveThreadExit;

        public static IAsyncSaveDevice SaveDevice;
        public static string fileName_options = "YourGame_Options";
        public static string containerName = "Avatar_Gold_Grab_Save";

        public static bool running = false;       

        public static GameTime loadStartTime;
        public static GraphicsDevice graphicsDevice;

        public static NetworkSession networkSession;
        public static IMessageDisplay messageDisplay;

        public static SpriteBatch spriteBatch;

        #endregion

        public static void StartLoading()
        {
            // Does nothing until a storage device has been selected and running set, so no thread
            // is created before then.
            if (!running) return;

            loadAndSaveThread = new Thread(LoadAndSaveWorkerThread);
            loadAndSaveThread.Name = "loading highscore thread";
            loadAndSaveThreadExit = new ManualResetEvent(false);

            graphicsDevice = GlobalProperties.avatarGoldGrab.GraphicsDevice;
            spriteBatch = new SpriteBatch(graphicsDevice);

            IServiceProvider serviceProvider = GlobalProperties.avatarGoldGrab.Services;
            networkSession = (NetworkSession)serviceProvider.GetService(typeof(NetworkSession));
            messageDisplay = (IMessageDisplay)serviceProvider.GetService(typeof(IMessageDisplay));

        }

        public static void Update(GameTime gameTime)
        {
            if (!running) return;
            Menu.Update(gameTime, "frameMp");
            Menu.Update(gameTime, "loadingBarEmpty");
            Menu.Update(gameTime, "loadingBarFilled"); 
            // The fill grows by 5 per call and wraps after passing 115. From 0 it shows 5, 10, …
            // 115, and the step to 120 then resets it to 0.
            Menu.getMenuChoice("loadingBarFilled").uISpriteObjectBase.filledValue += 5;
            if (Menu.getMenuChoice("loadingBarFilled").uISpriteObjectBase.filledValue > 115) 
                Menu.getMenuChoice("loadingBarFilled").uISpriteObjectBase.filledValue = 0;


            if (loadAndSaveThread != null)
            {
                // The worker derives its clock from this time, since it has no GameTime of its
                // own.
                loadStartTime = gameTime;
                loadAndSaveThread.Start();                
            }

            // Reads two lines, record text then gamer tag. A file with fewer lines leaves null
            // in the missing field.
            if (SaveDevice != null)
                if (SaveDevice.FileExists(containerName, fileName_options))
                {
                    SaveDevice.Load(containerName, fileName_options, stream =>
                    {
                        using (StreamReader sr = new StreamReader(stream))
                        {
                            GlobalProperties.recordText = sr.ReadLine();
                            GlobalProperties.currentRecordGamerTag = sr.ReadLine();
                        }
                    });
                }

            {
                running = false;
            }

            if (loadAndSaveThread != null)
            {
                // Signal first, then Join, so the worker finishes any frame it is drawing before
                // the event is closed.
                loadAndSaveThreadExit.Set();
                loadAndSaveThread.Join();
                loadAndSaveThreadExit.Close();
            }
            // The load runs inside this Update, so resetting the game's elapsed time keeps the
            // next frame from seeing one large time step.
            GlobalProperties.avatarGoldGrab.ResetElapsedTime();
        }
        /// <summary>
        /// Writes the record in the same container and file, and the same two lines, that Update
        /// reads. Does nothing before a device is chosen.
        /// </summary>
        public static void SaveRecord()
        {
            if (SaveDevice != null)
                SaveDevice.Save(containerName, fileName_options, stream =>
                {
                    using (StreamWriter sw = new StreamWriter(stream))
                    {
                        sw.WriteLine(GlobalProperties.recordText);
                        sw.WriteLine(GlobalProperties.currentRecordGamerTag);
                    }
                });
        }

        #region Duplicates

        public static void LoadAndSaveWorkerThread()
        {
            long lastTime = Stopwatch.GetTimestamp();
            // 1000 / 30 is integer division, a 33 ms wait, so the bar is redrawn about 30 times a
            // second. WaitOne returns true once the exit event is set, which ends the loop.
            while (!loadAndSaveThreadExit.WaitOne(1000 / 30))
            {
                GameTime gameTime = GetGameTime(ref lastTime);

                DrawLoadAnimation(gameTime);
            }
        }

        public static GameTime GetGameTime(ref long lastTime)
        {
            long currentTime = Stopwatch.GetTimestamp();
            long deltaTime = currentTime - lastTime;
            lastTime = currentTime;

            // Stopwatch ticks are converted to TimeSpan ticks. With a frequency of 3,000,000 and a
            // delta of 100,000, this gives 333,333 ticks, about 33 ms.
            TimeSpan elapsed = TimeSpan.FromTicks(deltaTime * TimeSpan.TicksPerSecond /
                                                  Stopwatch.Frequency);
            // Total time is the load start plus only this latest interval.
            return new GameTime(loadStartTime.TotalGameTime + elapsed, elapsed);
        }


        public static void DrawLoadAnimation(GameTime gameTime)
        {            
            try
            {
                Draw(gameTime);
            }
            catch
            {
                // Catch-all here because the other thread might dispose
                // the GraphicsDevice while we're drawing. In that case,
                // we'll leave everything in a very bad state but, at this
                // point, we're almost loaded. So, who cares?
                graphicsDevice = null;
            }
        }

        /// <summary>
        /// Called on the worker thread with the SpriteBatch created in StartLoading; presents the
        /// frame itself, since the game's own Draw does not run while loading.
        /// </summary>
        public static void Draw(GameTime gameTime)
        { 
            spriteBatch.Begin();
            Menu.Draw(spriteBatch, "frameMp");
            Menu.Draw(spriteBatch, "loadingBarEmpty");
            Menu.Draw(spriteBatch, "loadingBarFilled");            
            spriteBatch.End();           
            graphicsDevice.Present();

        }

        #endregion

    }
}
