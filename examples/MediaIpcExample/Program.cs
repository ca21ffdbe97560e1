namespace MediaIpcExample
{
    using Lantedor.Media.IPC;
    using System;
    using System.Threading;

    /// <summary>
    /// A frame receiver and a frame sender over a named pipe pair: the sender asks for a few
    /// frames with their times, and the receiver prints each request and says it is ready again.
    /// </summary>
    public static class Program
    {
        public static void Main()
        {
            string pipeName = "MediaIpcExample" + Guid.NewGuid().ToString("N");
            var received = new CountdownEvent(3);

            using (IRenderingCoordinator receiver = RenderingCoordinatorBuilder.GetCoordinator(
                InterProcessCoordinationPipeDirection.In, InterProcessCoordinatorType.NamedPipeSync, pipeName, true))
            using (IRenderingCoordinator sender = RenderingCoordinatorBuilder.GetCoordinator(
                InterProcessCoordinationPipeDirection.Out, InterProcessCoordinatorType.NamedPipeSync, pipeName, true))
            {
                receiver.RenderNextFrameNeededWithTime += (s, e) =>
                {
                    Console.WriteLine("Receiver: render the frame of {0:HH:mm:ss.fff}", e.FrameTime);
                    receiver.IsReadyToRender = true;
                    received.Signal();
                };

                var frameTime = new DateTime(2024, 5, 1, 12, 0, 0);
                for (int i = 0; i < 3; i++, frameTime = frameTime.AddMilliseconds(40))
                {
                    // The receiver says it is ready; the sender sees it once the byte has come through.
                    var deadline = DateTime.UtcNow.AddSeconds(10);
                    while (!sender.IsReadyToRender && DateTime.UtcNow < deadline)
                    {
                        if (i == 0)
                        {
                            receiver.IsReadyToRender = true;
                        }
                        Thread.Sleep(20);
                    }

                    Console.WriteLine("Sender: next frame, {0:HH:mm:ss.fff}", frameTime);
                    sender.RenderNextFrame(frameTime);
                }

                Console.WriteLine(received.Wait(10000) ? "All requests arrived." : "Some requests were lost.");
            }
        }
    }
}
