/*
 * Keeps a per-connection view of attached devices for a multi-device software update screen,
 * turning connection manager events into list-item events and running at most one software update
 * per connection id. When a connection appears or changes, the model builds a list item first. For
 * a connected, supported product it then starts an asynchronous product info read, whose
 * completion stores the info and preselects the first available version. StartSoftwareUpdate
 * registers the connection as flashing, hooks the update's events, reserves the connection and
 * starts the update; the completion handler undoes the registration, reports, releases the
 * reservation and forwards the result. The three dictionaries are read and written only under one
 * lock, and connection events arrive only between Activate and Deactivate.
 */
namespace Nokia.CareSuite.PlugIns.MultiSoftwareUpdate
{
  using System;
  using System.Collections.Concurrent;
  using System.Collections.Generic;
  using System.Collections.ObjectModel;
  using System.Globalization;
  using System.Linq;
  using System.Windows.Forms;
  using Nokia.CareSuite.Configuration;
  using Nokia.CareSuite.Connectivity;
  using Nokia.CareSuite.Diagnostics;
  using Nokia.CareSuite.MultiTools.ConnectionReservation;
  using Nokia.CareSuite.MultiTools.Primitives;
  using Nokia.CareSuite.Net;
  using Nokia.CareSuite.PlugIns.ConnectivityMediaConstraintExtension;
  using Nokia.CareSuite.Reporting.ActionReporting;

  /// <summary>
  /// Model class for MultiSoftwareUpdate.
  /// </summary>
  internal sealed class MultiSoftwareUpdateModel : IMultiSoftwareUpdateModel
  {
    private readonly IConnectionManager connectionManager;

    private readonly IProductConfiguration productConfiguration;

    private readonly IActionReporting reporting;

    private readonly IApplicationNetworkMode applicationNetworkMode;

    /// <summary>
    /// A connection is reserved while a queued refresh runs and while an update runs. The
    /// reservation is released in a finally block or in HandleSoftwareUpdateCompleted.
    /// </summary>
    private readonly IReservationManager reservationManager;

    /// <summary>
    /// Read from the view's FeatureAttribute in the constructor; FeatureSupported looks this name
    /// up in each product's feature configuration.
    /// </summary>
    private readonly string featureName;

    /// <summary>
    /// Connection ids are compared case-insensitively here and in the other dictionaries, so ids
    /// that differ only in case share one entry. HandleSoftwareUpdateCompleted uses the same rule
    /// when matching ids.
    /// </summary>
    private readonly Dictionary<string, string> selectedSoftwareInfos = new Dictionary<string, string>(16, StringComparer.OrdinalIgnoreCase);

    /// <summary>
    /// Holds the last product info read for each connection, including a null result. A stored null
    /// counts as read but makes CanStartSoftwareUpdate return false. Entries are overwritten and
    /// never removed in this class.
    /// </summary>
    private readonly Dictionary<string, IProductInfo> productInfos = new Dictionary<string, IProductInfo>(16, StringComparer.OrdinalIgnoreCase);

    /// <summary>
    /// The lock is reentrant. The ongoing-update rejection in StartSoftwareUpdate depends on this,
    /// because it calls HandleSoftwareUpdateCompleted, which takes the lock again, while still
    /// holding it.
    /// </summary>
    private readonly object locker = new object();

    /// <summary>
    /// Supplies the ISoftwareUpdate and IProductInfoReader for each connection. AddSupport casts it
    /// to MultiSoftwareUpdateContainer, so that call needs the concrete container the public
    /// constructor creates.
    /// </summary>
    private IMultiSoftwareUpdate multiSoftwareUpdateContainer;

    private ISystemHelper systemHelper;

    /// <summary>
    /// An entry exists from the moment StartSoftwareUpdate accepts a connection until a completion
    /// raised by that update removes it. While it exists, a second start is refused and the added,
    /// removed and updated handlers skip the connection.
    /// </summary>
    private Dictionary<string, ISoftwareUpdate> connectionsWithOnGoingFlashing = new Dictionary<string, ISoftwareUpdate>(16, StringComparer.OrdinalIgnoreCase);

    public MultiSoftwareUpdateModel(
      IConnectionManager connectionManager,
      IProductConfiguration productConfiguration,
      IActionReporting reporting,
      IApplicationNetworkMode applicationNetworkMode,
      IReservationManager reservationManager)
      : this(connectionManager, productConfiguration, reporting, applicationNetworkMode, reservationManager, new MultiSoftwareUpdateContainer(productConfiguration), new SystemHelper())
    {
    }

