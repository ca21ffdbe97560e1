using System;
using System.Threading;

namespace Lantedor.Media.IPC.Tests
{
    /// <summary>
    /// An async frame sender on the pipe named by the argument: it says when the receiver's ready flag has come
    /// through, waits for a line, then after a second asks for a frame and says so.
    /// </summary>
    public static class SenderProgram
    {
        public static int Main(string[] args)
        {
            using (IRenderingCoordinator sender = RenderingCoordinatorBuilder.GetCoordinator(InterProcessCoordinationPipeDirection.Out,
                InterProcessCoordinatorType.NamedPipeAsync, args[0], false))
            {
                while (!sender.IsReadyToRender)
                {
                    Thread.Sleep(20);
                }
                Console.WriteLine("ready");
                Console.ReadLine();

                Thread.Sleep(1000);
                sender.RenderNextFrame();
                Console.WriteLine("answered");
            }
            return 0;
        }
    }
}
