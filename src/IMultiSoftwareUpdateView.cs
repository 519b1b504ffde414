/*
 * Declares what a view must show: connection list items added, removed or updated, progress per
 * operation type, interaction prompts and completion messages. Unlike the model, every
 * per-connection call identifies the row by a string connection id.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Nokia.CareSuite.MultiTools.Primitives;

namespace Nokia.CareSuite.PlugIns.MultiSoftwareUpdate
{
    internal interface IMultiSoftwareUpdateView
    {
        void AddItem(ConnectionListItem item);
        void AddItems(IEnumerable<ConnectionListItem> items);
        void RemoveItem(string connectionId);
        void UpdateItem(ConnectionListItem item);
        void UpdateProgress(string connectionId, int progressPercentage, OperationType operationType);

        void UserInteractionRequested(string connectionId, string message, MessageBoxButtons buttons);
        void AdvancedUserInteractionRequested(string connectionId, string title, string message, MessageBoxButtons buttons);
        void InputUserInteractionRequested(string connectionId, string title, string message, MessageBoxButtons buttons, string defaultValue);
        /// <summary>
        /// The failed flag separates an error outcome from a successful one for the given message.
        /// </summary>
        void OperationCompleted(string connectionId, bool failed, string message);
        void DisableColumn(string connectionId);
    }
}