    /// <summary>
    /// Only the first four dependencies are checked for null; the reservation manager, container
    /// and helper are stored as given.
    /// </summary>
    internal MultiSoftwareUpdateModel(IConnectionManager connectionManager, IProductConfiguration productConfiguration, IActionReporting reporting, IApplicationNetworkMode applicationNetworkMode, IReservationManager reservationManager, IMultiSoftwareUpdate multiSoftwareUpdateContainer, ISystemHelper systemHelper)
    {
      if (connectionManager == null)
      {
        throw new ArgumentNullException("connectionManager");
      }

      if (productConfiguration == null)
      {
        throw new ArgumentNullException("productConfiguration");
      }

      if (reporting == null)
      {
        throw new ArgumentNullException("reporting");
      }

      if (applicationNetworkMode == null)
      {
        throw new ArgumentNullException("applicationNetworkMode");
      }

      this.connectionManager = connectionManager;
      this.productConfiguration = productConfiguration;
      this.reporting = reporting;
      this.applicationNetworkMode = applicationNetworkMode;
      this.reservationManager = reservationManager;
      this.multiSoftwareUpdateContainer = multiSoftwareUpdateContainer;
      this.systemHelper = systemHelper;

      // MultiSoftwareUpdateView must carry a FeatureAttribute, since its FeatureName is
      // dereferenced immediately.
      FeatureAttribute featureAttribute = (FeatureAttribute)Attribute.GetCustomAttribute(typeof(MultiSoftwareUpdateView), typeof(FeatureAttribute));
      this.featureName = featureAttribute.FeatureName;
    }

    public event EventHandler<ConnectionListItemEventArgs> ConnectionListItemAdded;

    public event EventHandler<ConnectionListItemEventArgs> ConnectionListItemRemoved;

    public event EventHandler<ConnectionListItemEventArgs> ConnectionListItemUpdated;

    /// <summary>
    /// ProgressChanged and the three interaction events are raised with the software update as
    /// sender, not this model, because the forwarding handlers pass their sender through.
    /// </summary>
    public event EventHandler<FlashingProgressEventArgs> ProgressChanged;

    public event EventHandler<UserInteractionEventArgs> UserInteractionRequested;

    public event EventHandler<AdvancedUserInteractionEventArgs> AdvancedUserInteractionRequested;

    public event EventHandler<InputUserInteractionEventArgs> InputUserInteractionRequested;

    /// <summary>
    /// Raised both for real completions and for rejected starts. For a start rejected because the
    /// connection has no adaptation, the sender is this model.
    /// </summary>
    public event EventHandler<FlashingCompletedEventArgs> SoftwareUpdateCompleted;

    public ReadOnlyCollection<ConnectionListItem> InitializeAllConnectionListItems()
    {
      // Each list item is built before its product info read starts, so items carry no product
      // info. Read results arrive later as ConnectionListItemUpdated events, not in the returned
      // collection.
      List<ConnectionListItem> connectionListItems = new List<ConnectionListItem>();
      foreach (IConnection connection in this.connectionManager.GetAllConnections())
      {
        ConnectionListItem connectionListItem = this.CreateConnectionListItem(connection);
        this.ReadProductSoftwareInformations(connection);
        connectionListItems.Add(connectionListItem);
      }

      return connectionListItems.AsReadOnly();
    }

    public ReadOnlyCollection<IConnection> GetAllConnection()
    {
      return this.connectionManager.GetAllConnections();
    }

    public void RefreshConnection(IConnection connection)
    {
      // The work runs on a queued work item, with the connection passed as state.
      this.systemHelper.QueueWorkItem(delegate(object state)
      {
        IConnection refreshedConnection = (IConnection)state;
        // The reservation is taken before the "refreshing" item is raised and is released in
        // finally, so a throwing refresh still frees it. The success report is sent only when
        // RefreshConnection returns normally.
        this.reservationManager.Reserve(refreshedConnection.ConnectionId);
        this.OnConnectionListItemUpdated(new ConnectionListItemEventArgs(new ConnectionListItem(connection, Properties.Resources.ProductInfo_Refreshing, new StatusEntry(StatusType.Empty), null, this.FeatureSupported(connection), false)));
        try
        {
          this.connectionManager.RefreshConnection(refreshedConnection);
          this.reporting.Send(new ActionReport(Properties.Resources.Report_FeatureName_MultiSoftwareUpdate, "Refresh", ActionStatus.Success, refreshedConnection.ConnectionId, refreshedConnection.ConnectionName, "Refresh completed"));
        }
        finally
        {
          this.reservationManager.Release(refreshedConnection.ConnectionId);
        }
      }, connection);
    }

