/*
 * Draws decoded frames into a pooled WriteableBitmap on the rendering dispatcher, and reads the
 * last picture back as a System.Drawing bitmap. One path takes a VideoFrameBuffer, queues the work
 * and returns at once; it copies RGB frames or colour-converts YUV frames, then disposes and
 * releases the buffer. The other path takes a raw pixel pointer and blocks up to 500 ms on
 * FrameFinishedRenderingEvent, telling the queued work to give up if the wait runs out. Both paths
 * drop a frame when the bitmap cannot be locked or the frame size differs from RawVideoSize.
 */
namespace Lantedor.Media.Rendering
{
    using System;
    using System.Drawing;
    using System.Runtime.ExceptionServices;
    using System.Runtime.InteropServices;
    using System.Threading;
    using System.Windows;
    using System.Windows.Media;
    using System.Windows.Threading;
    using Lantedor.Codec;
    using Lantedor.Codec.Conversion;
    using Lantedor.Codec.Video;
    using Lantedor.Drawing;
    using Lantedor.Media.Rendering.Transforms;
    using Lantedor.Utils;
    using Lantedor.Video;
    using Size = System.Drawing.Size;

    /// <summary>
    /// Thread save WriteableBitmap to WPF renderer.
    /// </summary>
    internal class WriteableBitmapRenderer : BitmapRenderer
    {
        /// <summary>
        /// A zero timeout makes TryLock fail at once, so a busy bitmap costs a dropped frame rather
        /// than a blocked dispatcher.
        /// </summary>
        private static readonly TimeSpan LockTimeout = TimeSpan.FromMilliseconds(0);
        private static readonly Duration LockTimeoutDuration = new Duration(LockTimeout);

        /// <summary>
        /// The longer 100 ms lock timeout is used only for the first frame of the raw-pointer path.
        /// </summary>
        private static readonly TimeSpan LockTimeoutOmnicastRendering = TimeSpan.FromMilliseconds(100);
        private static readonly Duration LockTimeoutDurationForOmnicast = new Duration(LockTimeoutOmnicastRendering);

        /// <summary>
        /// Gets the memory as <see cref="WriteableBitmapMemory"/>.
        /// </summary>
        private WriteableBitmapMemory WriteableBitmapMemory
        {
            get { return (WriteableBitmapMemory)RenderingMemory; }
        }

