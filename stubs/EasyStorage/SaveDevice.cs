// Replacement for the EasyStorage library's save devices: save files live on disk under
// <local application data>/EasyStorage/<container>/<file name>.
using System;
using System.IO;
using Microsoft.Xna.Framework;

namespace EasyStorage
{
    /// <summary>
    /// Reads from or writes to an open save file.
    /// </summary>
    public delegate void FileAction(Stream stream);

    /// <summary>
    /// A place save files are kept.
    /// </summary>
    public interface IAsyncSaveDevice
    {
        bool FileExists(string containerName, string fileName);

        void Load(string containerName, string fileName, FileAction loadAction);

        void Save(string containerName, string fileName, FileAction saveAction);
    }

    /// <summary>
    /// Save files kept as real files: each container is a folder under the root.
    /// </summary>
    public abstract class SaveDevice : GameComponent, IAsyncSaveDevice
    {
        protected SaveDevice()
            : base(null)
        {
        }

        public bool FileExists(string containerName, string fileName)
        {
            return File.Exists(GetPath(containerName, fileName));
        }

        /// <summary>
        /// Opens the file for reading and hands the stream to the action.
        /// </summary>
        public void Load(string containerName, string fileName, FileAction loadAction)
        {
            using (FileStream stream = File.OpenRead(GetPath(containerName, fileName)))
            {
                loadAction(stream);
            }
        }

        /// <summary>
        /// Creates (or empties) the file and hands a write stream to the action.
        /// </summary>
        public void Save(string containerName, string fileName, FileAction saveAction)
        {
            string path = GetPath(containerName, fileName);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            using (FileStream stream = File.Create(path))
            {
                saveAction(stream);
            }
        }

        // The root is looked up each time, so a change of data folder takes effect at once.
        // DoNotVerify: without it a data folder that doesn't exist yet comes back as "".
        static string GetPath(string containerName, string fileName)
        {
            string dataFolder = Environment.GetFolderPath(
                Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.DoNotVerify);
            string root = Path.Combine(dataFolder, "EasyStorage");
            return Path.Combine(root, containerName, fileName);
        }
    }
}
