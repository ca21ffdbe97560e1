namespace Lantedor.Media.Rendering
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Threading;
    using System.Windows;
    using System.Windows.Media;
    using System.Windows.Threading;
    using Lantedor.Codec.Video;
    using Lantedor.Diagnostics.Logging;
    using Lantedor.Media.Rendering.Transforms;
    using Image = System.Windows.Controls.Image;
    using Size = System.Drawing.Size;

    /// <summary>
    /// Base of the renderers that write frames into an <see cref="IRenderingMemory"/> on the dispatcher of
    /// <see cref="RenderingContainer"/>. A subclass builds the memory and writes the frames; this class holds the
    /// state they share and points the registered Image surfaces at the memory.
    /// </summary>
    internal abstract class BitmapRenderer
    {
        private readonly List<Image> m_additionnalRenderingSurfaces = new List<Image>();
        private readonly object m_memoryLock = new object();
        private volatile bool m_isLastFrameRendered = true;
        private volatile bool m_isRendering;

        /// <summary>
        /// Initializes a new instance of the <see cref="BitmapRenderer"/> class; its first rendered frame raises
        /// <see cref="FirstFrameReceived"/>.
        /// </summary>
        protected BitmapRenderer()
        {
            Logger = GlobalLogManager.CreateInstanceLogger(this);
            FrameFinishedRenderingEvent = new ManualResetEvent(true);
            SendFirstFrameReceived = true;
        }

        /// <summary>
        /// Raised on the rendering dispatcher when the first frame is received.
        /// </summary>
        public event EventHandler FirstFrameReceived;

        /// <summary>
        /// Gets or sets the element that shows the video; its dispatcher does the rendering.
        /// </summary>
        public FrameworkElement RenderingContainer { get; set; }

        /// <summary>
        /// Gets or sets the size of the frames, which the memory is built for.
        /// </summary>
        public Size RawVideoSize { get; set; }

        /// <summary>
        /// Gets or sets the size the frames are meant to be seen at.
        /// </summary>
        public Size ViewableSize { get; set; }

        /// <summary>
        /// Gets or sets the part of the viewable picture to keep.
        /// </summary>
        public CropDimension CropDimension { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether frames are written to the memory.
        /// </summary>
        public bool IsRendering
        {
            get { return m_isRendering; }
            set { m_isRendering = value; }
        }

        protected IRenderingMemory RenderingMemory { get; private set; }

        /// <summary>
        /// Gets the lock held while the memory is written, read or replaced.
        /// </summary>
        protected object MemoryLock
        {
            get { return m_memoryLock; }
        }

        protected Dispatcher RenderingDispatcher
        {
            get { return RenderingContainer.Dispatcher; }
        }

        /// <summary>
        /// Gets the event set when the rendering dispatcher is done with a frame.
        /// </summary>
        protected ManualResetEvent FrameFinishedRenderingEvent { get; private set; }

        protected bool IsLastFrameRendered
        {
            get { return m_isLastFrameRendered; }
            set { m_isLastFrameRendered = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the next rendered frame raises <see cref="FirstFrameReceived"/>.
        /// </summary>
        protected bool SendFirstFrameReceived { get; set; }

        protected ILogger Logger { get; private set; }

        /// <summary>
        /// Gets the last image rendered, at the viewable size and cropped; null without memory.
        /// </summary>
        public abstract Bitmap GetLastImage();

        /// <summary>
        /// Adds an Image that shows the memory too, from the next rendered frame on.
        /// </summary>
        public void RegisterAdditionnalRenderingSurface(Image renderingSurface)
        {
            if (!m_additionnalRenderingSurfaces.Contains(renderingSurface))
            {
                m_additionnalRenderingSurfaces.Add(renderingSurface);
            }
        }

        protected abstract IRenderingMemory BuildMemory(Size rawVideoSize);

        protected abstract BitmapRenderer CreateNewInstance();

        protected abstract bool WriteToRenderingSurface(VideoFrameBuffer frameBuffer);

        protected abstract unsafe bool WriteToRenderingSurface(byte* pictureData, int dataSize, int width, int height);

        /// <summary>
        /// Drops the memory and builds a new one of <see cref="RawVideoSize"/>.
        /// </summary>
        protected void CleanAndInit()
        {
            lock (MemoryLock)
            {
                if (RenderingMemory != null)
                {
                    RenderingMemory.Dispose();
                }

                RenderingMemory = BuildMemory(RawVideoSize);
            }
        }

        /// <summary>
        /// Gets <see cref="CropDimension"/> in pixels of the <see cref="ViewableSize"/> picture.
        /// </summary>
        protected RectangleGeometry GetAbsoluteClipGeometry()
        {
            return new RectangleGeometry(new Rect(
                CropDimension.Left * ViewableSize.Width,
                CropDimension.Top * ViewableSize.Height,
                CropDimension.Width * ViewableSize.Width,
                CropDimension.Height * ViewableSize.Height));
        }

        protected void InvokeFirstFrameReceived()
        {
            FirstFrameReceived.Raise(this, EventArgs.Empty);
        }

        /// <summary>
        /// Points the registered surfaces that do not show the memory yet at it.
        /// </summary>
        protected void InternalSetAdditionnalRenderingSurfaceSource()
        {
            foreach (Image surface in m_additionnalRenderingSurfaces)
            {
                if (surface.Source != RenderingMemory.BitmapSource)
                {
                    surface.Source = RenderingMemory.BitmapSource;
                }
            }
        }

        /// <summary>
        /// Shows the container again once frames arrive.
        /// </summary>
        protected void ShowRenderToContainer()
        {
            if (RenderingContainer.Visibility == Visibility.Hidden)
            {
                RenderingContainer.Visibility = Visibility.Visible;
            }
        }
    }
}