    public void StartSoftwareUpdate(IConnection connection)
    {
      ISoftwareUpdate softwareUpdate = this.multiSoftwareUpdateContainer.GetSoftwareUpdate(connection);

      // With no adaptation, the connection was never registered, so HandleSoftwareUpdateCompleted
      // runs its full path. That path sends a fail report, releases the reservation, refreshes the
      // connection and raises SoftwareUpdateCompleted with the error.
      if (softwareUpdate == null)
      {
        Tracer<MultiSoftwareUpdateModel>.WriteWarning("Connection {0} has no adaptation of software update", connection.ConnectionId);
        this.HandleSoftwareUpdateCompleted(this, new FlashingCompletedEventArgs(connection, new Exception(string.Format("Connection {0} has no adaptation of software update", connection.ConnectionId))));
        return;
      }

      // The check and the add happen under one lock, so two concurrent starts for the same id
      // cannot both pass.
      lock (this.locker)
      {
        if (this.connectionsWithOnGoingFlashing.ContainsKey(connection.ConnectionId))
        {
          Tracer<MultiSoftwareUpdateModel>.WriteWarning("Connection {0} has software update ongoing", connection.ConnectionId);
          // Because the entry exists and the sender is this model, HandleSoftwareUpdateCompleted
          // returns right after tracing. The running update is untouched, and no completion event
          // is raised for the refused start.
          this.HandleSoftwareUpdateCompleted(this, new FlashingCompletedEventArgs(connection, new Exception(string.Format("Connection {0} has software update ongoing", connection.ConnectionId))));
          return;
        }

        this.connectionsWithOnGoingFlashing.Add(connection.ConnectionId, softwareUpdate);
      }

      // Handlers are attached after registration and before Start, so events raised during Start
      // are already forwarded.
      softwareUpdate.OnProgress += this.HandleSoftwareUpdateProgress;
      softwareUpdate.OnCompleted += this.HandleSoftwareUpdateCompleted;
      softwareUpdate.OnUserInteraction += this.HandleSoftwareUpdateUserInteraction;

      if (softwareUpdate is IAdvancedUserInteraction)
      {
        ((IAdvancedUserInteraction)softwareUpdate).OnAdvancedUserInteraction += this.HandleSoftwareUpdateAdvancedUserInteraction;
      }

      IInputUserInteraction softwareUpdateInputUserInteraction = softwareUpdate as IInputUserInteraction;
      if (softwareUpdateInputUserInteraction != null)
      {
        softwareUpdateInputUserInteraction.OnInputUserInteraction += this.HandleSoftwareUpdateInputUserInteraction;
      }

      // This reservation is released in HandleSoftwareUpdateCompleted once the update reports
      // completion.
      this.reservationManager.Reserve(connection.ConnectionId);

      // The selected version may be null if none was ever set. GetSelectedSoftwareInfo returns
      // null in that case rather than throwing.
      softwareUpdate.Start(GetSelectedSoftwareInfo(connection.ConnectionId));
    }

    public void SetSelectedSoftwareInfo(IConnection connection, string selectedSoftwareInfo)
    {
      if (connection == null)
      {
        throw new ArgumentException(Properties.Resources.ArgumentException_ConnectionIdCannotBeNullNorEmpty, "connection");
      }

      lock (this.locker)
      {
        // Any value, null or empty included, is stored and overwrites earlier choices, including
        // the first version preselected after a product info read. An empty value makes
        // CanStartSoftwareUpdate return false.
        this.selectedSoftwareInfos[connection.ConnectionId] = selectedSoftwareInfo;
      }
    }

