/*
 * Event data that carries one frame time, set by the constructor and read-only afterwards.
 */
namespace Lantedor.Media.IPC
{
	using System;

	public class FrameTimeEventArgs : EventArgs
	{
		#region Properties

		public DateTime FrameTime { get; private set; }

		#endregion Properties

		#region Constructors

		public FrameTimeEventArgs(DateTime frameTime)
		{
			FrameTime = frameTime;
		}

		#endregion Constructors
	}

}
