/*
 * Event data carrying one StorageDeviceSelectorEventResponse value.
 */
using System;

namespace NextWar
{
	public class StorageDeviceEventArgs : EventArgs
	{
		public StorageDeviceSelectorEventResponse EventResponse
		{
			get;
			set;
		}
	}
}
