using System;
using Lantedor.Diagnostics.Logging;

namespace Lantedor
{
    /// <summary>
    /// Raises events whose handler may be null (no subscriber).
    /// </summary>
    public static class EventHandlerExtensions
    {
        private static readonly ILogger s_logger = GlobalLogManager.GetClassLogger(typeof(EventHandlerExtensions));

        public static void Raise(this EventHandler handler, object sender, EventArgs e)
        {
            if (handler != null)
            {
                handler(sender, e);
            }
        }

        /// <summary>
        /// Calls each subscriber on its own: one that throws is logged and the others are still called.
        /// </summary>
        public static void RaiseWithExceptionHandling<T>(this EventHandler<T> handler, object sender, T e) where T : EventArgs
        {
            if (handler == null)
            {
                return;
            }
            foreach (EventHandler<T> subscriber in handler.GetInvocationList())
            {
                try
                {
                    subscriber(sender, e);
                }
                catch (Exception ex)
                {
                    s_logger.TraceWarning(ex, "An event handler failed.");
                }
            }
        }
    }
}