    public void HandleUserInteractionResponse(IConnection connection, bool continueAction)
    {
      lock (this.locker)
      {
        ISoftwareUpdate softwareUpdate;
        // A response for a connection with no running update is dropped without a trace. The
        // update's SetUserInteraction runs while this lock is held.
        if (this.connectionsWithOnGoingFlashing.TryGetValue(connection.ConnectionId, out softwareUpdate))
        {
          Tracer<MultiSoftwareUpdateModel>.WriteInformation("User interaction for connection {0} returned '{1}'.", connection.ConnectionId, continueAction);
          softwareUpdate.SetUserInteraction(continueAction);
        }
      }
    }

    void IMultiSoftwareUpdateModel.HandleAdvancedUserInteractionResponse(IConnection connection, DialogResult result)
    {
      lock (this.locker)
      {
        ISoftwareUpdate softwareUpdate;
        // TryGetValue leaves null when the id is missing, and the is-test is false for null. A
        // missing entry and an update without advanced interaction are therefore both ignored.
        this.connectionsWithOnGoingFlashing.TryGetValue(connection.ConnectionId, out softwareUpdate);
        if (softwareUpdate is IAdvancedUserInteraction)
        {
          Tracer<MultiSoftwareUpdateModel>.WriteInformation("Advanced user interaction for connection {0} returned '{1}'.", connection.ConnectionId, result);
          ((IAdvancedUserInteraction)softwareUpdate).SetAdvancedUserInteraction(result);
        }
      }
    }

    void IMultiSoftwareUpdateModel.HandleInputUserInteractionResponse(IConnection connection, DialogResult result, string resultValue)
    {
      lock (this.locker)
      {
        ISoftwareUpdate softwareUpdate;
        // As in the advanced case, a missing entry or an update lacking IInputUserInteraction
        // causes the response to be ignored.
        this.connectionsWithOnGoingFlashing.TryGetValue(connection.ConnectionId, out softwareUpdate);
        if (softwareUpdate is IInputUserInteraction)
        {
          Tracer<MultiSoftwareUpdateModel>.WriteInformation("Input user interaction for connection {0} returned '{1}' '{2}'.", connection.ConnectionId, result, resultValue);
          ((IInputUserInteraction)softwareUpdate).SetInputUserInteraction(result, resultValue);
        }
      }
    }

    /// <summary>
    /// An update can start only if no update is running on the connection, product info was read
    /// and is not null, its status is UpToDate or OutOfDate, and a non-empty software version is
    /// selected.
    /// </summary>
    public bool CanStartSoftwareUpdate(IConnection connection)
    {
      lock (this.locker)
      {
        string connectionId = connection.ConnectionId;

        if (this.connectionsWithOnGoingFlashing.ContainsKey(connectionId))
        {
          return false;
        }

        if (this.productInfos.ContainsKey(connectionId))
        {
          // Example: a successful read with versions ["A", "B"] stores the info and selects "A".
          // With status OutOfDate and no update running, the method returns true.
          IProductInfo productInfo = this.productInfos[connectionId];

          if (productInfo != null)
          {
            if (productInfo.Status == SoftwareStatus.UpToDate || productInfo.Status == SoftwareStatus.OutOfDate)
            {
              if (this.selectedSoftwareInfos.ContainsKey(connectionId) && !string.IsNullOrEmpty(this.selectedSoftwareInfos[connectionId]))
              {
                return true;
              }
            }
          }
        }
      }

      return false;
    }

    public void AddSupport(IProductAdaptation adaptation, IMultiSoftwareUpdate multiSoftwareUpdate)
    {
      ((MultiSoftwareUpdateContainer)this.multiSoftwareUpdateContainer).AddSupport(adaptation, multiSoftwareUpdate);
    }

    public string GetSelectedSoftwareInfo(string connectionId)
    {
      // Null or empty ids throw. An id with no stored selection yields null.
      if (string.IsNullOrEmpty(connectionId))
      {
        throw new ArgumentException(Properties.Resources.ArgumentException_ConnectionIdCannotBeNullNorEmpty, "connectionId");
      }

      string selectedSoftware;
      lock (this.locker)
      {
        selectedSoftware = this.selectedSoftwareInfos.ContainsKey(connectionId) ? this.selectedSoftwareInfos[connectionId] : null;
      }

      return selectedSoftware;
    }

