/*
 * Maps a pipe direction and a coordinator type to a concrete coordinator. In gives a frame
 * receiver and Out gives a frame sender, each in async or sync form, and every one is passed the
 * same pipe name and time flag. Any value outside the listed enum members throws
 * ArgumentOutOfRangeException naming the parameter that caused it.
 */
namespace Lantedor.Media.IPC
{
	using System;

	/// <summary>
	/// Builder class that returns the correct IRenderingCoordinator based on the parameter the user wants.
	/// </summary>
	public class RenderingCoordinatorBuilder
	{
		public static IRenderingCoordinator GetCoordinator(InterProcessCoordinationPipeDirection direction, InterProcessCoordinatorType type, string name, bool sendTimeWithNextFrame)
		{
			// Direction is checked first, so an unknown direction throws whatever the type is.
			switch (direction)
			{
				case InterProcessCoordinationPipeDirection.In:
					switch (type)
					{
						case InterProcessCoordinatorType.NamedPipeAsync:
							return new AsyncDecodedFramesReceiver(name, sendTimeWithNextFrame);

						case InterProcessCoordinatorType.NamedPipeSync:
							return new SyncDecodedFramesReceiver(name, sendTimeWithNextFrame);

						default:
							throw new ArgumentOutOfRangeException("type");
					}

				case InterProcessCoordinationPipeDirection.Out:
					switch (type)
					{
						case InterProcessCoordinatorType.NamedPipeAsync:
							return new AsyncDecodedFramesSender(name, sendTimeWithNextFrame);

						case InterProcessCoordinatorType.NamedPipeSync:
							return new SyncDecodedFramesSender(name, sendTimeWithNextFrame);

						default:
							throw new ArgumentOutOfRangeException("type");
					}

				default:
					throw new ArgumentOutOfRangeException("direction");
			}
		}
	}
}
