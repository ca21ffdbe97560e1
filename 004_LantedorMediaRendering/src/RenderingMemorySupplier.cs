/*
 * Keeps one process-wide pool of rendering memories keyed by frame size, with all state guarded by
 * a single lock. GetMemory hands out a pooled entry of the requested size, or builds a new one,
 * and records it as used. ReleaseMemory moves it back to the free list for its size and clears its
 * picture, or disposes it. Released entries are also aged by a timer that ticks once a minute and
 * disposes any left unused for TimeToKeepMemory ticks. GetMemory must create a size's key before
 * ReleaseMemory or the timer look that key up.
 */
namespace Lantedor.Media.Rendering
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Threading;

    /// <summary>
    /// Supplier of <see cref="IRenderingMemory"/> objects.
    /// </summary>
    internal class RenderingMemorySupplier
    {
        /// <summary>
        /// Number of one-minute timer ticks a released memory may stay in the pool before it is
        /// disposed.
        /// </summary>
        private const int TimeToKeepMemory = 15;

        /// <summary>
        /// Free memories per frame size; a size's list stays in the dictionary even after it
        /// becomes empty.
        /// </summary>
        private static readonly Dictionary<Size, List<IRenderingMemory>> s_availableMemory;
        private static readonly object s_lock;
        /// <summary>
        /// Released memories being aged by the timer; GetMemory takes an entry off this list when
        /// it reuses it.
        /// </summary>
        private static readonly List<IRenderingMemory> s_memoryTimeCheck;
        private static readonly Timer s_timer;
        /// <summary>
        /// Memories handed out by GetMemory and not yet released; ReleaseMemory ignores anything
        /// not in this list.
        /// </summary>
        private static readonly List<IRenderingMemory> s_usedMemory;

        /// <summary>
        /// Initializes static members of the <see cref="RenderingMemorySupplier"/> class.
        /// </summary>
        static RenderingMemorySupplier()
        {
            s_lock = new object();
            s_usedMemory = new List<IRenderingMemory>();
            s_availableMemory = new Dictionary<Size, List<IRenderingMemory>>();
            s_memoryTimeCheck = new List<IRenderingMemory>();

            s_timer = new Timer(OnCleanMemoryCheck);
            // First tick comes one minute after class initialisation, then one every minute; the
            // static field keeps the timer alive for the life of the process.
            s_timer.Change(TimeSpan.FromMinutes(1), TimeSpan.FromMinutes(1));
        }

        private static void OnCleanMemoryCheck(object state)
        {
            lock (s_lock)
            {
                var unusedMemory = new List<IRenderingMemory>();

                // Keep memory used for 15 minutes then release it
                foreach (IRenderingMemory memory in s_memoryTimeCheck)
                {
                    // Each tick adds one minute, so an entry released just after a tick reaches 15
                    // and is disposed fifteen ticks later; reuse resets the count to 0.
                    memory.UnusedTimeInMinutes += 1;

                    if (memory.UnusedTimeInMinutes == TimeToKeepMemory)
                    {
                        unusedMemory.Add(memory);

                        List<IRenderingMemory> availableMemory;
                        // The key is expected to exist, because GetMemory created it for this size
                        // before the memory was handed out.
                        s_availableMemory.TryGetValue(memory.Size, out availableMemory);
                        availableMemory.Remove(memory);

                        unusedMemory.Add(memory);
                    }
                }

                // Disposal and removal run after the first loop, because removing from
                // s_memoryTimeCheck while enumerating it would throw.
                foreach (IRenderingMemory memory in unusedMemory)
                {
                    memory.Dispose();
                    s_memoryTimeCheck.Remove(memory);
                }
            }
        }

        /// <summary>
        /// Gets the memory of the <see cref="IRenderingMemory"/> to use.
        /// </summary>
        public static IRenderingMemory GetMemory(Size frameSize, RenderingMemoryType memoryType)
        {
            lock (s_lock)
            {
                // A zero width or height gets no memory, so callers must handle a null result.
                if (frameSize.Width == 0 || frameSize.Height == 0)
                {
                    return null;
                }

                List<IRenderingMemory> availableMemories;

                // The first request for a size creates its empty free list; that list is later
                // filled by ReleaseMemory.
                s_availableMemory.TryGetValue(frameSize, out availableMemories);
                if (availableMemories == null)
                {
                    availableMemories = new List<IRenderingMemory>();
                    s_availableMemory.Add(frameSize, availableMemories);
                }

                if (availableMemories.Count == 0)
                {
                    // Build new memory and add it to the used memory
                    IRenderingMemory memory;

                    // The memory type only matters when a new memory is built; a pooled entry of
                    // the same size is reused whatever type is requested.
                    switch (memoryType)
                    {
                        case RenderingMemoryType.InteropBitmapMemory:
                            memory = new InteropBitmapMemory(frameSize);
                            break;
                        case RenderingMemoryType.WriteableBitmapMemory:
                            memory = new WriteableBitmapMemory(frameSize);
                            break;
                        default:
                            // An unknown type throws while the lock is held; the empty list added
                            // above stays in the dictionary.
                            throw new ArgumentOutOfRangeException("memoryType");
                    }

                    s_usedMemory.Add(memory);
                    memory.UnusedTimeInMinutes = 0;
                    return memory;
                }
                else
                {
                    // Reuse takes the first free entry and resets its age, so the timer starts
                    // counting again only after its next release.
                    IRenderingMemory memory = availableMemories[0];
                    s_usedMemory.Add(memory);
                    memory.UnusedTimeInMinutes = 0;
                    availableMemories.Remove(memory);
                    s_memoryTimeCheck.Remove(memory);
                    return memory;
                }
            }
        }

        /// <summary>
        /// Releases the memory previously reserved with <see cref="GetMemory"/>.
        /// </summary>
        /// <param name="memory">Memory to release.</param>
        public static void ReleaseMemory(IRenderingMemory memory)
        {
            ReleaseMemory(memory, true);
        }

        /// <summary>
        /// Releases the memory previously reserved with <see cref="GetMemory"/>.
        /// </summary>
        /// <param name="memory">Memory to release.</param>
        /// <param name="releaseToPool">If true, memory is released to pool for next use, else the memory object is disposed.</param>
        public static void ReleaseMemory(IRenderingMemory memory, bool releaseToPool)
        {
            lock (s_lock)
            {
                // A memory never handed out by GetMemory, or already released, is ignored, so a
                // double release does nothing.
                if (!s_usedMemory.Contains(memory))
                {
                    return;
                }

                s_usedMemory.Remove(memory);

                if (releaseToPool)
                {
                    // Start tracking unused time to clean up
                    s_memoryTimeCheck.Add(memory);

                    // Return memory to free pool
                    List<IRenderingMemory> availableMemories;
                    // The size's list exists because GetMemory added it before this memory was
                    // handed out.
                    s_availableMemory.TryGetValue(memory.Size, out availableMemories);
                    availableMemories.Add(memory);
                    // The picture is cleared on return to the pool so the next user does not show
                    // the previous stream's last frame; ClearPicture may queue this work to the
                    // bitmap's dispatcher.
                    memory.ClearPicture();
                }
                else
                {
                    // Without pooling the memory is disposed at once and is never put on the
                    // time-check list.
                    memory.Dispose();
                }
            }
        }
    }
}
