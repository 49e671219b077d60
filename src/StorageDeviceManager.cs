using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Storage;

namespace NextWar
{
    /// <summary>
    /// Holds the storage device chosen for the active player. A device that is lost or a
    /// selector that is cancelled is reported through the events; a handler's Force response
    /// selects a device again.
    /// </summary>
    public class StorageDeviceManager
    {
        public event EventHandler<StorageDeviceEventArgs> DeviceDisconnected;
        public event EventHandler<StorageDeviceEventArgs> DeviceSelectorCanceled;

        public PlayerIndex Player { get; private set; }

        public StorageDevice Device { get; private set; }

        public StorageDeviceManager(PlayerIndex player)
        {
            this.Player = player;
            this.Device = new StorageDevice();
        }
    }
}
