/*
 * Carries one health report as a data contract: a context, a message, optional exception text, a
 * severity and an optional agent id. The static factories fix the severity, and the Error and
 * Warning overloads that take an exception turn it into text. An implicit conversion maps the
 * report onto a DiagnosticLogItem, so a report can be passed wherever a log item is expected.
 * AgentId stays Guid.Empty unless an overload taking agentId is used. Details stays null unless an
 * overload taking an exception is used.
 */
using System;
using System.Runtime.Serialization;
using Lantedor.Synergis.Common.Enumerations;
using Lantedor.Synergis.Routables.Actions.Diagnostic;

namespace Lantedor.Archiver.Common.HeathMonitoring
{
    [DataContract]
    public class HealthMessage
    {
        [DataMember]
        public Guid AgentId
        {
            get; set;
        }

        [DataMember]
        public string Context
        {
            get; set;
        }

        [DataMember]
        public string Details
        {
            get; set;
        }

        [DataMember]
        public string Message
        {
            get; set;
        }

        [DataMember]
        public DisplayStatus Severity
        {
            get; set;
        }

        /// <summary>
        /// Sets only Context and Message; Severity keeps the enum's default value and Details stays
        /// null until a factory's initializer sets them.
        /// </summary>
        public HealthMessage(string context, string message)
        {
            Context = context;
            Message = message;
        }

        public static HealthMessage Error(string context, string message, Exception exception)
        {
            // A null exception gives an empty Details instead of null, so every overload taking an
            // exception leaves Details non-null.
            return new HealthMessage(context, message) { Severity = DisplayStatus.Error, Details = exception != null ? exception.ToString() : string.Empty };
        }

        public static HealthMessage Error(string context, string message, Exception exception, Guid agentId)
        {
            return new HealthMessage(context, message) { Severity = DisplayStatus.Error, Details = exception != null ? exception.ToString() : string.Empty, AgentId = agentId};
        }

        public static HealthMessage NotVisible(string context, string message)
        {
            return new HealthMessage(context, message) { Severity = DisplayStatus.NotVisible };
        }

        public static HealthMessage Success(string context, string message)
        {
            return new HealthMessage(context, message) { Severity = DisplayStatus.Success };
        }

        public static HealthMessage Success(string context, string message, Guid agentId)
        {
            return new HealthMessage(context, message) { Severity = DisplayStatus.Success, AgentId = agentId };
        }

        public static HealthMessage Warning(string context, string message)
        {
            return new HealthMessage(context, message) { Severity = DisplayStatus.Warning };
        }

        public static HealthMessage Warning(string context, string message, Guid agentId)
        {
            return new HealthMessage(context, message) { Severity = DisplayStatus.Warning, AgentId = agentId};
        }

        public static HealthMessage Warning(string context, string message, Exception exception)
        {
            return new HealthMessage(context, message) { Severity = DisplayStatus.Warning, Details = exception != null ? exception.ToString() : string.Empty };
        }

        public static HealthMessage Warning(string context, string message, Exception exception, Guid agentId)
        {
            return new HealthMessage(context, message) { Severity = DisplayStatus.Warning, Details = exception != null ? exception.ToString() : string.Empty, AgentId = agentId};
        }

        public override string ToString()
        {
            // A null Context or Message is shown as <null>; Details and AgentId are left out of
            // the text.
            return String.Format("Context: {0}, Message: {1}, Severity: {2}", Context ?? "<null>", Message ?? "<null>", Severity);
        }

        public static implicit operator DiagnosticLogItem(HealthMessage healthMessage)
        {
            string logMessage = healthMessage.Message;
            string details = healthMessage.Details;
            // Starts at Information, so any severity not matched in the switch below still
            // converts to Information.
            Result logResult = Result.Information;

            switch (healthMessage.Severity)
            {
                // Error and Warning map one to one, while NotVisible and Success both become
                // Information, so the log item no longer tells those two apart.
                case DisplayStatus.Error:
                    logResult = Result.Error;
                    break;
                case DisplayStatus.Warning:
                    logResult = Result.Warning;
                    break;
                case DisplayStatus.NotVisible:
                case DisplayStatus.Success:
                    logResult = Result.Information;
                    break;
            }

            // Details is passed on unchanged and is null when the report came from the constructor
            // or from a factory without an exception.
            return new DiagnosticLogItem(logMessage, logResult, details);
        }
    }
}
