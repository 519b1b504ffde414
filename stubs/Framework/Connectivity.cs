// Stand-in for the host application's framework: the connection types that the plug-in uses.
namespace Nokia.CareSuite.Connectivity
{
    using System;
    using System.Collections.ObjectModel;

    /// <summary>
    /// A connection that the host sees, and the phone on it, if any.
    /// </summary>
    public interface IConnection
    {
        string ConnectionId { get; }

        string ConnectionName { get; }

        /// <summary>
        /// Empty when no phone is connected or the phone is not identified.
        /// </summary>
        string ProductType { get; }

        string ProductName { get; }

        bool ProductConnected { get; }

        bool ProductIdentified { get; }
    }

    /// <summary>
    /// Holds the host's connections and tells when they come, change and go.
    /// </summary>
    public interface IConnectionManager
    {
        event EventHandler<ConnectionEventArgs> ConnectionAdded;

        event EventHandler<ConnectionEventArgs> ConnectionRemoved;

        event EventHandler<ConnectionEventArgs> ConnectionUpdated;

        ReadOnlyCollection<IConnection> GetAllConnections();

        /// <summary>
        /// Reads the connection's state again and raises ConnectionUpdated for it.
        /// </summary>
        void RefreshConnection(IConnection connection);
    }

    public class ConnectionEventArgs : EventArgs
    {
        public ConnectionEventArgs(IConnection connection)
        {
            this.Connection = connection;
        }

        public IConnection Connection { get; private set; }
    }
}
