// Stand-in for the host application: its action reporting, network mode and connection
// reservation services, which write what they receive as lines of text.
namespace Host
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using Nokia.CareSuite.MultiTools.ConnectionReservation;
    using Nokia.CareSuite.Net;
    using Nokia.CareSuite.Reporting.ActionReporting;

    /// <summary>
    /// Writes one line per report: status, feature, action, connection, message and the
    /// exception's message when there is one.
    /// </summary>
    public sealed class HostActionReporting : IActionReporting
    {
        private readonly TextWriter output;

        public HostActionReporting(TextWriter output)
        {
            this.output = output;
        }

        public void Send(ActionReport report)
        {
            this.output.WriteLine(
                "Report {0} | {1} | {2} | {3} {4} | {5}{6}",
                report.Status,
                report.FeatureName,
                report.Action,
                report.ConnectionId,
                report.ConnectionName,
                report.Message,
                report.Exception == null ? string.Empty : " | " + report.Exception.Message);
        }
    }

    public sealed class HostApplicationNetworkMode : IApplicationNetworkMode
    {
        public event EventHandler<ApplicationNetworkModeChangedEventArgs> CurrentModeChanged;

        public void ChangeMode()
        {
            EventHandler<ApplicationNetworkModeChangedEventArgs> handler = this.CurrentModeChanged;
            if (handler != null)
            {
                handler(this, new ApplicationNetworkModeChangedEventArgs());
            }
        }
    }

    /// <summary>
    /// Keeps the set of reserved connection ids and writes a line, with the set, for each call.
    /// </summary>
    public sealed class HostReservationManager : IReservationManager
    {
        private readonly TextWriter output;

        private readonly SortedSet<string> reserved = new SortedSet<string>();

        public HostReservationManager(TextWriter output)
        {
            this.output = output;
        }

        public void Reserve(string connectionId)
        {
            this.Change("Reserve", connectionId, true);
        }

        public void Release(string connectionId)
        {
            this.Change("Release", connectionId, false);
        }

        private void Change(string action, string connectionId, bool reserve)
        {
            lock (this.reserved)
            {
                if (reserve)
                {
                    this.reserved.Add(connectionId);
                }
                else
                {
                    this.reserved.Remove(connectionId);
                }

                this.output.WriteLine("{0} {1}; reserved: {2}", action, connectionId, string.Join(",", this.reserved));
            }
        }
    }
}