    void IMultiSoftwareUpdateModel.Activate()
    {
      // Each Activate adds one more subscription per event and Deactivate removes one. Unpaired
      // calls therefore deliver events twice or leave handlers attached.
      this.connectionManager.ConnectionAdded += this.HandleConnectionManagerConnectionAdded;
      this.connectionManager.ConnectionRemoved += this.HandleConnectionManagerConnectionRemoved;
      this.connectionManager.ConnectionUpdated += this.HandleConnectionManagerConnectionUpdated;
      this.applicationNetworkMode.CurrentModeChanged += this.HandleCurrentModeChanged;
    }

    void IMultiSoftwareUpdateModel.Deactivate()
    {
      this.connectionManager.ConnectionAdded -= this.HandleConnectionManagerConnectionAdded;
      this.connectionManager.ConnectionRemoved -= this.HandleConnectionManagerConnectionRemoved;
      this.connectionManager.ConnectionUpdated -= this.HandleConnectionManagerConnectionUpdated;
      this.applicationNetworkMode.CurrentModeChanged -= this.HandleCurrentModeChanged;
    }

    internal void HandleProductInfoReadingCompleted(object sender, ProductInfoReadCompletedEventArgs e)
    {
      ConnectionListItem connectionListItem = CreateConnectionListItem(e.Connection, e.ProductInfo, e.Error);

      // If the product has disconnected by the time the read completes, the result is discarded:
      // nothing is stored, no item is raised and no report is sent.
      if (e.Connection.ProductConnected)
      {
        lock (this.locker)
        {
          // The info is stored even when it is null or the read failed. The first available
          // version then replaces any earlier selection.
          this.productInfos[e.Connection.ConnectionId] = e.ProductInfo;
          if (e.ProductInfo != null && e.ProductInfo.AvailableSoftwareVersions.Count > 0)
          {
            this.selectedSoftwareInfos[e.Connection.ConnectionId] = e.ProductInfo.AvailableSoftwareVersions[0];
          }
        }

        this.OnConnectionListItemUpdated(new ConnectionListItemEventArgs(connectionListItem));
        this.SendProductInfoReport(e.Connection, e.ProductInfo, e.Error);
      }
    }

    private void HandleCurrentModeChanged(object sender, ApplicationNetworkModeChangedEventArgs e)
    {
      // Unlike RefreshConnection, this refreshes synchronously on the raising thread, with no
      // reservation and no report. Connections without a connected product are skipped.
      foreach (IConnection connection in this.connectionManager.GetAllConnections())
      {
        if (connection.ProductConnected)
        {
          this.connectionManager.RefreshConnection(connection);
        }
      }
    }

    private ConnectionListItem CreateConnectionListItem(IConnection connection)
    {
      string productDescription = this.GetProductDescription(connection);
      // These items carry no product info or feature flag; the status is Product when a product is
      // connected, otherwise Empty.
      StatusEntry statusEntry = new StatusEntry(connection.ProductConnected ? StatusType.Product : StatusType.Empty);

      return new ConnectionListItem(connection, productDescription, statusEntry);
    }

    private ConnectionListItem CreateConnectionListItem(IConnection connection, IProductInfo productInfo, Exception exception)
    {
      string productDescription = this.GetProductDescription(connection);
      bool featureSupported = this.FeatureSupported(connection);
      StatusEntry statusEntry;
      // A read error gives a Warning status carrying the exception message. On success the status
      // is Product, with empty text when the feature is supported and "Feature not supported"
      // otherwise.
      if (exception == null)
      {
        statusEntry = new StatusEntry(StatusType.Product, false, featureSupported ? string.Empty : "Feature not supported");
      }
      else
      {
        statusEntry = new StatusEntry(StatusType.Warning, false, exception.Message);
      }

      return new ConnectionListItem(connection, productDescription, statusEntry, productInfo, featureSupported);
    }

    private bool FeatureSupported(IConnection connection)
    {
      // There are three gates: an identified product with a type, the feature enabled for that
      // type, and, for connections exposing a media type, that media being allowed by the
      // "Software Update" constraint. Connections without IMediaTypeProvider pass the last gate.
      if (!connection.ProductIdentified || string.IsNullOrEmpty(connection.ProductType))
      {
        return false;
      }

      IFeatureSupportConfiguration featureSupport = this.productConfiguration.GetFeatureSupportConfiguration(connection.ProductType, string.Empty, string.Empty);
      if (!featureSupport.IsFeatureSupported(this.featureName))
      {
        return false;
      }

      IMediaTypeProvider mediaTypeProvider = connection as IMediaTypeProvider;
      if (mediaTypeProvider != null)
      {
        ConnectivityMediaConstraint constraint = featureSupport.Read<ConnectivityMediaConstraint>("Software Update");
        return constraint.IsMediaSupported(mediaTypeProvider.MediaType);
      }

      return true;
    }

