// Stand-in for the Xbox 360 storage device (XNA's Microsoft.Xna.Framework.Storage). A container is
// a real folder under one root: NEXTWAR_STORAGE when set, else NextWar under the user's local
// application data folder.
using System;
using System.IO;

namespace Microsoft.Xna.Framework.Storage
{
    public class StorageDevice
    {
        public static string Root
        {
            get
            {
                return Environment.GetEnvironmentVariable("NEXTWAR_STORAGE")
                    ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "NextWar");
            }
        }

        public StorageContainer OpenContainer(string titleName)
        {
            return new StorageContainer(Directory.CreateDirectory(Path.Combine(Root, titleName)).FullName);
        }
    }

    public class StorageContainer : IDisposable
    {
        public string Path { get; private set; }

        public bool IsDisposed { get; private set; }

        public StorageContainer(string path)
        {
            this.Path = path;
        }

        public void Dispose()
        {
            IsDisposed = true;
        }
    }
}
