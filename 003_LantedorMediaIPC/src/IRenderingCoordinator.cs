namespace Lantedor.Media.IPC
{
    using System;

    /// <summary>
    /// Interface representing a service coordination the rendering of the application.
    /// This service will keep track of app clock, decide when the next rendering
    /// frame should occur.
    /// </summary>
    public interface IRenderingCoordinator : IDisposable
    {
        /// <summary>
        /// True if the the rendering start should be allowed.
        /// </summary>
        bool IsReadyToRender { get; set; }
        
        /// <summary>
        /// True if the rendering engines cannot recover from its error.
        /// </summary>
        bool IsFatalErrorOccurred { get; set; }

        /// <summary>
        /// Event used to kick-off the rendering of the preview engine.
        /// </summary>
        event EventHandler RenderNextFrameNeeded;

        /// <summary>
        /// Event used to kick-off the rendering of the preview engine with
        /// a timestamp corresponding to the time of the video frame.
        /// </summary>
        event EventHandler<FrameTimeEventArgs> RenderNextFrameNeededWithTime;
        
        /// <summary>
        /// Event signaling that a fatal error has occurred.
        /// </summary>
        event EventHandler FatalErrorOccured;

        /// <summary>
        /// Method used to compute the time to the next frame in comparision to the specified frame time.
        /// </summary>
        void RenderNextFrame(DateTime frameTime);
        
        /// <summary>
        /// Method used to kick-off the rendering of the preview engine without timestamp.
        /// </summary>
        void RenderNextFrame();
    }
}