    private string GetProductDescription(IConnection connection)
    {
      string productDescription;
      if (connection.ProductConnected)
      {
        if (!string.IsNullOrEmpty(connection.ProductType))
        {
          IProductSupportInfo productInfo = this.productConfiguration.GetProductSupport(connection.ProductType, string.Empty, string.Empty);
          if (productInfo.IsProductSupported)
          {
            // Example: a supported type "T1" whose model name is "M" gives "T1 M". An unsupported
            // type gives "T1" followed by the not-supported resource text.
            productDescription = string.Format(CultureInfo.CurrentUICulture, "{0} {1}", connection.ProductType, productInfo.ModelName);
          }
          else
          {
            productDescription = string.Format(CultureInfo.CurrentCulture, "{0} {1}", connection.ProductType, Properties.Resources.ProductInfo_NotSupported);
          }
        }
        else
        {
          productDescription = Properties.Resources.ProductInfo_UnknownProduct;
        }
      }
      else
      {
        productDescription = Properties.Resources.ProductInfo_NotConnected;
      }

      return productDescription;
    }

    private void HandleConnectionManagerConnectionAdded(object sender, ConnectionEventArgs e)
    {
      lock (this.locker)
      {
        // While the connection is flashing, the event is skipped entirely: no list item is raised
        // and no product info read starts.
        if (this.connectionsWithOnGoingFlashing.ContainsKey(e.Connection.ConnectionId))
        {
          Tracer<MultiSoftwareUpdateModel>.WriteVerbose("Connection Added. Product refurbish {0} {1} is ongoing.", e.Connection.ConnectionName, e.Connection.ConnectionId);
          return;
        }
      }

      Tracer<MultiSoftwareUpdateModel>.WriteInformation("ConnectionAdded event received from ConnectionManager. Connection: {0} {1}.", e.Connection.ConnectionName, e.Connection.ConnectionId);
      ConnectionListItem connectionListItem = this.CreateConnectionListItem(e.Connection);
      // The added event is raised before the read starts, so the read's later updated event
      // follows the add.
      this.OnConnectionListItemAdded(new ConnectionListItemEventArgs(connectionListItem));
      this.ReadProductSoftwareInformations(e.Connection);
    }

    private void HandleConnectionManagerConnectionRemoved(object sender, ConnectionEventArgs e)
    {
      lock (this.locker)
      {
        // A removal during an update is skipped here. HandleSoftwareUpdateCompleted later checks
        // whether the connection still exists and replays this handler if it does not.
        if (this.connectionsWithOnGoingFlashing.ContainsKey(e.Connection.ConnectionId))
        {
          Tracer<MultiSoftwareUpdateModel>.WriteVerbose("Connection Added. Product refurbish {0} {1} is ongoing.", e.Connection.ConnectionName, e.Connection.ConnectionId);
          return;
        }
      }

      Tracer<MultiSoftwareUpdateModel>.WriteInformation("ConnectionRemoved event received from ConnectionManager. Connection: {0} {1}.", e.Connection.ConnectionName, e.Connection.ConnectionId);
      // The removed item carries an empty description and a null status; listeners identify it by
      // its connection.
      ConnectionListItem connectionListItem = new ConnectionListItem(e.Connection, string.Empty, null);
      this.OnConnectionListItemRemoved(new ConnectionListItemEventArgs(connectionListItem));
    }

    private void HandleConnectionManagerConnectionUpdated(object sender, ConnectionEventArgs e)
    {
      lock (this.locker)
      {
        // As with added connections, updates for a flashing connection are ignored, so its list
        // item stays as it was until the update completes.
        if (this.connectionsWithOnGoingFlashing.ContainsKey(e.Connection.ConnectionId))
        {
          Tracer<MultiSoftwareUpdateModel>.WriteVerbose("Connection Added. Product refurbish {0} {1} is ongoing.", e.Connection.ConnectionName, e.Connection.ConnectionId);
          return;
        }
      }

      Tracer<MultiSoftwareUpdateModel>.WriteInformation("ConnectionUpdated event received from ConnectionManager. Connection: {0} {1}.", e.Connection.ConnectionName, e.Connection.ConnectionId);
      ConnectionListItem connectionListItem = this.CreateConnectionListItem(e.Connection);
      this.OnConnectionListItemUpdated(new ConnectionListItemEventArgs(connectionListItem));
      this.ReadProductSoftwareInformations(e.Connection);
    }

