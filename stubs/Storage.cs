// Stands in for XNA's Microsoft.Xna.Framework.Storage (the Xbox 360/Windows save storage), which MonoGame
// does not have: the storage device is a folder of this machine, the user's data folder
// (LocalApplicationData), or the folder the environment variable WELSALOR_SAVE_DIR names.
using System;
using System.IO;

namespace Microsoft.Xna.Framework.Storage
{
    public class StorageDevice
    {
        private string folder = Environment.GetEnvironmentVariable("WELSALOR_SAVE_DIR")
            ?? Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);

        /// <summary>
        /// True when the folder exists or can be made.
        /// </summary>
        public bool IsConnected
        {
            get
            {
                try
                {
                    Directory.CreateDirectory(folder);
                    return true;
                }
                catch (Exception)
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// The game's container: a folder of that name in the device's folder.
        /// </summary>
        public StorageContainer OpenContainer(string titleName)
        {
            return new StorageContainer { Path = Directory.CreateDirectory(System.IO.Path.Combine(folder, titleName)).FullName };
        }
    }

    public class StorageContainer
    {
        public string Path { get; set; }
    }
}
