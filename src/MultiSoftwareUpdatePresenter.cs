using System;
using System.Collections.ObjectModel;
using System.Linq;
using Nokia.CareSuite.Connectivity;
using Nokia.CareSuite.MultiTools.Primitives;

namespace Nokia.CareSuite.PlugIns.MultiSoftwareUpdate
{
    using System.Windows.Forms;

    internal class MultiSoftwareUpdatePresenter
    {
        private readonly IMultiSoftwareUpdateView view;

        private readonly IMultiSoftwareUpdateModel model;

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the MultiSoftwareUpdatePresenter class.
        /// </summary>
        /// <param name="view"></param>
        /// <param name="model"></param>
        public MultiSoftwareUpdatePresenter(IMultiSoftwareUpdateView view, IMultiSoftwareUpdateModel model)
        {
            // Both dependencies are required because every public method and event handler uses
            // them directly without further null checks.
            if (null == view)
            {
                throw new ArgumentNullException("view");
            }

            if (null == model)
            {
                throw new ArgumentNullException("model");
            }

            this.view = view;
            this.model = model;
            // All model events are wired here and never unhooked, so the model keeps this
            // presenter alive for as long as the model itself lives.
            this.model.ConnectionListItemAdded += this.HandleModelConnectionListItemAdded;
            this.model.ConnectionListItemRemoved += this.HandleModelConnectionListItemRemoved;
            this.model.ConnectionListItemUpdated += this.HandleModelConnectionListItemUpdated;
            this.model.ProgressChanged += this.HandleModelProgressChanged;
            this.model.SoftwareUpdateCompleted += this.HandleSoftwareUpdateCompleted;
            this.model.UserInteractionRequested += this.HandleModelUserInteractionRequested;
            this.model.AdvancedUserInteractionRequested += this.HandleModelAdvancedUserInteractionRequested;
            this.model.InputUserInteractionRequested += this.HandleModelInputUserInteractionRequested;
        }
       
        #endregion

        #region Methods

        #region Global methods
        /// <summary>
        /// Activates plugin.
        /// </summary>
        public void Activate()
        {
            // The model is activated before the initial list is read, so the items passed to the
            // view come from an active model.
            this.model.Activate();
            this.ReadDataFromModel();
        }

        /// <summary>
        /// Deactivates plugin.
        /// </summary>
        public void Deactivate()
        {
            this.model.Deactivate();
        }

        /// <summary>
        /// Handles refresh button click by refreshing connection data in the layout.
        /// </summary>
        /// <param name="connection">Connection, which data should be updated in the layout.</param>
        public void HandleRefreshButtonClick(IConnection connection)
        {
            this.model.RefreshConnection(connection);
        }

        /// <summary>
        /// Handles Start button click by requesting update start from the model.
        /// </summary>
        /// <param name="connection">Connection on which the update should be started.</param>
        public void HandleStartButtonClick(IConnection connection)
        {
            // The column is disabled only when the model accepts the start, so a refused request
            // leaves the controls usable and no update begins.
            if (this.model.CanStartSoftwareUpdate(connection))
            {
                // Disabling comes before the start call so the user cannot press Start or Refresh
                // again for this connection while the update is being launched.
                this.view.DisableColumn(connection.ConnectionId);
                this.model.StartSoftwareUpdate(connection);
            }
        }

        /// <summary>
        /// Handles Start All button click by requesting update start from the model.
        /// </summary>
        public void HandleStartAllButtonClick()
        {
            // The snapshot is taken once; connections added while the loop runs are not started by
            // this click.
            ReadOnlyCollection<IConnection> allConnection = model.GetAllConnection();
            foreach (IConnection connection in allConnection)
            {
                // Each connection is checked on its own, so a connection that cannot start is
                // skipped and the others still start, one after another in list order.
                if (this.model.CanStartSoftwareUpdate(connection))
                {
                    this.view.DisableColumn(connection.ConnectionId);
                    this.model.StartSoftwareUpdate(connection);
                }
            }
        }

