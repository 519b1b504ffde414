// Stand-in for the host application's framework: the host services that the page is handed
// (action reporting, network mode, connection reservation) and its trace.
namespace Nokia.CareSuite.Reporting.ActionReporting
{
    using System;

    public enum ActionStatus
    {
        Success,
        Fail
    }

    /// <summary>
    /// One action of a feature on a connection, as the host records it.
    /// </summary>
    public class ActionReport
    {
        public ActionReport(string featureName, string action, ActionStatus status, string connectionId, string connectionName, string message)
            : this(featureName, action, status, connectionId, connectionName, null, message)
        {
        }

        public ActionReport(string featureName, string action, ActionStatus status, string connectionId, string connectionName, Exception exception, string message)
        {
            this.FeatureName = featureName;
            this.Action = action;
            this.Status = status;
            this.ConnectionId = connectionId;
            this.ConnectionName = connectionName;
            this.Exception = exception;
            this.Message = message;
        }

        public string FeatureName { get; private set; }

        public string Action { get; private set; }

        public ActionStatus Status { get; private set; }

        public string ConnectionId { get; private set; }

        public string ConnectionName { get; private set; }

        public Exception Exception { get; private set; }

        public string Message { get; private set; }
    }

    public interface IActionReporting
    {
        void Send(ActionReport report);
    }
}

namespace Nokia.CareSuite.Net
{
    using System;

    public class ApplicationNetworkModeChangedEventArgs : EventArgs
    {
    }

    /// <summary>
    /// The host's network mode; the page reads all phones again when it changes.
    /// </summary>
    public interface IApplicationNetworkMode
    {
        event EventHandler<ApplicationNetworkModeChangedEventArgs> CurrentModeChanged;
    }
}

namespace Nokia.CareSuite.MultiTools.ConnectionReservation
{
    /// <summary>
    /// Keeps other tools off a connection while a feature works on it.
    /// </summary>
    public interface IReservationManager
    {
        void Reserve(string connectionId);

        void Release(string connectionId);
    }
}

namespace Nokia.CareSuite.Diagnostics
{
    using System;
    using System.Globalization;

    /// <summary>
    /// Writes trace lines, with their level and the tracing type, to the console.
    /// </summary>
    public static class Tracer<T>
    {
        public static void WriteVerbose(string format, params object[] args)
        {
            Write("Verbose", format, args);
        }

        public static void WriteInformation(string format, params object[] args)
        {
            Write("Information", format, args);
        }

        public static void WriteWarning(string format, params object[] args)
        {
            Write("Warning", format, args);
        }

        private static void Write(string level, string format, object[] args)
        {
            Console.WriteLine("[{0}] {1}: {2}", level, typeof(T).Name, string.Format(CultureInfo.InvariantCulture, format, args));
        }
    }
}
