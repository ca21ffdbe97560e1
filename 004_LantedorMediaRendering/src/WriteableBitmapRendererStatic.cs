/*
 * Displays video frames in a WPF panel by writing each one into a single WriteableBitmap that is
 * shown through an Image inside a Uniform Viewbox. Frames arrive through one of two entry points.
 * One takes a decoded YUV frame buffer and converts it to 32-bit RGB on the UI thread without
 * waiting. The other takes ready RGB pixels and copies them with memcpy while the calling thread
 * blocks for up to a second. Both first pass a shared gate under m_lock that records the raw and
 * viewable sizes, rescales when they change, and drops frames while initializing or while the
 * previous frame is still queued. Scaling computes a letterboxed area from the viewable aspect
 * ratio and the UI size, a view window zooms by enlarging and shifting the Viewbox, and every UI
 * change is marshalled to the panel's dispatcher.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;
using Lantedor.Codec.Conversion;
using Lantedor.Codec.Video;
using Lantedor.Diagnostics.Logging;
using Lantedor.Drawing;
using Lantedor.Video;
using System.Threading;

namespace Lantedor.Media.Rendering 
{
	/// <summary>
	/// A static version of WriteableBitmapRenderer.
	/// This class is written to replace the existing WriteableBitmapRenderer and need significant testing before being set as 
	/// the default renderer.
	/// </summary>
	public class WriteableBitmapRendererStatic : IDisposable 
	{
		#region Constructor

		/// <summary>
		/// Initializes a new instance of the WriteableBitmapRendererStatic class.
		/// </summary>
		/// <param name="renderToContainer">The panel that hosts the rendered video.</param>
		public WriteableBitmapRendererStatic( Panel renderToContainer )
		{
		    m_renderToContainer = renderToContainer;
			m_isInitializing = false;
			// The dispatcher is taken from the panel so every later UI change is posted to the
			// thread that owns the panel.
			m_uiDispatcher = m_renderToContainer.Dispatcher;
			Logger = GlobalLogManager.CreateInstanceLogger(this);

			// The Image fills its own size, which SetScaling later sets to the viewable frame
			// size, and the Uniform Viewbox scales that into the letterboxed area without
			// distortion.
			Action initialization = () =>
				{
					m_imageRendering = new Image
						{
							Stretch = Stretch.Fill,
							StretchDirection = StretchDirection.Both
						};

					m_scalingContainer = new Viewbox
						{
							Stretch = Stretch.Uniform,
							StretchDirection = StretchDirection.Both,
							Child = m_imageRendering
						};

					if(!m_renderToContainer.Children.Contains(m_scalingContainer))
					{
						m_renderToContainer.Children.Remove(m_scalingContainer);
						m_renderToContainer.Children.Add(m_scalingContainer);
					}

				    // This lambda always runs on the UI thread, so InitRenderer takes its
				    // synchronous path and the bitmap memory exists before the lambda ends.
				    InitRenderer();
				};

			// When called off the UI thread the setup is only queued, so the Image, Viewbox and
			// bitmap memory may not exist yet when the constructor returns.
			if ( m_uiDispatcher.CheckAccess() )
			{
				initialization();
			} 
			else 
			{
				m_uiDispatcher.BeginInvoke(initialization);
			}

			// SetScaling posts its UI work at Normal priority, the same as a queued
			// initialization, so that work runs after the Image and Viewbox have been created.
			SetScaling();
		}

		#endregion

		#region Fields

		/// <summary>
		/// Pixels are stored as 4 bytes each, so a row is width * 4 bytes; a 640-wide frame gives a
		/// 2560-byte stride in the snapshot.
		/// </summary>
		private const int BytesPerPixel = 4;

		private readonly System.Windows.Controls.Panel m_renderToContainer;
		private readonly Dispatcher m_uiDispatcher;

		/// <summary>
		/// Extra Image controls are pointed at the same WriteableBitmap as the main Image, so they
		/// show the same pixels without another copy.
		/// </summary>
		private readonly List<Image> m_additionnalRenderingSurfaces = new List<Image>();
		private readonly object m_lock = new object();

		/// <summary>
		/// Last zoom region in raw video pixels; SetScaling re-applies it after a size change, and
		/// ClearViewWindow sets it back to null.
		/// </summary>
		private System.Drawing.Rectangle? m_currentViewWindow;

		private Image m_imageRendering;
		private bool m_isDisposed;
		private bool m_isInitializing;
		/// <summary>
		/// Gates whether queued callbacks write to the bitmap; it is changed by EnableRendering,
		/// DisableRendering and InitializeNewRenderingSession.
		/// </summary>
		private volatile bool m_isRendering;
		/// <summary>
		/// False while a frame is queued on the dispatcher; the gate drops new frames until the
		/// callback sets it back, so at most one frame is pending.
		/// </summary>
		private volatile bool m_lastFrameRendered;
		/// <summary>
		/// Starts signalled and is signalled again when an RGB frame's UI callback finishes while
		/// its producer still waits; Dispose nulls it, and callbacks treat null as the disposed
		/// marker.
		/// </summary>
		private ManualResetEvent m_frameFinishedRendering = new ManualResetEvent(true);
		/// <summary>
		/// Bitmap memory is created in InitRenderer and released in CleanRenderer, in both cases
		/// under m_lock.
		/// </summary>
		private WriteableBitmapMemory m_memory;
		/// <summary>
		/// Letterboxed video area in UI units, computed by CalculateRealViewSize from ViewableSize
		/// and m_videoSizeInUi.
		/// </summary>
		private Size m_realVideoSizeInUi;
		private Viewbox m_scalingContainer;
		/// <summary>
		/// Set by InitializeNewRenderingSession so the next rendered frame raises
		/// FirstFrameReceived once.
		/// </summary>
		private bool m_sendFirstFrameReceived;
		/// <summary>
		/// UI space given through SetVideoSize; while it is zero no scaling is applied.
		/// </summary>
		private Size m_videoSizeInUi;

		#endregion

		#region Custom Events

		/// <summary>
		/// Event raised when the first frame of video is received. It is
		/// raised on the UI (WPF Application) thread
		/// </summary>
		public event EventHandler FirstFrameReceived;

		#endregion

		#region Properties

		private ILogger Logger { get; set; }

		/// <summary>
		/// Gets or sets the raw size of the video frames.
		/// </summary>
		public System.Drawing.Size RawVideoSize { get; set; }

		/// <summary>
		/// Gets or sets the viewable size of the video frames.
		/// </summary>
		public System.Drawing.Size ViewableSize { get; set; }

		/// <summary>
		/// The YUV path tries the bitmap lock with no wait, so a frame is skipped whenever the
		/// bitmap is already locked.
		/// </summary>
		private static readonly TimeSpan LockTimeout = TimeSpan.FromMilliseconds(0);
		/// <summary>
		/// The RGB path waits up to 100 ms for the bitmap lock before skipping the frame.
		/// </summary>
		private static readonly TimeSpan LockTimeoutOmnicastRendering = TimeSpan.FromMilliseconds(100);
		private static readonly Duration LockTimeoutDuration = new Duration(LockTimeout);
		private static readonly Duration LockTimeoutDurationForOmnicast = new Duration(LockTimeoutOmnicastRendering);

		/// <summary>
		/// Passed to RenderingMemorySupplier.ReleaseMemory whenever bitmap memory is released.
		/// </summary>
		internal static bool m_useMemoryPool = true;

		#endregion

		#region Methods

		/// <summary>
		/// Binds the C runtime memcpy for the raw copy of RGB frames into the back buffer; it does
		/// no bounds checks, so count must fit both buffers.
		/// </summary>
		[System.Runtime.InteropServices.DllImport("msvcrt.dll", EntryPoint = "memcpy", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
		public static extern IntPtr CopyUnManagedMemory(IntPtr dest, IntPtr src, int count);

		/// <summary>
		/// This is used for Omnicast Rendering, 
		/// Final decision is take once all testing has concluded
		/// </summary>
		/// <param name="videoFrameBuffer">The video Frame buffer</param>
		/// <returns>true if the frame was accepted for rendering</returns>
		public bool RenderImage( VideoFrameBuffer videoFrameBuffer )
		{
			// The caller hands the buffer over on every call, so a rejected frame is still
			// disposed and released here before returning false.
			if (m_isDisposed || videoFrameBuffer == null || videoFrameBuffer.VideoFrame == null)
			{
				if (videoFrameBuffer != null)
				{
					if (videoFrameBuffer.VideoFrame != null) videoFrameBuffer.VideoFrame.Dispose();
					videoFrameBuffer.Release();
				}
				return false;
			}

			// The gate reads and updates the sizes and the memory reference, which the UI
			// callbacks and other producers share under m_lock.
			lock (m_lock)
			{
				bool stopsExecution;
				var result = RenderImageFirstPart(videoFrameBuffer.VideoFrame.Size.Width,
												  videoFrameBuffer.VideoFrame.Size.Height,
												  videoFrameBuffer.ViewableSize.Width,
												  videoFrameBuffer.ViewableSize.Height,
												  out stopsExecution);
				// When the gate stops the frame, the buffer is freed here and its result is
				// returned: false while initializing, true when the frame is dropped as busy.
				if (stopsExecution)
				{
					if (videoFrameBuffer.VideoFrame != null) videoFrameBuffer.VideoFrame.Dispose();
					videoFrameBuffer.Release();
					return result;
				}
			}

			// Ownership of the buffer passes to the queued callback, which releases it in its
			// finally block.
			return WriteToWriteableBitmap(videoFrameBuffer);
		}

		/// <summary>
		/// This is used for Director Rendering
		/// Once all testing has concluded, the current WritetableBitmapRenderer
		/// will be replaced wih the Static version
		/// </summary>
		/// <param name="pictureData">The RGB picture data</param>
		/// <param name="dataSize">The size of the picture data</param>
		/// <param name="rawWidth">The raw width</param>
		/// <param name="rawHeight">The raw height</param>
		/// <param name="viewableWidth">The viewable width</param>
		/// <param name="viewableHeight">The viewable height</param>
		/// <returns>true if the frame was accepted for rendering</returns>
		public unsafe bool RenderImageRgb( byte* pictureData
						, int dataSize
						, int rawWidth
						, int rawHeight
						, int viewableWidth
						, int viewableHeight )
		{
			// pictureData is only borrowed from the caller, so nothing is released on any early
			// return.
			lock (m_lock)
			{
				if (m_isDisposed || pictureData == null || dataSize == 0) return false;

				bool stopsExecution;
				var result = RenderImageFirstPart(rawWidth, rawHeight, viewableWidth, viewableHeight, out stopsExecution);
				if(stopsExecution)
				{
					return result;
				}
			}

			// This call blocks until the UI thread has copied the pixels or one second passes, so
			// pictureData must stay valid until it returns.
			return WriteToWriteableBitmap(pictureData, dataSize);
		}


		/// <summary>
		/// Add an additional surface for image rendering
		/// </summary>
		/// <param name="renderingSurface">Image control for rendering</param>
		public void RegisterAdditionnalRenderingSurface( Image renderingSurface )
		{
			// Duplicates are ignored; a new surface gets the bitmap on the next rendered frame or
			// through SetAdditionnalRenderingSurfaceSource.
			if (!m_additionnalRenderingSurfaces.Contains(renderingSurface))
			{
				m_additionnalRenderingSurfaces.Add(renderingSurface);
			}
		}

		/// <summary>
		/// Remove additional rendering surfaces.
		/// </summary>
		/// <param name="renderingSurface">Image control for rendering</param>
		public void UnregisterAdditionnalRenderingSurface( Image renderingSurface )
		{
			// Clearing Source detaches the removed control from the shared bitmap; as a WPF
			// property change, this must run on the UI thread.
			m_additionnalRenderingSurfaces.Remove(renderingSurface);
			renderingSurface.Source = null;
		}

		/// <summary>
		/// This method should be called whenever additionalRenderingSurfaces change 
		/// to force their source to the the .NET writeable bitmap
		/// </summary>
		public void SetAdditionnalRenderingSurfaceSource()
		{
			// Posted at Render priority because changing an Image's Source is allowed only on the
			// UI thread.
			m_uiDispatcher.BeginInvoke(DispatcherPriority.Render, new Action(InternalSetAdditionnalRenderingSurfaceSource));
		}

		private void InternalSetAdditionnalRenderingSurfaceSource()
		{
			// Only surfaces not already showing the current bitmap are updated, so a surface is
			// reassigned only after the bitmap object changes or it was newly registered.
			if (m_additionnalRenderingSurfaces.Count > 0)
			{
				// Set rendering surface (if not first image)
				var listOfSurfacesSourceToSetTo = m_additionnalRenderingSurfaces.Where(
																				   image =>
																				   image.Source == null ||
																				   image.Source != m_memory.WriteableBitmap);
				foreach (var image in listOfSurfacesSourceToSetTo)
				{
					image.Source = m_memory.WriteableBitmap;
				}
			}
		} 

		/// <summary>
		/// Dispose the object
		/// </summary>
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Clean the memory and delete all ressources by this object
		/// </summary>
		/// <param name="disposing">Specifie if the object is currently disposing</param>
		private void Dispose( bool disposing )
		{
			// The flag makes disposal run once; later calls do nothing.
			if (!m_isDisposed)
			{
				if (disposing)
				{
					Action cleaning = () =>
						{
							if(m_renderToContainer != null) m_renderToContainer.Children.Remove(m_scalingContainer);
						};

					// Closing and nulling the event is what queued render callbacks check to learn
					// that the renderer is gone.
					if (m_frameFinishedRendering != null)
					{
						m_frameFinishedRendering.Close();
						m_frameFinishedRendering = null;
					}
					// Removing the Viewbox from the panel changes the visual tree, so it must
					// happen on the UI thread.
					if (m_uiDispatcher.CheckAccess())
					{
						cleaning();
					}
					else
					{
						m_uiDispatcher.BeginInvoke(cleaning);
					}
					Logger.Dispose();
				}
				// Runs on both dispose paths to release the bitmap memory; the flag set next makes
				// both render entry points refuse further frames.
				CleanRenderer();
				m_isDisposed = true;
			}
		}

		/// <summary>
		/// Cancel the rendering of the current frame
		/// Use when the current frame rendering blocks
		/// </summary>
		public void CancelCurrentFrameRendering()
		{
			// Signalling the event releases a producer blocked in the RGB write before its
			// one-second timeout.
			if (m_frameFinishedRendering != null)
			{
				m_frameFinishedRendering.Set();
			}
		}

		/// <summary>
		/// Cleans the renderer related resources.
		/// </summary>
		public void CleanRenderer()
		{
			// The bitmap is detached from the Image before its memory is released, and the release
			// happens under m_lock so it cannot overlap a frame copy or a snapshot.
			Action cleaning = () =>
			                  	{
									m_imageRendering.Source = null;
									lock (m_lock)
									{
										if(m_memory != null)
										{
											RenderingMemorySupplier.ReleaseMemory(m_memory, m_useMemoryPool);
											m_memory = null;
										}
									}
			                  	};
			if(m_uiDispatcher.CheckAccess())
			{
				cleaning();
				return;
			}
			m_uiDispatcher.BeginInvoke(cleaning);
		}

		/// <summary>
		/// Clears the viewable client window.
		/// </summary>
		public void ClearViewWindow()
		{
			if (!m_uiDispatcher.CheckAccess())
			{
				// UI element can only be changed locally
				m_uiDispatcher.BeginInvoke(new Action(ClearViewWindow));
				return;
			}

			// Puts the Viewbox back to the letterboxed size with no offset, undoing the zoom;
			// clearing m_currentViewWindow stops SetScaling from re-applying it.
			m_scalingContainer.Margin = new Thickness(0, 0, 0, 0);
			m_scalingContainer.Width = m_realVideoSizeInUi.Width;
			m_scalingContainer.Height = m_realVideoSizeInUi.Height;
			m_scalingContainer.UpdateLayout();
			m_currentViewWindow = null;
		}

		/// <summary>
		/// Disables the rendering.
		/// </summary>
		public void DisableRendering()
		{
			lock (m_lock)
			{
				// The flag is cleared first, under the lock, so a callback already queued stops
				// writing to the bitmap.
				m_isRendering = false;
			}
			Action disable = () =>
			                 	{
									lock (m_lock)
									{
										// Zero sizes make the gate treat the next frame of any
										// size as a size change, which records its sizes and
										// rescales.
										RawVideoSize = new System.Drawing.Size(0, 0);
										ViewableSize = new System.Drawing.Size(0, 0);
									}
			                 		m_renderToContainer.Visibility = Visibility.Hidden;
			                 	};
			if(m_uiDispatcher.CheckAccess())
			{
				disable();
				return;
			}
			m_uiDispatcher.BeginInvoke(disable);
		}

		/// <summary>
		/// Enables the rendering.
		/// </summary>
		public void EnableRendering()
		{
			lock (m_lock)
			{
				// Set before the panel is shown, so the next queued frame is drawn at once.
				m_isRendering = true;
			}
			Action enable = () =>
			                	{
			                		m_renderToContainer.Visibility = Visibility.Visible;
			                	};
			if (m_uiDispatcher.CheckAccess())
			{
				enable();
				return;
			}
			m_uiDispatcher.BeginInvoke(enable);
		}
		
		/// <summary>
		/// Gets the last image.
		/// </summary>
		/// <returns>The last rendered image, or null if none is available</returns>
		public System.Drawing.Bitmap GetLastImage()
		{
			lock (m_lock)
			{
				if( m_memory != null && m_memory.IsValid() )
				{
					// The back buffer is copied into a pinned managed array while the bitmap is
					// locked, so the copy holds a whole frame rather than one being written.
					byte[] buffer = new byte[m_memory.FrameSizeInBytes];
					var handle = System.Runtime.InteropServices.GCHandle.Alloc(buffer, System.Runtime.InteropServices.GCHandleType.Pinned);
					try
					{
						m_memory.WriteableBitmap.Lock();
						System.Runtime.InteropServices.Marshal.Copy(m_memory.WriteableBitmap.BackBuffer, buffer, 0, m_memory.FrameSizeInBytes);
						m_memory.WriteableBitmap.Unlock();
						// This Bitmap wraps the pinned array in place with a stride of width * 4,
						// so it is valid only until the handle is freed below.
						var imageWithRawSize = new System.Drawing.Bitmap(RawVideoSize.Width, RawVideoSize.Height, RawVideoSize.Width * BytesPerPixel, System.Drawing.Imaging.PixelFormat.Format32bppRgb, handle.AddrOfPinnedObject());

                        System.Drawing.Bitmap imageToReturn;
                        // For example, a raw 704x480 frame with a 640x480 viewable size is resized
                        // to 640x480; equal sizes are copied into a separate Bitmap through the
                        // copy constructor.
                        if (RawVideoSize.Width != ViewableSize.Width
                            || RawVideoSize.Height != ViewableSize.Height)
                        {
                            // Resize the image to viewable size
                            imageToReturn = imageWithRawSize.Resize(ViewableSize, System.Drawing.Drawing2D.InterpolationMode.Low);
                        }
                        else
                        {
                            imageToReturn = new System.Drawing.Bitmap(imageWithRawSize);
                        }

                        //The dispose method must be invoked to free the underlying native bitmap resource, otherwise the program
                        //could end up with an OutOfMemoryException
                        imageWithRawSize.Dispose();
						return imageToReturn;
					}
					finally
					{
						handle.Free();
					}
				}
			}
			// Returns null when no memory exists yet or IsValid reports false.
			return null;
		}

		/// <summary>
		/// Initializes the new rendering session. Starts the rendering of images on the renderer.
		/// </summary>
		public void InitializeNewRenderingSession()
		{
			lock (m_lock)
			{
				// The lock can be taken again by the same thread, so EnableRendering's own locking
				// does not block here.
				EnableRendering();
				m_sendFirstFrameReceived = true;
				// Reopens the gate in case an earlier session left a frame marked as pending.
				m_lastFrameRendered = true;
				m_isRendering = true;
			}
		}

		/// <summary>
		/// Adds a timestamp and a text to the bitmap.
		/// </summary>
		/// <param name="bmp">The Bitmap.</param>
		/// <param name="writeDateTime">if set to <c>true</c> [write date time].</param>
		/// <param name="additionnalDataOnSnapShot">The additionnal data on snap shot.</param>
		/// <param name="frameTime">The frame time.</param>
		/// <param name="videoHeight">The video height.</param>
		public void WriteDataOverBitmap( System.Drawing.Image bmp, bool writeDateTime, string additionnalDataOnSnapShot, DateTime frameTime, int videoHeight )
		{
			if (writeDateTime)
			{
				// The timestamp is drawn at offset 5,5 from the image's corner.
				bmp.WriteDateTime(5, 5, frameTime);
			}

			if (!string.IsNullOrEmpty(additionnalDataOnSnapShot))
			{
				// videoHeight - 20 is passed as the first coordinate; a 480-high image gives 460.
				bmp.WriteCustomText(videoHeight - 20, 5, additionnalDataOnSnapShot, false);
			}
		}

		#endregion

		#region Private Methods

		private void CalculateRealViewSize()
		{
			lock (m_lock)
			{
				// With a 640x480 viewable size the ratio is 1.333; a UI of 800x400 has ratio 2.0,
				// so the width becomes 1.333 * 400 = 533 with height 400, while an 800x800 UI
				// gives 800x600.
				double outputSizeAspectRatio = (double)ViewableSize.Width / (double)ViewableSize.Height;

				double videoAspectRatio = m_videoSizeInUi.Width / m_videoSizeInUi.Height;

				//Calculate real dimensions of video and thus calculate blackbars of UI element
				double width;
				double height;
				if (videoAspectRatio > outputSizeAspectRatio)
				{
					width = outputSizeAspectRatio * m_videoSizeInUi.Height;
					height = m_videoSizeInUi.Height;
				}
				else
				{
					height = m_videoSizeInUi.Width / outputSizeAspectRatio;
					width = m_videoSizeInUi.Width;
				}

				m_realVideoSizeInUi = new Size(width, height);
			}
		}

		private void InitRenderer()
		{
			// While this flag is set the gate refuses frames; it is cleared only after the memory
			// exists.
			m_isInitializing = true;
			Action init = () =>
							{
								lock (m_lock)
								{
									//With default size of 640*480 for sync rendering
									m_memory = (WriteableBitmapMemory)RenderingMemorySupplier.GetMemory(new System.Drawing.Size(640, 480), RenderingMemoryType.WriteableBitmapMemory);
									m_imageRendering.Source = m_memory.WriteableBitmap;
									RenderOptions.SetBitmapScalingMode(m_imageRendering, BitmapScalingMode.LowQuality);

									// If SetVideoSize already gave a UI size, scaling is applied
									// again now that the Image and bitmap exist.
									if (m_videoSizeInUi.Width != 0 && m_videoSizeInUi.Height != 0)
									{
										SetScaling();
									}
									m_isInitializing = false;
								}
							};
			if (m_uiDispatcher.CheckAccess())
			{
				init();
				return;
			}
			// DataBind priority runs ahead of the Render-priority frame callbacks that are already
			// queued.
			m_uiDispatcher.BeginInvoke(DispatcherPriority.DataBind, init);
		}

		private bool RenderImageFirstPart(int rawWidth, int rawHeight, int viewableWidth, int viewableHeight, out bool stopsExecution)
		{
			stopsExecution = false;
			// While initializing, the frame is refused with false and the caller drops it.
			if (m_isInitializing)
			{
				// if is not initializing, cannot loose memory allocation, lock memory
				stopsExecution = true;
				return false;
			}
			
			// A change in the raw size, or missing or invalid memory, records the new sizes and
			// rescales; the frame still goes on to be rendered.
			if (rawWidth != RawVideoSize.Width ||
				rawHeight != RawVideoSize.Height ||
				m_memory == null || !m_memory.IsValid())
			{
				// Update properties that allow blackbarposition calculation
				RawVideoSize = new System.Drawing.Size(rawWidth, rawHeight);
				ViewableSize = new System.Drawing.Size(viewableWidth, viewableHeight);

				// Make sure video size is initialized in ui, otherwise calculation of black bars will be incorrect
				if (m_videoSizeInUi.Width != 0 && m_videoSizeInUi.Height != 0)
				{
					SetScaling();
				}
				return true;
			}
			
			// we do not want to stop this function 
			// if we have to initialize the bitmapmemory
			if ((m_videoSizeInUi.Width == 0 || m_videoSizeInUi.Height == 0) && m_additionnalRenderingSurfaces.Count == 0)
			{
				stopsExecution = true;
				return true;
			}

			// The previous frame is still queued on the dispatcher, so this one is dropped rather
			// than piling up behind it.
			if ( !m_lastFrameRendered ) 
			{
				stopsExecution = true;
				return true;
			}
			return true;
		}

		/// <summary>
		/// Sets the image scaling to windows system black bars.
		/// </summary>
		private void SetScaling()
		{
			// The letterbox is computed on the caller's thread under m_lock, and only the element
			// changes are posted to the UI thread.
			CalculateRealViewSize();

			m_uiDispatcher.BeginInvoke(new Action(() =>
			{
				// The Image is sized to viewable pixels, so the Viewbox scales from the viewable
				// frame size rather than the raw one.
				m_imageRendering.Width = ViewableSize.Width;
				m_imageRendering.Height = ViewableSize.Height;

				if (m_renderToContainer != null && m_scalingContainer != null)
				{
					// Adjust the renderer's width/height to the actual or resized video dimensions
					if (m_realVideoSizeInUi.Width != 0 && m_realVideoSizeInUi.Height != 0)
					{
						m_renderToContainer.Width = m_realVideoSizeInUi.Width;
						m_renderToContainer.Height = m_realVideoSizeInUi.Height;
					}
					m_scalingContainer.Margin = new Thickness(0, 0, 0, 0);
					m_scalingContainer.Width = m_realVideoSizeInUi.Width;
					m_scalingContainer.Height = m_realVideoSizeInUi.Height;
					// A saved zoom is re-applied against the new letterbox size so the same raw
					// region stays in view.
					if (m_currentViewWindow.HasValue)
					{
						// View window was set, we want to conserve it when video size changes.
						SetViewWindow(m_currentViewWindow.Value.Left, m_currentViewWindow.Value.Top, m_currentViewWindow.Value.Width, m_currentViewWindow.Value.Height);
					}
				}
			}));
		}

		/// <summary>
		/// Sets the new viewable size inside the renderer
		/// </summary>
		/// <param name="videoSize">Sets the size of the viewable video inside the renderer.</param>
		public void SetVideoSize(Size videoSize)
		{
			// Storing the size alone is enough to let the gate's rendering and scaling checks pass
			// once a frame has arrived.
			m_videoSizeInUi = videoSize;

			// Make sure rendered video has valid dimensions (not null or 0)
			if (ViewableSize.Width != 0
				&& ViewableSize.Height != 0)
			{
				SetScaling();
			}
		}

		/// <summary>
		/// Sets the view window of the Image showing in the renderer.
		/// </summary>
		/// <param name="left">The left.</param>
		/// <param name="top">The top.</param>
		/// <param name="width">The width.</param>
		/// <param name="height">The height.</param>
		public void SetViewWindow(int left, int top, int width, int height)
		{
			if (!m_uiDispatcher.CheckAccess())
			{
				// UI element can only be changed locally
				m_uiDispatcher.BeginInvoke(new Action(() => SetViewWindow(left, top, width, height)));
				return;
			}
			lock (m_lock)
			{
				// Empty windows and origins outside the raw frame are ignored, which leaves the
				// current zoom unchanged.
				if (width == 0
					|| height == 0
					|| top < 0
					|| top > RawVideoSize.Height
					|| left < 0
					|| left >= RawVideoSize.Width)
				{
					return;
				}
				CalculateRealViewSize();
				// For example, a 640x480 viewable size in an 800x600 letterbox gives rates of 0.8;
				// the window 160,120,320,240 becomes 200,150,400,300 in UI units.
				var scalingRateWidth = ViewableSize.Width / m_realVideoSizeInUi.Width;
				var scalingRateHeight = ViewableSize.Height / m_realVideoSizeInUi.Height;

				var tmpWidth = (int)(width / scalingRateWidth);
				var tmpHeight = (int)(height / scalingRateHeight);
				var tmpLeft = (int)(left / scalingRateWidth);
				var tmpTop = (int)(top / scalingRateHeight);

				//Hack to eliminate the case where the lay-outered viewable area is not accurate enough or the aspect ratio of the area is incorrect. 
				//All of these cases causes the tmpWidth or the height to equal to zero.
				if (tmpWidth <= 0)
					tmpWidth = 1;
				if (tmpHeight <= 0)
					tmpHeight = 1;

				// Continuing the example, 800 / 400 and 600 / 300 give a zoom of 2, so the Viewbox
				// becomes 1600x1200 with margin -400,-300 and shows only the chosen region.
				var scalingWidth = m_realVideoSizeInUi.Width / tmpWidth;
				var scalingHeight = m_realVideoSizeInUi.Height / tmpHeight;

				m_scalingContainer.Margin = new Thickness(-tmpLeft * scalingWidth, -tmpTop * scalingHeight, 0, 0);
				m_scalingContainer.Width = m_realVideoSizeInUi.Width * scalingWidth;
				m_scalingContainer.Height = m_realVideoSizeInUi.Height * scalingHeight;
				m_scalingContainer.UpdateLayout();
				// Stored in raw coordinates so SetScaling can re-apply it after a size change.
				m_currentViewWindow = new System.Drawing.Rectangle(left, top, width, height);
			}
		}

		/// <summary>
		/// Converts the YUV frame into the writeable bitmap on the UI thread
		/// and releases the frame buffer afterwards.
		/// </summary>
		/// <returns>Always true</returns>
		private bool WriteToWriteableBitmap( VideoFrameBuffer frameBuffer )
		{
			// The frame is marked pending before it is queued, which closes the gate; the method
			// returns at once without waiting for the UI thread.
			m_lastFrameRendered = false;
			m_uiDispatcher.BeginInvoke(DispatcherPriority.Render, new Action(() =>
			{
				try
				{
					// A null event means Dispose has run; the finally block below still releases
					// the frame.
					if(m_frameFinishedRendering == null) return; // Renderer has been disposed

					// A skipped frame reopens the gate too, so frames are taken again once
					// rendering is enabled.
					if (!m_isRendering)
					{
						m_lastFrameRendered = true;
						return;
					}

					// A rendered frame shows a panel that DisableRendering hid.
					if (m_renderToContainer.Visibility == Visibility.Hidden)
					{
						m_renderToContainer.Visibility = Visibility.Visible;
					}

					lock (m_lock)
					{
						if (m_memory != null && m_memory.WriteableBitmap != null)
						{
							// The event is raised on the UI thread once per session, while m_lock
							// is still held.
							if(m_sendFirstFrameReceived)
							{
								if (FirstFrameReceived != null)
								{
									FirstFrameReceived(this, EventArgs.Empty);
								}

								m_sendFirstFrameReceived = false;
							}
							// With a zero timeout, a bitmap that is already locked makes this
							// frame be skipped and the gate reopen.
							if (!m_memory.WriteableBitmap.TryLock(LockTimeoutDuration))
							{
								m_lastFrameRendered = true;
								return;
							}
							try
							{
							    var yuvFrame = (IYuvFrame)frameBuffer.VideoFrame;
							    // The destination size is width * height * 4 bytes; a 640x480
							    // frame gives 1,228,800.
							    int destSizeBytes = frameBuffer.VideoFrame.Size.Width*frameBuffer.VideoFrame.Size.Height*BytesPerPixel;
							    YuvToRgb.ConvertIYUVToRGBA32_AsmLut( yuvFrame.Y, yuvFrame.StrideY
															, yuvFrame.U, yuvFrame.V, yuvFrame.StrideUV
															, frameBuffer.VideoFrame.Size.Width
															, frameBuffer.VideoFrame.Size.Height
                                                            , yuvFrame.IsYuv422, m_memory.WriteableBitmap.BackBuffer, destSizeBytes);
							    // The dirty rectangle covers the frame from the top-left corner, so
							    // WPF redraws exactly the pixels just written.
							    var refreshRectangle = new Int32Rect(0, 0, frameBuffer.VideoFrame.Size.Width, frameBuffer.VideoFrame.Size.Height);
							    m_memory.WriteableBitmap.AddDirtyRect(refreshRectangle);
							}
							catch (AccessViolationException)
							{
							    //if asmLut fails, the frame is skipped.
							    //Note this can happen when resizing our view frequently.
							    m_lastFrameRendered = true;
							    return;
							}
							finally
							{
							    // Unlocked also when the conversion or the dirty rectangle throws, so the
							    // bitmap is not left locked.
							    m_memory.WriteableBitmap.Unlock();
							}

							// Mirror surfaces are pointed at the bitmap on every frame, so a
							// surface registered while frames are running picks it up without a
							// separate call.
							if (m_additionnalRenderingSurfaces.Count > 0)
							{
								// Set rendering surface (if not first image)
								var listOfSurfacesSourceToSetTo = m_additionnalRenderingSurfaces.Where(
																								   image =>
																								   image.Source == null ||
																								   image.Source != m_memory.WriteableBitmap);
								foreach (var image in listOfSurfacesSourceToSetTo)
								{
									image.Source = m_memory.WriteableBitmap;
								}
							}
						}
					}
						
					// The gate reopens so the next frame is accepted.
					m_lastFrameRendered = true;
				}
				catch(Exception ex) 
				{
					// A failure is logged and the gate still reopens, so one bad frame does not
					// stop all later frames.
					Logger.TraceWarning(ex, "An error happened while rendering a frame. Details: {0}", ex);
					m_lastFrameRendered = true;
				}
				finally
				{
					// The frame is always released here, because RenderImage handed its ownership
					// to this callback.
					if (frameBuffer.VideoFrame != null) frameBuffer.VideoFrame.Dispose();
					frameBuffer.Release();
				}
			}));
			// Returns true even when the callback later skips the frame.
			return true;
        }

		private unsafe bool WriteToWriteableBitmap( byte* pictureData, int dataSize )
		{
			// The gate flag and event are reset before queueing, so the wait below blocks until this
			// frame's callback signals it. exitAsynch is this frame's own: set once the producer stops
			// waiting, it tells a still-queued callback not to read the caller's pixel pointer.
			bool exitAsynch = false;
			m_lastFrameRendered = false;
			m_frameFinishedRendering.Reset();
			// Captured by the callback so FirstFrameReceived can be raised after the lock is
			// released and the waiting producer has been freed.
			bool invokeEvent = false;
			m_uiDispatcher.BeginInvoke(DispatcherPriority.Render, new Action(() =>
				{
					try
					{
                        if (m_memory == null || m_memory.WriteableBitmap == null)
                        {
                            m_lastFrameRendered = true;
                            // The waiting producer is freed at once, not after its one-second wait;
                            // the event is null once the renderer is disposed.
                            if (m_frameFinishedRendering != null) m_frameFinishedRendering.Set();
                            return;
                        }

					    // exitAsynch means the producer has already stopped waiting and
					    // returned, so the callback must not read its pixel pointer.
					    if (m_frameFinishedRendering == null 
						    || exitAsynch)
						{
							// Renderer has been disposed,
							m_lastFrameRendered = true;
							return;
						}
						try
						{
							if (m_isRendering)
							{
								if (m_renderToContainer.Visibility == Visibility.Hidden)
								{
									m_renderToContainer.Visibility = Visibility.Visible;
								}

								lock (m_lock)
								{
									if (m_memory != null && m_memory.WriteableBitmap != null)
									{
										if(m_sendFirstFrameReceived)
										{
											invokeEvent = true;

											m_sendFirstFrameReceived = false;
										}
										// The timeout flag is checked again under the lock,
										// because the producer may give up while the callback is
										// waiting for m_lock.
										if (exitAsynch
											|| !m_memory.WriteableBitmap.TryLock(LockTimeoutDurationForOmnicast))
										{
											m_lastFrameRendered = true;
											return;
										}
										try
										{
											try
											{
												// The smaller of dataSize and FrameSizeInBytes is copied,
												// so the copy reads no further than the caller's buffer and
												// writes no further than the back buffer.
												CopyUnManagedMemory(m_memory.WriteableBitmap.BackBuffer, new IntPtr(pictureData), Math.Min(dataSize, m_memory.FrameSizeInBytes));
											}
											catch (Exception)
											{
												// cannot kill this thread from here,
												// will be told to abort from the outside later
												m_lastFrameRendered = true;
												return;
											}
										}
										finally
										{
											// The dirty rectangle and unlock run even if the copy
											// threw, so the bitmap is never left locked.
											m_memory.WriteableBitmap.AddDirtyRect(m_memory.RefreshRectangle);
											m_memory.WriteableBitmap.Unlock();
										}
										
										// Runs on the UI thread under m_lock, pointing mirror
										// surfaces at the current bitmap.
										InternalSetAdditionnalRenderingSurfaceSource();
									}
								}
							}
							// Also when rendering is disabled, so the gate reopens for the frames after
							// this one.
							m_lastFrameRendered = true;
						}
						finally
						{
							// The event is set in a finally block, so once this try is reached the
							// waiting producer is freed on every path; but not once the producer has
							// given up, as the event then belongs to its next frame. Under m_lock, so
							// the producer cannot give up between the check and the Set.
							lock (m_lock)
							{
								if (!exitAsynch) m_frameFinishedRendering.Set();
							}
						}

						// The event is raised outside m_lock, after the producer has been freed.
						if(invokeEvent && FirstFrameReceived != null)
						{
							FirstFrameReceived(this, EventArgs.Empty);
						}
					}
					catch(Exception ex) 
					{
						Logger.TraceWarning(ex, "An error happened while rendering a frame. Details: {0}", ex);
						m_lastFrameRendered = true;
					}
				}));

			// block asynch writing to bitmap until ended, or until CancelCurrentFrameRendering
			// frees this thread; either way the callback is then told not to read pictureData,
			// which the caller may free once this returns.
			m_frameFinishedRendering.WaitOne(1000);
			lock (m_lock)
			{
				exitAsynch = true;
			}
			// Returns true whether the copy finished, timed out or was cancelled.
			return true;
		}

		#endregion
	}
}
