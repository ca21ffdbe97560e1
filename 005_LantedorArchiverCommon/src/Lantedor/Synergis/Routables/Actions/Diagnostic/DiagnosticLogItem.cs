/*
 * Lines of a diagnostic log, each holding a message, its Result severity and details, all set by
 * the constructor.
 */
namespace Lantedor.Synergis.Routables.Actions.Diagnostic
{
    /// <summary>
    /// Information is the default value, 0.
    /// </summary>
    public enum Result
    {
        Information,
        Warning,
        Error
    }

    /// <summary>
    /// One line of a diagnostic log.
    /// </summary>
    public class DiagnosticLogItem
    {
        public string Message { get; private set; }

        public Result Result { get; private set; }

        public string Details { get; private set; }

        public DiagnosticLogItem(string message, Result result, string details)
        {
            Message = message;
            Result = result;
            Details = details;
        }
    }
}
