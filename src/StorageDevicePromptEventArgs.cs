/*
 * Event data carrying one PromptForDevice flag, which is false unless set.
 */
using System;

namespace NextWar
{
	public class StorageDevicePromptEventArgs : EventArgs
	{
		public bool PromptForDevice
		{
			get;
			set;
		}
	}
}