        /// <summary>
        /// Handles selected software info changed event from the UI by passing the new setting
        /// of the selected software to the model.
        /// </summary>
        /// <param name="connection">Connection which user interaction needs to be handled.</param>
        /// <param name="selectedSoftwareInfo">Information on the selected software.</param>
        public void HandleSelectedSoftwareInfoChanged(
            IConnection connection,
            string selectedSoftwareInfo)
        {
            this.model.SetSelectedSoftwareInfo(connection, selectedSoftwareInfo);
        }

        /// <summary>
        /// Handles user interaction response from the UI by passing the response to the model.
        /// </summary>
        /// <param name="connection">Connection which user interaction needs to be handled.</param>
        /// <param name="result">Result of the Product's user interaction response</param>
        public void HandleUserInteractionResponse(IConnection connection, DialogResult result)
        {
            // Only Cancel and Abort count as a refusal; every other result, including Retry,
            // Ignore, No and None, is passed to the model as consent.
            bool ok = DialogResult.Cancel != result && DialogResult.Abort != result;
            this.model.HandleUserInteractionResponse(connection, ok);
        }

        /// <summary>
        /// Handles advanced user interaction response from the UI by passing the response to the model.
        /// </summary>
        /// <param name="connection">Connection which user interaction needs to be handled.</param>
        /// <param name="result">Result of the Product's advanced user interaction response</param>
        public void HandleAdvancedUserInteractionResponse(IConnection connection, DialogResult result)
        {
            // Unlike the simple prompt, the advanced and input responses pass the raw DialogResult
            // and leave its meaning to the model.
            this.model.HandleAdvancedUserInteractionResponse(connection, result);
        }

        /// <summary>
        /// Handles input user interaction response from the UI by passing the response to the model.
        /// </summary>
        /// <param name="connection">Connection which user interaction needs to be handled.</param>
        /// <param name="result">Result of the Product's input user interaction response</param>
        /// <param name="resultValue">Input value of the input user interaction response</param>
        public void HandleInputUserInteractionResponse(
            IConnection connection,
            DialogResult result,
            string resultValue)
        {
            this.model.HandleInputUserInteractionResponse(connection, result, resultValue);
        }

        /// <summary>
        /// Adds support to the software update with certain product adaptation.
        /// </summary>
        /// <param name="adaptation">Product adaptation to add support to.</param>
        /// <param name="multiSoftwareUpdate">IMultiSoftwareUpdate plugin.</param>
        public void AddSupport(IProductAdaptation adaptation, IMultiSoftwareUpdate multiSoftwareUpdate)
        {
            this.model.AddSupport(adaptation, multiSoftwareUpdate);
        }

        /// <summary>
        /// Maps the engine's button set onto the Windows Forms one; any value not listed here falls
        /// back to OKCancel, so the user still gets a confirm and a cancel choice.
        /// </summary>
        private MessageBoxButtons GetButtonsFromEnum(CareMessageBoxButtons careMessageBoxButtons)
        {
            switch (careMessageBoxButtons)
            {
                // Both response handlers, simple and advanced, see button results from the mapped
                // set, so a new CareMessageBoxButtons value needs a case here or it is shown as
                // OK/Cancel.
                case CareMessageBoxButtons.OKCancel:
                    return MessageBoxButtons.OKCancel;
                case CareMessageBoxButtons.RetryCancel:
                    return MessageBoxButtons.RetryCancel;
                case CareMessageBoxButtons.AbortRetryIgnore:
                    return MessageBoxButtons.AbortRetryIgnore;
                default:
                    return MessageBoxButtons.OKCancel;
            }
        }

        #endregion

        #region Support methods

        private void ReadDataFromModel()
        {
            // The full current list is pushed once on activation; later changes reach the view
            // only through the added, removed and updated events.
            ReadOnlyCollection<ConnectionListItem> connectionListItems = this.model.InitializeAllConnectionListItems();

            // Pass all connection list items to the view
            this.view.AddItems(connectionListItems);
        }

        #endregion        

        #region Event handling

