// Stand-in for the host application: its connection manager, with the connections and simulated
// phones that the host's commands create.
namespace Host
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using Nokia.CareSuite.Connectivity;
    using Nokia.CareSuite.PlugIns.ConnectivityMediaConstraintExtension;

    /// <summary>
    /// A simulated phone; its software version changes when an update succeeds.
    /// </summary>
    public sealed class SimulatedPhone
    {
        public SimulatedPhone(string productType, string softwareVersion, string productCode)
        {
            this.ProductType = productType;
            this.SoftwareVersion = softwareVersion;
            this.ProductCode = productCode;
            this.Connected = true;
        }

        /// <summary>
        /// Empty for a phone that is connected but not identified.
        /// </summary>
        public string ProductType { get; private set; }

        /// <summary>
        /// "-" for a phone whose software info cannot be read.
        /// </summary>
        public volatile string SoftwareVersion;

        public string ProductCode { get; private set; }

        /// <summary>
        /// Turns false when the phone is taken off its connection.
        /// </summary>
        public volatile bool Connected;
    }

    public sealed class HostConnection : IConnection, IMediaTypeProvider
    {
        public HostConnection(string connectionId)
        {
            this.ConnectionId = connectionId;
        }

        public string ConnectionId { get; private set; }

        public string ConnectionName
        {
            get { return string.Format("{0} ({1})", this.ConnectionId, this.MediaType); }
        }

        public string MediaType { get; internal set; }

        /// <summary>
        /// Null when no phone is on the connection.
        /// </summary>
        public SimulatedPhone Phone { get; internal set; }

        public string ProductType
        {
            get { return this.Phone == null ? string.Empty : this.Phone.ProductType; }
        }

        public string ProductName
        {
            get { return this.ProductType; }
        }

        public bool ProductConnected
        {
            get { return this.Phone != null; }
        }

        public bool ProductIdentified
        {
            get { return this.ProductType.Length > 0; }
        }
    }

    /// <summary>
    /// Holds the connections by id and raises the connection events for the changes made to them.
    /// </summary>
    public sealed class HostConnectionManager : IConnectionManager
    {
        private readonly Dictionary<string, HostConnection> connections = new Dictionary<string, HostConnection>();

        public event EventHandler<ConnectionEventArgs> ConnectionAdded;

        public event EventHandler<ConnectionEventArgs> ConnectionRemoved;

        public event EventHandler<ConnectionEventArgs> ConnectionUpdated;

        public ReadOnlyCollection<IConnection> GetAllConnections()
        {
            lock (this.connections)
            {
                return this.connections.Values.Cast<IConnection>().ToList().AsReadOnly();
            }
        }

        /// <summary>
        /// Raises ConnectionUpdated with the connection's current state; an id that is no longer
        /// held is ignored.
        /// </summary>
        public void RefreshConnection(IConnection connection)
        {
            HostConnection current;
            lock (this.connections)
            {
                this.connections.TryGetValue(connection.ConnectionId, out current);
            }

            if (current != null)
            {
                this.Raise(this.ConnectionUpdated, current);
            }
        }

        public void Add(string connectionId, string mediaType, SimulatedPhone phone)
        {
            HostConnection connection = new HostConnection(connectionId) { MediaType = mediaType, Phone = phone };
            lock (this.connections)
            {
                if (this.connections.ContainsKey(connectionId))
                {
                    throw new ArgumentException("connection " + connectionId + " exists already");
                }

                this.connections.Add(connectionId, connection);
            }

            this.Raise(this.ConnectionAdded, connection);
        }

        /// <summary>
        /// Puts another phone (or none) on the connection; the phone that was there is taken off.
        /// </summary>
        public void Update(string connectionId, string mediaType, SimulatedPhone phone)
        {
            HostConnection connection = this.Find(connectionId);
            Detach(connection);
            connection.MediaType = mediaType;
            connection.Phone = phone;
            this.Raise(this.ConnectionUpdated, connection);
        }

        public void Remove(string connectionId)
        {
            HostConnection connection = this.Find(connectionId);
            lock (this.connections)
            {
                this.connections.Remove(connectionId);
            }

            Detach(connection);
            this.Raise(this.ConnectionRemoved, connection);
        }

        private static void Detach(HostConnection connection)
        {
            if (connection.Phone != null)
            {
                connection.Phone.Connected = false;
            }
        }

        private void Raise(EventHandler<ConnectionEventArgs> handler, HostConnection connection)
        {
            if (handler != null)
            {
                handler(this, new ConnectionEventArgs(connection));
            }
        }

        private HostConnection Find(string connectionId)
        {
            lock (this.connections)
            {
                HostConnection connection;
                if (!this.connections.TryGetValue(connectionId, out connection))
                {
                    throw new ArgumentException("no connection " + connectionId);
                }

                return connection;
            }
        }
    }
}
