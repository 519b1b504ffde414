/*
 * Declares the contract of the model that a presenter drives: events report connection-list
 * additions, removals and updates, flashing progress, completion and three kinds of
 * user-interaction requests, while methods activate or deactivate the model, list connections,
 * start an update per connection and pass back interaction replies. Every per-connection method
 * identifies the device by an IConnection rather than a string id.
 */
using System.Windows.Forms;

namespace Nokia.CareSuite.PlugIns.MultiSoftwareUpdate
{
    using System;
    using System.Collections.ObjectModel;
    using Nokia.CareSuite.Connectivity;
    using Nokia.CareSuite.MultiTools.Primitives;

    internal interface IMultiSoftwareUpdateModel
    {
        event EventHandler<ConnectionListItemEventArgs> ConnectionListItemAdded;
        event EventHandler<ConnectionListItemEventArgs> ConnectionListItemRemoved;
        event EventHandler<ConnectionListItemEventArgs> ConnectionListItemUpdated;

        event EventHandler<FlashingProgressEventArgs> ProgressChanged;
        event EventHandler<UserInteractionEventArgs> UserInteractionRequested;
        event EventHandler<AdvancedUserInteractionEventArgs> AdvancedUserInteractionRequested;
        event EventHandler<InputUserInteractionEventArgs> InputUserInteractionRequested;
        event EventHandler<FlashingCompletedEventArgs> SoftwareUpdateCompleted;

        void Activate();
        void Deactivate();

        ReadOnlyCollection<ConnectionListItem> InitializeAllConnectionListItems();
        ReadOnlyCollection<IConnection> GetAllConnection();
        void RefreshConnection(IConnection connection);
        void StartSoftwareUpdate(IConnection connection);
        void SetSelectedSoftwareInfo(IConnection connection, string selectedSoftwareInfo);
      
        /// <summary>
        /// Replies carry the connection they belong to; the advanced and input forms take a
        /// DialogResult, and the input form also takes the entered text.
        /// </summary>
        void HandleUserInteractionResponse(IConnection connection, bool continueAction);
        void HandleAdvancedUserInteractionResponse(IConnection connection, DialogResult result);
        void HandleInputUserInteractionResponse(IConnection connection, DialogResult result, string resultValue);

        bool CanStartSoftwareUpdate(IConnection connection);
        void AddSupport(IProductAdaptation adaptation, IMultiSoftwareUpdate multiSoftwareUpdate);
    }
}