        /// <summary>
        /// Handles event signaling connection list item addition by adding the connection list item to a view.
        /// </summary>
        /// <param name="sender">Event sender, model which should send this event.</param>
        /// <param name="e">Event arguments.</param>
        private void HandleModelConnectionListItemAdded(object sender, ConnectionListItemEventArgs e)
        {
            this.view.AddItem(e.ConnectionListItem);
        }

        /// <summary>
        /// Handles event signaling connection list item removal by removing the connection list item from a view.
        /// </summary>
        /// <param name="sender">Event sender, model which should send this event.</param>
        /// <param name="e">Event arguments.</param>
        private void HandleModelConnectionListItemRemoved(object sender, ConnectionListItemEventArgs e)
        {
            // Removal goes by connection id, so the view must key its columns by the same
            // ConnectionId used by the progress and completion handlers.
            this.view.RemoveItem(e.ConnectionListItem.Connection.ConnectionId);
        }

        /// <summary>
        /// Handles event signaling connection list item update by updating the connection list item in a view.
        /// </summary>
        /// <param name="sender">Event sender, model which should send this event.</param>
        /// <param name="e">Event arguments.</param>
        private void HandleModelConnectionListItemUpdated(object sender, ConnectionListItemEventArgs e)
        {
            this.view.UpdateItem(e.ConnectionListItem);
        }

        /// <summary>
        /// Handles event signaling that progress of operation has changed by updating progress in a view.
        /// </summary>
        /// <param name="sender">Event sender, model which should send this event.</param>
        /// <param name="e">Event arguments.</param>
        private void HandleModelProgressChanged(object sender, FlashingProgressEventArgs e)
        {
            // Progress is routed by connection id, so several updates can report at once without
            // overwriting each other's columns.
            this.view.UpdateProgress(e.Connection.ConnectionId, e.ProgressPercentage, e.OperationType);
        }

        /// <summary>
        /// Handles event signaling that user interaction is needed by querying for user input.
        /// </summary>
        /// <param name="sender">Event sender, model which should send this event.</param>
        /// <param name="e">Event arguments.</param>
        private void HandleModelUserInteractionRequested(object sender, UserInteractionEventArgs e)
        {
            // The prompt is tied to a connection id so the answer can be sent back for the right
            // phone through HandleUserInteractionResponse.
            this.view.UserInteractionRequested(e.Connection.ConnectionId, e.Message, GetButtonsFromEnum(e.MessageBoxButtons));
        }

        /// <summary>
        /// Handles event signaling that advanced user interaction is needed by querying for user input.
        /// </summary>
        /// <param name="sender">Event sender, model which should send this event.</param>
        /// <param name="e">Event arguments.</param>
        private void HandleModelAdvancedUserInteractionRequested(object sender, AdvancedUserInteractionEventArgs e)
        {
            this.view.AdvancedUserInteractionRequested(e.Connection.ConnectionId, e.Title, e.Message, GetButtonsFromEnum(e.MessageBoxButtons));
        }

        /// <summary>
        /// Handle event signaling that user input is requested by querying for user input via the UI.
        /// </summary>
        /// <param name="sender">Event sender, model which should send this event.</param>
        /// <param name="e">Event arguments.</param>
        private void HandleModelInputUserInteractionRequested(object sender, InputUserInteractionEventArgs e)
        {
            this.view.InputUserInteractionRequested(e.Connection.ConnectionId, e.Title, e.Message, GetButtonsFromEnum(e.MessageBoxButtons), e.DefaultValue);
        }

        /// <summary>
        /// Handles event signaling update completion by notifying about update completion in UI.
        /// </summary>
        /// <param name="sender">Event sender, model that sent the event.</param>
        /// <param name="e">Event arguments.</param>
        private void HandleSoftwareUpdateCompleted(object sender, FlashingCompletedEventArgs e)
        {
            // A null Error means the update succeeded; the view then gets hasError false and an
            // empty message rather than null.
            bool hasError = e.Error != null;
            string errorMessage = e.Error != null ? e.Error.Message : string.Empty;

            this.view.OperationCompleted(e.Connection.ConnectionId, hasError, errorMessage);
        }

        #endregion

        #endregion
    }
}