    private void ReadProductSoftwareInformations(IConnection connection)
    {
      // The identified report is sent for any connected product with a type, supported or not. A
      // read starts only for supported products for which the container returns a reader.
      if (connection.ProductConnected && !string.IsNullOrEmpty(connection.ProductType))
      {
        this.SendProductIdentifiedReport(connection);

        IProductSupportInfo productInfo = this.productConfiguration.GetProductSupport(connection.ProductType, string.Empty, string.Empty);

        if (productInfo.IsProductSupported)
        {
          IProductInfoReader productInfoReader = this.multiSoftwareUpdateContainer.GetProductInfoReader(connection);
          if (productInfoReader != null)
          {
            // The completion handler is attached before ReadAsync, so a read that finishes quickly
            // is still handled.
            productInfoReader.ProductInfoReadCompleted += this.HandleProductInfoReadingCompleted;
            productInfoReader.ReadAsync();
          }
        }
      }
    }

    private void OnConnectionListItemAdded(ConnectionListItemEventArgs e)
    {
      // The delegate is copied to a local before the null test, so an unsubscribe on another
      // thread between the test and the call cannot null it.
      EventHandler<ConnectionListItemEventArgs> handler = this.ConnectionListItemAdded;
      if (handler != null)
      {
        handler(this, e);
      }
    }

    private void OnConnectionListItemRemoved(ConnectionListItemEventArgs e)
    {
      EventHandler<ConnectionListItemEventArgs> handler = this.ConnectionListItemRemoved;
      if (handler != null)
      {
        handler(this, e);
      }
    }

    private void OnConnectionListItemUpdated(ConnectionListItemEventArgs e)
    {
      EventHandler<ConnectionListItemEventArgs> handler = this.ConnectionListItemUpdated;
      if (handler != null)
      {
        handler(this, e);
      }
    }

    private void HandleSoftwareUpdateProgress(object sender, FlashingProgressEventArgs e)
    {
      // The sender is passed through unchanged, so listeners receive the update object that
      // reported progress.
      EventHandler<FlashingProgressEventArgs> handler = this.ProgressChanged;
      if (handler != null)
      {
        handler(sender, e);
      }
    }

    private void HandleSoftwareUpdateUserInteraction(object sender, UserInteractionEventArgs e)
    {
      Tracer<MultiSoftwareUpdateModel>.WriteInformation("User interaction request received on connection {0}.", e.Connection.ConnectionId);
      EventHandler<UserInteractionEventArgs> handler = this.UserInteractionRequested;
      if (handler != null)
      {
        handler(sender, e);
      }
    }

    private void HandleSoftwareUpdateAdvancedUserInteraction(object sender, AdvancedUserInteractionEventArgs e)
    {
      Tracer<MultiSoftwareUpdateModel>.WriteInformation("Advanced user interaction request received on connection {0}.", e.Connection.ConnectionId);
      EventHandler<AdvancedUserInteractionEventArgs> handler = this.AdvancedUserInteractionRequested;
      if (handler != null)
      {
        handler(sender, e);
      }
    }

    private void HandleSoftwareUpdateInputUserInteraction(object sender, InputUserInteractionEventArgs e)
    {
      Tracer<MultiSoftwareUpdateModel>.WriteInformation("Input user interaction request received on connection {0}.", e.Connection.ConnectionId);
      EventHandler<InputUserInteractionEventArgs> handler = this.InputUserInteractionRequested;
      if (handler != null)
      {
        handler(sender, e);
      }
    }