        /// <summary>
        /// Gets the last image that was rendered in the pool area.
        /// Remember to dispose the returned bitmap when you are done.
        /// </summary>
        /// <returns>The last image rendered.</returns>
        public override Bitmap GetLastImage()
        {
            lock (MemoryLock)
            {
                if (RenderingMemory != null && RenderingMemory.IsValid())
                {
                    // The snapshot is copied into a managed array so the bitmap lock is held only
                    // for the copy, not for the resize or crop.
                    var imageBytes = new byte[RenderingMemory.FrameSizeInBytes];

                    // The array is pinned because the GDI+ bitmap below wraps its address directly
                    // instead of copying it.
                    GCHandle gcHandle = GCHandle.Alloc(imageBytes, GCHandleType.Pinned);
                    try
                    {
                        WriteableBitmapMemory.WriteableBitmap.Lock();

                        Marshal.Copy(WriteableBitmapMemory.WriteableBitmap.BackBuffer, imageBytes, 0, RenderingMemory.FrameSizeInBytes);

                        WriteableBitmapMemory.WriteableBitmap.Unlock();

                        // The stride is Width * 4, matching the 4-byte pixels the back buffer is
                        // assumed to hold for RawVideoSize.
                        var bitmap = new Bitmap(RawVideoSize.Width, RawVideoSize.Height, RawVideoSize.Width * 4, System.Drawing.Imaging.PixelFormat.Format32bppRgb, gcHandle.AddrOfPinnedObject());

                        Bitmap result;

                        // Example: raw 1280 x 720 with viewable 1280 x 720 gives a plain copy,
                        // while viewable 640 x 360 gives a resized image.
                        if (RawVideoSize.Width == ViewableSize.Width && RawVideoSize.Height == ViewableSize.Height)
                        {
                            // Copying detaches the result from the pinned array, which is freed in
                            // the finally block.
                            result = new Bitmap(bitmap);
                        }
                        else
                        {
                            result = bitmap.Resize(ViewableSize, System.Drawing.Drawing2D.InterpolationMode.Low);
                        }

                        if (!CropDimension.IsEmpty())
                        {
                            // The crop rectangle comes from the clip geometry bounds, cut to whole
                            // pixels of the already resized image; the crop is a new bitmap, so the
                            // uncropped one is disposed.
                            RectangleGeometry geometry = GetAbsoluteClipGeometry();
                            Bitmap uncropped = result;
                            result = uncropped.Crop(new Rectangle((int)geometry.Bounds.X, (int)geometry.Bounds.Y, (int)geometry.Bounds.Width, (int)geometry.Bounds.Height));
                            uncropped.Dispose();
                        }

                        bitmap.Dispose();

                        return result;
                    }
                    finally
                    {
                        gcHandle.Free();
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Initialize the Rendering memory.
        /// </summary>
        /// <param name="rawVideoSize">Video size.</param>
        protected override IRenderingMemory BuildMemory(Size rawVideoSize)
        {
            // Builds the memory directly rather than taking it from RenderingMemorySupplier.
            return new WriteableBitmapMemory(rawVideoSize);
        }

        /// <summary>
        /// Creates a new instance of a <see cref="BitmapRenderer"/>.
        /// </summary>
        /// <returns>A <see cref="BitmapRenderer"/> instance.</returns>
        protected override BitmapRenderer CreateNewInstance()
        {
            return new WriteableBitmapRenderer();
        }

        /// <summary>
        /// Writes to the rendering surface.
        /// </summary>
        /// <param name="frameBuffer">The frame containing the data.</param>
        /// <returns>True if successful.</returns>
        protected override bool WriteToRenderingSurface(VideoFrameBuffer frameBuffer)
        {
            // Cleared here and set again by the queued action on most of its exit paths, so other
            // code can tell when the frame has been handled.
            IsLastFrameRendered = false;

            // Queued at Render priority; this method returns true before the frame is drawn, so
            // the result does not say whether the frame was shown.
            RenderingDispatcher.BeginInvoke(DispatcherPriority.Render, (Action)(() =>
            {
                try
                {
                    // A missing event ends the work at once, but the finally block below still
                    // disposes the frame and releases the buffer.
                    if (FrameFinishedRenderingEvent == null)
                    {
                        return;
                    }

                    if (IsRendering)
                    {
                        ShowRenderToContainer();

                        lock (MemoryLock)
                        {
                            // Checked under MemoryLock so the memory cannot be swapped or dropped
                            // while this frame is written into it.
                            if (WriteableBitmapMemory != null && WriteableBitmapMemory.BitmapSource != null)
                            {
                                // Raise FirstFrameReceive event!
                                if (SendFirstFrameReceived)
                                {
                                    // Raised before the bitmap is locked, so the event handlers
                                    // run on this dispatcher thread without holding the bitmap.
                                    InvokeFirstFrameReceived();
                                    SendFirstFrameReceived = false;
                                }

                                // Verify if the thread is locked before using user thread for rendering
                                if (!WriteableBitmapMemory.WriteableBitmap.TryLock(LockTimeoutDuration))
                                {
                                    // The frame is dropped when the bitmap is busy; it still
                                    // counts as handled, and the buffer is released in the finally
                                    // block.
                                    IsLastFrameRendered = true;
                                    return;
                                }

                                // Abort rendering if it is not at the right size, wait for next call back with the right size
                                if (!(frameBuffer.VideoFrame.Size.Width == RawVideoSize.Width && frameBuffer.VideoFrame.Size.Height == RawVideoSize.Height))
                                {
                                    WriteableBitmapMemory.WriteableBitmap.Unlock();
                                    IsLastFrameRendered = true;
                                    return;
                                }

                                try
                                {
                                    // ARGB32 frames are copied straight into the buffer; every other
                                    // format is treated as YUV and colour-converted.
                                    if (frameBuffer.VideoFrame.Format == VideoFrameFormat.ARGB32)
                                    {
                                        RenderRgb(frameBuffer);
                                    }
                                    else
                                    {
                                        var yuvFrame = (IYuvFrame)frameBuffer.VideoFrame;

                                        ConvertToRgb(frameBuffer, yuvFrame);
                                    }

                                    // The dirty rectangle must be added before Unlock so WPF picks up
                                    // the new pixels.
                                    WriteableBitmapMemory.WriteableBitmap.AddDirtyRect(WriteableBitmapMemory.RefreshRectangle);
                                }
                                finally
                                {
                                    // Unlocked also when the conversion throws, so the bitmap is
                                    // not left locked.
                                    WriteableBitmapMemory.WriteableBitmap.Unlock();
                                }

                                InternalSetAdditionnalRenderingSurfaceSource();
                            }
                        }

                        IsLastFrameRendered = true;
                    }
                }
                catch (Exception ex)
                {
                    Logger.TraceWarning(ex, "An error happened while rendering a frame. Details: {0}", ex);
                    IsLastFrameRendered = true;
                }
                finally
                {
                    // The finally block owns the frame: it always disposes the video frame and
                    // releases the buffer, whatever path was taken.
                    if (frameBuffer.VideoFrame != null)
                    {
                        frameBuffer.VideoFrame.Dispose();
                    }

                    frameBuffer.Release();
                }
            }));

            return true;
        }

        /// <summary>
        /// Color converted the buffer.
        /// </summary>
        /// <param name="frameBuffer">The data buffer.</param>
        /// <param name="yuvFrame">The YUV frame.</param>
        [HandleProcessCorruptedStateExceptions]
        private void ConvertToRgb(VideoFrameBuffer frameBuffer, IYuvFrame yuvFrame)
        {
            try
            {
                // Converts the Y, U and V planes straight into the back buffer, passing its byte
                // size as the limit for the destination.
                YuvToRgb.ConvertIYUVToRGBA32_AsmLut(
                    yuvFrame.Y,
                    yuvFrame.StrideY,
                    yuvFrame.U,
                    yuvFrame.V,
                    yuvFrame.StrideUV,
                    frameBuffer.VideoFrame.Size.Width,
                    frameBuffer.VideoFrame.Size.Height,
                    yuvFrame.IsYuv422,
                    WriteableBitmapMemory.WriteableBitmap.BackBuffer,
                    WriteableBitmapMemory.FrameSizeInBytes);
            }
            catch (AccessViolationException)
            {
                Logger.TraceDebug("WriteToRenderingSurface >> Color conversion caused an access violation exception");
                // After a failed conversion the renderer state is rebuilt through CleanAndInit.
                CleanAndInit();
            }
        }

        /// <summary>
        /// Writes to the rendering surface.
        /// </summary>
        /// <param name="pictureData">The picture data.</param>
        /// <param name="dataSize">Size of the data.</param>
        /// <param name="width">The frame Width.</param>
        /// <param name="height">The frame Height.</param>
        /// <returns>True if successful.</returns>
        protected override unsafe bool WriteToRenderingSurface(byte* pictureData, int dataSize, int width, int height)
        {
            // This call's own flag, set by the wait below if the dispatcher does not finish in
            // time; an action left over from an earlier call reads that call's flag, not this one.
            bool exitAsynch = false;
            IsLastFrameRendered = false;
            // Reset before queueing, so the wait below is released only by this call's action.
            FrameFinishedRenderingEvent.Reset();
            bool invokeEvent = false;

            RenderingDispatcher.BeginInvoke(DispatcherPriority.Render, (Action)(() =>
            {
                try
                {
                    // Checked outside MemoryLock first, so a renderer without memory returns early
                    // without taking the lock.
                    if (WriteableBitmapMemory == null || WriteableBitmapMemory.WriteableBitmap == null)
                    {
                        IsLastFrameRendered = true;
                        return;
                    }

                    if (FrameFinishedRenderingEvent == null || exitAsynch)
                    {
                        IsLastFrameRendered = true;
                        return;
                    }

                    try
                    {
                        if (IsRendering)
                        {
                            // A hidden container is made visible once frames arrive.
                            if (RenderingContainer.Visibility == Visibility.Hidden)
                            {
                                RenderingContainer.Visibility = Visibility.Visible;
                            }

                            lock (MemoryLock)
                            {
                                if (WriteableBitmapMemory != null && WriteableBitmapMemory.WriteableBitmap != null)
                                {
                                    // Only the first frame sets invokeEvent, and the event itself
                                    // is raised later, after the bitmap has been unlocked and the
                                    // waiting thread released.
                                    if (SendFirstFrameReceived)
                                    {
                                        // Raise FirstFrameReceived event when rendering thread has finish rendering and his bitmap is not locked. We don't want to lock the user thread because of this event.
                                        invokeEvent = true;

                                        SendFirstFrameReceived = false;
                                    }

                                    // WPF timeout is in 10ms increments, we increase the timeout for Omnicast rendering to avoid missing the first frame.
                                    if (invokeEvent)
                                    {
                                        // If rendering is requested to exit, or if the bitmap cannot be locked, abort rendering of this frame
                                        if (exitAsynch || !WriteableBitmapMemory.WriteableBitmap.TryLock(LockTimeoutDurationForOmnicast))
                                        {
                                            IsLastFrameRendered = true;
                                            return;
                                        }
                                    }
                                    else if (exitAsynch || !WriteableBitmapMemory.WriteableBitmap.TryLock(LockTimeoutDuration))
                                    {
                                        IsLastFrameRendered = true;
                                        return;
                                    }

                                    // Abort rendering if it is not at the right size, wait for next call back with the right size
                                    if (!(width == RawVideoSize.Width && height == RawVideoSize.Height))
                                    {
                                        WriteableBitmapMemory.WriteableBitmap.Unlock();
                                        IsLastFrameRendered = true;
                                        return;
                                    }

                                    // WriteableBitmap.AddDirtyRect, must be included in Lock/Unlock.
                                    try
                                    {
                                        // The copy length is the smaller of dataSize and the memory's
                                        // FrameSizeInBytes, so it reads no further than the caller's
                                        // buffer and writes no further than the back buffer.
                                        Utilities.CopyMemory(WriteableBitmapMemory.WriteableBitmap.BackBuffer, new IntPtr(pictureData), Math.Min(dataSize, RenderingMemory.FrameSizeInBytes));
                                    }
                                    catch (Exception)
                                    {
                                        // Every so often the copy may fail when the video image size does not match the buffer size allocated by the decoder.
                                        // At this point we skip the frame.
                                        IsLastFrameRendered = true;
                                        return;
                                    }
                                    finally
                                    {
                                        // Runs whether or not the copy throws, so after a failed
                                        // copy the bitmap is still marked dirty and unlocked.
                                        WriteableBitmapMemory.WriteableBitmap.AddDirtyRect(WriteableBitmapMemory.RefreshRectangle);
                                        WriteableBitmapMemory.WriteableBitmap.Unlock();
                                    }

                                    InternalSetAdditionnalRenderingSurfaceSource();
                                }
                            }

                            IsLastFrameRendered = true;
                        }
                    }
                    finally
                    {
                        // Sets the event on every path inside this try, including the early
                        // returns, so the waiting caller is released; but not once that caller has
                        // given up, as the event then belongs to its next call. Under MemoryLock,
                        // so the caller cannot give up between the check and the Set.
                        lock (MemoryLock)
                        {
                            if (!exitAsynch)
                            {
                                FrameFinishedRenderingEvent.Set();
                            }
                        }
                    }

                    // Raise FirstFrameReceived event when rendering thread has finish rendering and his bitmap is not locked. We don't want to lock the user thread! 
                    if (invokeEvent)
                    {
                        // Raised after Set, so the caller blocked on the event does not wait for
                        // the event handlers.
                        InvokeFirstFrameReceived();
                    }
                }
                catch (Exception ex)
                {
                    Logger.TraceWarning(ex, "An error happened while rendering a frame. Details: {0}", ex);
                    IsLastFrameRendered = true;
                }
            }));

            // We don't want to block rendering if deadlock on UI thread happen.
            if (!FrameFinishedRenderingEvent.WaitOne(500))
            {
                lock (MemoryLock)
                {
                    // Set under MemoryLock so it cannot change while a running action holds the
                    // lock; a later action reads it and returns without copying.
                    exitAsynch = true;
                }

                return true;
            }

            return true;
        }

        /// <summary>
        /// Renders the rgb frame.
        /// </summary>
        /// <param name="frameBuffer">The frame buffer.</param>
        private unsafe void RenderRgb(VideoFrameBuffer frameBuffer)
        {
            // Only called for ARGB32 frames, so the cast to IRgbFrame matches the format check
            // above.
            var rgbFrame = (IRgbFrame)frameBuffer.VideoFrame;
            // The managed pixel array is pinned only while its address is in use for the copy.
            fixed (byte* p = rgbFrame.RawData)
            {
                // Example: with DataSize 1,300,000 and FrameSizeInBytes 1,228,800 only 1,228,800
                // bytes are copied, so the copy never runs past the back buffer.
                Utilities.CopyMemory(WriteableBitmapMemory.WriteableBitmap.BackBuffer, new IntPtr(p), Math.Min(frameBuffer.VideoFrame.DataSize, RenderingMemory.FrameSizeInBytes));
            }
        }
    }
}