    /// <summary>
    /// This also serves the early rejections in StartSoftwareUpdate, which call it directly with an
    /// error. A rejection while an update runs on the connection leaves that update alone.
    /// </summary>
    private void HandleSoftwareUpdateCompleted(object sender, FlashingCompletedEventArgs e)
    {
      Tracer<MultiSoftwareUpdateModel>.WriteInformation("Flashing completed on connection {0} with {1}.", e.Connection.ConnectionId, e.Error == null ? "success" : "fail : " + e.Error.Message);

      lock (this.locker)
      {
        // Only a completion raised by an update removes the entry. A call from this model with the
        // entry present is the ongoing-update rejection and stops here.
        if (this.connectionsWithOnGoingFlashing.ContainsKey(e.Connection.ConnectionId))
        {
          if (sender == this)
          {
            return;
          }

          this.connectionsWithOnGoingFlashing.Remove(e.Connection.ConnectionId);
        }
      }

      // The report and the release happen after the lock is left. They run both for genuine
      // completions and for the no-adaptation rejection.
      this.SendFlashingReport(e.Connection, e.Error);
      this.reservationManager.Release(e.Connection.ConnectionId);
      if (e.Error != null)
      {
        // After a failure the connection is refreshed so the list reflects the device's current
        // state.
        this.connectionManager.RefreshConnection(e.Connection);
      }

      // Ids are matched case-insensitively, as in the dictionaries. Example: if the device
      // disconnected mid-update, its skipped removal leaves zero matches, so the removal is
      // replayed now that the entry is gone.
      int connectionsCount = this.connectionManager.GetAllConnections().Count(x => string.Equals(x.ConnectionId, e.Connection.ConnectionId, StringComparison.OrdinalIgnoreCase));
      if (connectionsCount == 0)
      {
        this.HandleConnectionManagerConnectionRemoved(null, new ConnectionEventArgs(e.Connection));
      }

      EventHandler<FlashingCompletedEventArgs> handler = this.SoftwareUpdateCompleted;
      if (handler != null)
      {
        // The original sender is forwarded, so listeners can tell an update's completion from a
        // rejection raised by this model.
        handler(sender, e);
      }
    }

    private void SendProductIdentifiedReport(IConnection connection)
    {
      // Supported products are described by their model name and unsupported ones by the
      // connection's product name.
      IProductSupportInfo productInfo = this.productConfiguration.GetProductSupport(connection.ProductType, string.Empty, string.Empty);

      string message;
      if (productInfo.IsProductSupported)
      {
        message = string.Format("Supported product identified {0} {1}", connection.ProductType, productInfo.ModelName);
      }
      else
      {
        message = string.Format("Not supported product identified {0} {1}", connection.ProductType, connection.ProductName);
      }

      ActionReport actionReport = new ActionReport(Properties.Resources.Report_FeatureName_MultiSoftwareUpdate, Properties.Resources.Report_ProductIdentified, ActionStatus.Success, connection.ConnectionId, connection.ConnectionName, message);
      this.reporting.Send(actionReport);
    }

    private void SendProductInfoReport(IConnection connection, IProductInfo productInfo, Exception exception)
    {
      ActionReport actionReport;

      if (exception == null)
      {
        // Example: a product of type "T1" with product code "C" and version "V" gives "Product
        // detected: T1 | PC: C | SW: V".
        string message = string.Format("Product detected: {0} | PC: {1} | SW: {2}", connection.ProductType, productInfo.ProductCode, productInfo.SoftwareVersion);
        actionReport = new ActionReport(Properties.Resources.Report_FeatureName_MultiSoftwareUpdate, Properties.Resources.Report_ProductInfo, ActionStatus.Success, connection.ConnectionId, connection.ConnectionName, message);
      }
      else
      {
        actionReport = new ActionReport(Properties.Resources.Report_FeatureName_MultiSoftwareUpdate, Properties.Resources.Report_ProductInfo, ActionStatus.Fail, connection.ConnectionId, connection.ConnectionName, exception, "Error during reading product information.");
      }

      this.reporting.Send(actionReport);
    }

    private void SendFlashingReport(IConnection connection, Exception exception)
    {
      ActionReport actionReport;

      // A null exception means success; otherwise the exception is attached to a Fail report.
      if (exception == null)
      {
        actionReport = new ActionReport(Properties.Resources.Report_FeatureName_MultiSoftwareUpdate, Properties.Resources.Report_Flashing, ActionStatus.Success, connection.ConnectionId, connection.ConnectionName, "Software update succeeded");
      }
      else
      {
        actionReport = new ActionReport(Properties.Resources.Report_FeatureName_MultiSoftwareUpdate, Properties.Resources.Report_Flashing, ActionStatus.Fail, connection.ConnectionId, connection.ConnectionName, exception, "Software update failed");
      }

      this.reporting.Send(actionReport);
    }
  }
}
