/*
 * Shows one grid row per device connection for a software update screen and passes the user's
 * clicks to a presenter, which sends connection, progress, prompt and completion changes back
 * through this view's methods. The constructor builds the controls first, then a model from the
 * injected services, then a presenter that is given both this view and that model. Every
 * row-changing view method first re-runs itself on the UI thread, then finds the row whose hidden
 * first cell holds the connection with the given id and rewrites that row's cells. Prompts from
 * the presenter are only stored in a row's info icon; clicking the icon shows a dialog and sends
 * the answer back to the presenter. All cell lookups go through a column-index enum that must
 * match the column order set in InitializeComponent.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Nokia.CareSuite.Configuration;
using Nokia.CareSuite.Connectivity;
using Nokia.CareSuite.MultiTools.ConnectionReservation;
using Nokia.CareSuite.MultiTools.Primitives;
using Nokia.CareSuite.Net;
using Nokia.CareSuite.PlugIns.MultiSoftwareUpdate.Controls;
using Nokia.CareSuite.PlugIns.MultiSoftwareUpdate.Properties;
using Nokia.CareSuite.Reporting.ActionReporting;
using Nokia.CareSuite.UI.Controls;
using Nokia.CareSuite.UI.Controls.WarningDialog;

namespace Nokia.CareSuite.PlugIns.MultiSoftwareUpdate
{
    /// <summary>
    /// Represents a MultiSoftwareUpdateView view.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Too many controls in this class.")]
    [Feature("Software Update", "Multi", typeof(Resources), "Feature_DisplayName", "MultiSoftwareUpdateIcon")]
    public sealed class MultiSoftwareUpdateView : PlugInArea, IMultiSoftwareUpdateView, IActivatable
    {
        /// <summary>
        /// Kept only so the constructor can pass it on to the model.
        /// </summary>
        private readonly IConnectionManager connectionManager;
        private readonly IProductConfiguration productConfiguration;
        private readonly IActionReporting reporting;
        private readonly IApplicationNetworkMode applicationNetworkMode;
        private readonly IReservationManager reservationManager;

        /// <summary>
        /// Receives every user action from this view; it is created last in the constructor, after
        /// the controls exist.
        /// </summary>
        private readonly MultiSoftwareUpdatePresenter presenter;

        private System.ComponentModel.IContainer components;
        /// <summary>
        /// One row per connection; the hidden column 0 holds the IConnection object that FindRow
        /// matches on.
        /// </summary>
        private DataGridView ConnectionsDataGridView;
        /// <summary>
        /// Enabled only while at least one row has an enabled Start cell, as recomputed by
        /// UpdateStartAllButton.
        /// </summary>
        private CareSuiteButton StartAllButton;
        private DataGridViewImageButtonColumn dataGridViewImageButtonColumn1;
        private DataGridViewImageButtonColumn dataGridViewImageButtonColumn2;
        private PictureBox picUsb;
        private Label lblSelectPcSuite;
        private Label lblConnectDevice;
        private DataGridViewProgressBarColumn dataGridViewProgressBarColumn1;
        private DataGridViewTextBoxColumn ConnectionIdColumn;
        private DataGridViewImageButtonColumn RefreshButtonColumn;
        private DataGridViewTextBoxColumn ConnectionInfoColumn;
        private DataGridViewTextBoxColumn ProductNameColumn;
        private DataGridViewTextBoxColumn ProductCode;
        private DataGridViewTextBoxColumn CurrentSoftwareColumn;
        private DataGridViewComboBoxColumn NewSoftwareColumn;
        private DataGridViewImageButtonColumn InfoColumn;
        private DataGridViewImageButtonColumn StartButtonColumn;
        private DataGridViewProgressBarColumn ProgressColumn;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn3;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn4;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn5;

        /// <summary>
        /// Values are cell indexes and must follow the order the columns are added to the grid in
        /// InitializeComponent. A user dragging columns changes only DisplayIndex, not Index, so
        /// these indexes stay valid.
        /// </summary>
        private enum ConnectionListColumns
        {
            /// <summary>
            /// Holds the IConnection object itself rather than its id string; FindRow and the click
            /// handlers read it with a type test.
            /// </summary>
            Connection = 0, // hidden
            Refresh = 1,
            ConnectionName = 2,
            ProductInfo = 3,
            ProductCode = 4,
            CurrentSoftware = 5,
            NewSoftware = 6,
            /// <summary>
            /// Image button whose AdditionalInfo carries the StatusEntry that DisplayInfo reads
            /// when it is clicked.
            /// </summary>
            InfoIcon = 7,
            Start = 8,
            /// <summary>
            /// Progress-bar cell whose value is the percentage and whose message and state are set
            /// by UpdateProgressCell and OperationCompleted.
            /// </summary>
            Progress = 9
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MultiSoftwareUpdateView"/> class.
        /// </summary>
        /// <param name="connectionManager">The connection manager.</param>
        /// <param name="productConfiguration">The product configuration.</param>
        /// <param name="reporting">The action reporting context.</param>
        /// <param name="applicationNetworkMode">The application network mode.</param>
        /// <param name="reservationManager">The reservation manager.</param>
        public MultiSoftwareUpdateView(
            IConnectionManager connectionManager,
            IProductConfiguration productConfiguration,
            IActionReporting reporting,
            IApplicationNetworkMode applicationNetworkMode,
            IReservationManager reservationManager)
        {
            this.connectionManager = connectionManager;
            this.productConfiguration = productConfiguration;
            this.reporting = reporting;
            this.applicationNetworkMode = applicationNetworkMode;
            this.reservationManager = reservationManager;

            // Runs before the presenter is created, so any call the presenter makes back into this
            // view finds the grid and the Start All button already built.
            this.InitializeComponent();

            // The model gets the same five services that the constructor received.
            IMultiSoftwareUpdateModel model = new MultiSoftwareUpdateModel(
                this.connectionManager, this.productConfiguration, this.reporting, this.applicationNetworkMode, this.reservationManager);

            this.presenter = new MultiSoftwareUpdatePresenter(this, model);
        }

        /// <summary>
        /// Adds the support.
        /// </summary>
        /// <param name="adaptation">The adaptation.</param>
        /// <param name="multiSoftwareUpdate">The multiSoftwareUpdate.</param>
        public void AddSupport(IProductAdaptation adaptation, IMultiSoftwareUpdate multiSoftwareUpdate)
        {
            // Passed straight to the presenter; unlike the row methods, this does not switch to
            // the UI thread.
            this.presenter.AddSupport(adaptation, multiSoftwareUpdate);
        }

        #region Interface methods

        /// <summary>
        /// Adds the specified new connection list item.
        /// </summary>
        /// <param name="item">The new item.</param>
        void IMultiSoftwareUpdateView.AddItem(ConnectionListItem item)
        {
            // Calls can come from worker threads, but grid cells may only be touched on the thread
            // that owns the control. Invoke is synchronous, so the caller waits until the UI
            // thread has run the call.
            if (this.InvokeRequired)
            {
                // Cast to the interface because this method is an explicit implementation and
                // cannot be called by its bare name.
                this.Invoke((MethodInvoker)(() => ((IMultiSoftwareUpdateView)this).AddItem(item)));
                // Without this return, the body would also run here on the wrong thread.
                return;
            }

            // Looks the row up by id so that adding a connection that is already listed refreshes
            // its row instead of creating a duplicate.
            DataGridViewRow row = this.FindRow(item.Connection.ConnectionId);

            if (row == null)
            {
                this.ConnectionsDataGridView.Rows.Add(this.CreateDataGridViewRow(item));
            }
            else
            {
                UpdateRowCells(row, item);
            }

            // A new or changed row may have changed its Start cell, so the Start All button is
            // recomputed.
            this.UpdateStartAllButton();
        }

        /// <summary>
        /// Adds the specified new connection list items.
        /// </summary>
        /// <param name="items">The new items.</param>
        void IMultiSoftwareUpdateView.AddItems(IEnumerable<ConnectionListItem> items)
        {
            if (this.InvokeRequired)
            {
                this.Invoke((MethodInvoker)(() => ((IMultiSoftwareUpdateView)this).AddItems(items)));
                return;
            }

            // Replaces the whole list. Items in the sequence that share a connection id end up as
            // one row holding the later item's values, because AddItem updates the existing row.
            this.ConnectionsDataGridView.Rows.Clear();

            // AddItem is already on the UI thread here, so its InvokeRequired check passes
            // straight through.
            foreach (ConnectionListItem item in items)
            {
                ((IMultiSoftwareUpdateView)this).AddItem(item);
            }

            // Recomputed here too, since an empty sequence adds no row to recompute it.
            this.UpdateStartAllButton();
        }

        /// <summary>
        /// Removes the item.
        /// </summary>
        /// <param name="connectionId">The connection id.</param>
        public void RemoveItem(string connectionId)
        {
            if (this.InvokeRequired)
            {
                this.Invoke((MethodInvoker)(() => this.RemoveItem(connectionId)));
                return;
            }

            // An id with no row is ignored, so a repeated or late remove does nothing.
            DataGridViewRow row = this.FindRow(connectionId);
            if (row != null)
            {
                this.ConnectionsDataGridView.Rows.Remove(row);
                this.UpdateStartAllButton();
            }
        }

        /// <summary>
        /// Updates the specified connection list item.
        /// </summary>
        /// <param name="item">The updated item.</param>
        void IMultiSoftwareUpdateView.UpdateItem(ConnectionListItem item)
        {
            if (this.InvokeRequired)
            {
                this.Invoke((MethodInvoker)(() => ((IMultiSoftwareUpdateView)this).UpdateItem(item)));
                return;
            }

            // Unlike AddItem, an update for an unknown connection is dropped rather than creating
            // a row.
            DataGridViewRow row = this.FindRow(item.Connection.ConnectionId);
            if (row != null)
            {
                UpdateRowCells(row, item);
                this.UpdateStartAllButton();
            }
        }

        /// <summary>
        /// Updates the progress state of the operation.
        /// </summary>
        /// <param name="connectionId">The connection id.</param>
        /// <param name="progressPercentage">The progress percentage.</param>
        /// <param name="operationType">The operation type.</param>
        public void UpdateProgress(string connectionId, int progressPercentage, OperationType operationType)
        {
            if (this.InvokeRequired)
            {
                this.Invoke((MethodInvoker)(() => this.UpdateProgress(connectionId, progressPercentage, operationType)));
                return;
            }

            DataGridViewRow row = this.FindRow(connectionId);
            if (row != null)
            {
                // A Download operation shows the download status icon; every other operation type
                // shows the product status icon.
                StatusEntry statusEntry = operationType == OperationType.Download ?
                    new StatusEntry(StatusType.Download) : new StatusEntry(StatusType.Product);

                UpdateStatusCell(row, (int)ConnectionListColumns.InfoIcon, statusEntry);

                UpdateProgressCell(row, progressPercentage, operationType);
            }
        }

        /// <summary>
        /// Stores a pending text-input prompt in the row's info icon; no dialog opens until the
        /// user clicks that icon, and then DisplayInfo shows an InputDialog prefilled with
        /// defaultValue.
        /// </summary>
        public void InputUserInteractionRequested(string connectionId, string title, string message, MessageBoxButtons buttons, string defaultValue)
        {
            if (this.InvokeRequired)
            {
                this.Invoke((MethodInvoker)(() => this.InputUserInteractionRequested(connectionId, title, message, buttons, defaultValue)));
                return;
            }

            DataGridViewRow row = this.FindRow(connectionId);

            if (row != null)
            {
                // The entry's button flag is true, which lets the click handler accept a click on
                // the info icon.
                StatusEntry statusEntry = new StatusEntry(StatusType.InputUserInteraction, true, title, message, buttons, defaultValue);
                UpdateStatusCell(row, (int)ConnectionListColumns.InfoIcon, statusEntry);
            }
        }

        /// <summary>
        /// Stores a pending prompt in the row's info icon; the answer is later sent to the
        /// presenter through HandleAdvancedUserInteractionResponse.
        /// </summary>
        public void AdvancedUserInteractionRequested(string connectionId, string title, string message, MessageBoxButtons buttons)
        {
            if (this.InvokeRequired)
            {
                this.Invoke((MethodInvoker)(() => this.AdvancedUserInteractionRequested(connectionId, title, message, buttons)));
                return;
            }

            DataGridViewRow row = this.FindRow(connectionId);

            if (row != null)
            {
                StatusEntry statusEntry = new StatusEntry(StatusType.AdvancedUserInteraction, true, message, title, buttons);
                UpdateStatusCell(row, (int)ConnectionListColumns.InfoIcon, statusEntry);
            }
        }

        /// <summary>
        /// Stores a pending prompt with a fixed title from resources; the answer is later sent
        /// through HandleUserInteractionResponse.
        /// </summary>
        public void UserInteractionRequested(string connectionId, string message, MessageBoxButtons buttons)
        {
            if (this.InvokeRequired)
            {
                this.Invoke((MethodInvoker)(() => this.UserInteractionRequested(connectionId, message, buttons)));
                return;
            }

            DataGridViewRow row = this.FindRow(connectionId);

            if (row != null)
            {
                StatusEntry statusEntry = new StatusEntry(StatusType.UserInteraction, true, message, Resources.RecoveryTitle, buttons);
                UpdateStatusCell(row, (int)ConnectionListColumns.InfoIcon, statusEntry);
            }
        }

        /// <summary>
        /// Resets the row after the operation has completed.
        /// </summary>
        /// <param name="connectionId">The connection id.</param>
        /// <param name="failed">if set to <c>true</c> the operation has failed.</param>
        /// <param name="message">The error message.</param>
        public void OperationCompleted(string connectionId, bool failed, string message)
        {
            if (this.InvokeRequired)
            {
                this.Invoke((MethodInvoker)(() => this.OperationCompleted(connectionId, failed, message)));
                return;
            }

            DataGridViewRow row = this.FindRow(connectionId);
            if (row != null)
            {
                // Puts the row back to idle: no status icon, Refresh usable again and Start off
                // until the item is updated. A failed operation keeps its bar, faulted, with the
                // message; a successful one leaves an empty bar with no message.
                DataGridViewProgressBarCell progressBarCell = row.Cells[(int)ConnectionListColumns.Progress] as DataGridViewProgressBarCell;
                
                // The guard leaves the progress cell untouched if the cell in that column is not a
                // progress-bar cell, while the icon and buttons below are still reset.
                if (progressBarCell != null)
                {
                    // For example, a failure at 63 percent keeps the bar at 63 with its message,
                    // while a success drops the bar to 0.
                    progressBarCell.Value = failed ? progressBarCell.Value : 0;
                    progressBarCell.Message = failed ? message : string.Empty;
                    progressBarCell.ProgressBarState = failed ? ProgressBarState.Faulted : ProgressBarState.Normal;
                }

                UpdateStatusCell(row, (int)ConnectionListColumns.InfoIcon, new StatusEntry(StatusType.Empty));

                UpdateButtonCell(row, (int)ConnectionListColumns.Refresh, true);
                UpdateButtonCell(row, (int)ConnectionListColumns.Start, false);
                // If this was the last row with Start enabled, Start All turns off here.
                this.UpdateStartAllButton();
            }
        }

        /// <summary>
        /// Disables the column.
        /// </summary>
        /// <param name="connectionId">The connection id.</param>
        public void DisableColumn(string connectionId)
        {
            // Turns off both the Refresh and Start buttons of the row, whatever the method's name
            // says, and leaves the info icon as it is.
            if (this.InvokeRequired)
            {
                this.Invoke((MethodInvoker)(() => this.DisableColumn(connectionId)));
                return;
            }

            DataGridViewRow row = this.FindRow(connectionId);
            if (row != null)
            {
                // Because the click handler ignores disabled button cells, this also blocks those
                // actions for the row, not just their look.
                UpdateButtonCell(row, (int)ConnectionListColumns.Refresh, false);
                UpdateButtonCell(row, (int)ConnectionListColumns.Start, false);
                this.UpdateStartAllButton();
            }
        }

        #endregion

        #region Interface methods explicit implementations

        /// <summary>
        /// Performs application-defined tasks associated with activating.
        /// </summary>
        void IActivatable.Activate()
        {
            // Both activation calls only forward to the presenter.
            this.presenter.Activate();
        }

        /// <summary>
        /// Performs application-defined tasks associated with deactivating.
        /// </summary>
        void IActivatable.Deactivate()
        {
            this.presenter.Deactivate();
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Updates the row cells.
        /// </summary>
        /// <param name="rowToUpdate">The row to update.</param>
        /// <param name="item">The item.</param>
        private static void UpdateRowCells(DataGridViewRow rowToUpdate, ConnectionListItem item)
        {
            // The connection object is rewritten too, so FindRow matches on the item's current
            // connection.
            rowToUpdate.Cells[(int)ConnectionListColumns.Connection].Value = item.Connection;
            rowToUpdate.Cells[(int)ConnectionListColumns.ConnectionName].Value = item.ConnectionName;
            rowToUpdate.Cells[(int)ConnectionListColumns.ProductInfo].Value = item.ProductInfo;
            rowToUpdate.Cells[(int)ConnectionListColumns.ProductCode].Value = item.ProductCode;
            rowToUpdate.Cells[(int)ConnectionListColumns.CurrentSoftware].Value = item.CurrentSoftwareInfo;
            // The visible cell shows the software info text and the tooltip shows the version; the
            // text colour comes from the item.
            rowToUpdate.Cells[(int)ConnectionListColumns.CurrentSoftware].ToolTipText = item.CurrentSoftwareVersion;
            rowToUpdate.Cells[(int)ConnectionListColumns.CurrentSoftware].Style.ForeColor = item.CurrentSoftwareColor;
            // The new-software drop-down is shown as editable only when the product is both
            // connected and identified.
            UpdateAvailableSoftwareCell(rowToUpdate, item.NewSoftwareInfo, item.SelectedSoftwareInfo, item.Connection.ProductConnected && item.Connection.ProductIdentified);
            // Writing the item's status replaces any prompt stored in the info icon.
            UpdateStatusCell(rowToUpdate, (int)ConnectionListColumns.InfoIcon, item.Status);
            UpdateButtonCell(rowToUpdate, (int)ConnectionListColumns.Start, item.StartButtonEnabled);
            UpdateButtonCell(rowToUpdate, (int)ConnectionListColumns.Refresh, item.RefreshButtonEnabled);
        }

        /// <summary>
        /// Updates the available software info cell.
        /// </summary>
        /// <param name="rowToUpdate">The row to update.</param>
        /// <param name="newSoftwareInfos">The new software infos.</param>
        /// <param name="selectedSoftwareInfo">The selected software info.</param>
        /// <param name="productConnected">If set to <c>true</c> [product connected].</param>
        private static void UpdateAvailableSoftwareCell(
            DataGridViewRow rowToUpdate, ICollection<string> newSoftwareInfos, string selectedSoftwareInfo, bool productConnected)
        {
            // If the cell in that column is not a combo-box cell, nothing is changed.
            DataGridViewComboBoxCell softwareInfoCell = rowToUpdate.Cells[(int)ConnectionListColumns.NewSoftware] as DataGridViewComboBoxCell;

            if (softwareInfoCell != null)
            {
                // Nothing hides the drop-down arrow and the edit look, so the cell shows its text
                // like a plain cell.
                softwareInfoCell.DisplayStyle = productConnected ?
                    DataGridViewComboBoxDisplayStyle.ComboBox : DataGridViewComboBoxDisplayStyle.Nothing;

                // newSoftwareInfos must not be null, because Count is read without a check. An
                // empty list clears both the value and the list, which leaves the cell blank.
                if (newSoftwareInfos.Count == 0)
                {
                    // The value is cleared before the list is removed, so the cell is never left
                    // holding a value from a list it no longer has.
                    softwareInfoCell.Value = null;
                    softwareInfoCell.DataSource = null;
                }
                else
                {
                    // The list is set before the value, so the selected value is taken from the
                    // new items rather than the old ones.
                    softwareInfoCell.DataSource = newSoftwareInfos;
                    softwareInfoCell.Value = selectedSoftwareInfo;
                }
            }
        }

        /// <summary>
        /// Updates the information cell.
        /// </summary>
        /// <param name="rowToUpdate">The row to update.</param>
        /// <param name="columnIndex">Index of the column.</param>
        /// <param name="entry">The status entry.</param>
        private static void UpdateStatusCell(DataGridViewRow rowToUpdate, int columnIndex, StatusEntry entry)
        {
            // Used for the info icon: the entry's image, enabled flag and message go onto the
            // cell, and the whole entry is stored for DisplayInfo.
            DataGridViewImageButtonCell buttonCell = rowToUpdate.Cells[columnIndex] as DataGridViewImageButtonCell;

            if (buttonCell != null)
            {
                // This compares image references, so the three image slots are only reassigned
                // when a different Image object arrives.
                if (buttonCell.ButtonImageNormal != entry.Image)
                {
                    buttonCell.ButtonImageNormal = entry.Image;
                    // The same image goes into all three slots, so the icon looks the same when
                    // disabled or hovered.
                    buttonCell.ButtonImageDisabled = entry.Image;
                    buttonCell.ButtonImageMouseOver = entry.Image;
                }

                buttonCell.Enabled = entry.ButtonEnabled;
                buttonCell.ToolTipText = entry.Message;
                // DisplayInfo reads the status type, title, message, buttons and default value
                // back from here when the icon is clicked.
                buttonCell.AdditionalInfo = entry;
            }
        }

        /// <summary>
        /// Updates the button cell.
        /// </summary>
        /// <param name="rowToUpdate">The row to update.</param>
        /// <param name="columnIndex">Index of the column.</param>
        /// <param name="enabledValue">If set to <c>true</c> button cell will be enabled.</param>
        private static void UpdateButtonCell(DataGridViewRow rowToUpdate, int columnIndex, bool enabledValue)
        {
            // Cells of any other type are left alone.
            if (rowToUpdate.Cells[columnIndex] is DataGridViewImageButtonCell buttonCell)
            {
                buttonCell.Enabled = enabledValue;
            }
        }

        /// <summary>
        /// Updates the progress cell.
        /// </summary>
        /// <param name="rowToUpdate">The row to update.</param>
        /// <param name="progressPercentage">The progress percentage.</param>
        /// <param name="operationType">The operation type.</param>
        private static void UpdateProgressCell(DataGridViewRow rowToUpdate, int progressPercentage, OperationType operationType)
        {
            DataGridViewCell cell = rowToUpdate.Cells[(int)ConnectionListColumns.Progress];
            DataGridViewProgressBarCell progressBarCell = cell as DataGridViewProgressBarCell;
            // The value is written even when the cell is not a progress-bar cell; only the state
            // and message need the progress-bar type.
            cell.Value = progressPercentage;
            
            if (progressBarCell != null)
            {
                // Resetting to Normal clears a Faulted state left by an earlier failed run of the
                // same row.
                progressBarCell.ProgressBarState = ProgressBarState.Normal;
                // Formats as the enum name and the percentage; for example Download at 42 becomes
                // "Download: 42%".
                progressBarCell.Message = string.Format("{0}: {1}%", operationType, progressPercentage);
            }
        }

        /// <summary>
        /// Updates the start all button.
        /// </summary>
        private void UpdateStartAllButton()
        {
            // Stays false for an empty grid, so Start All is disabled when no connections are
            // listed.
            bool anyEnabled = false;

            // Scans every row with no early exit; the result is true if any Start cell is enabled.
            foreach (DataGridViewRow row in this.ConnectionsDataGridView.Rows)
            {
                DataGridViewImageButtonCell startCell = row.Cells[(int)ConnectionListColumns.Start] as DataGridViewImageButtonCell;
                if (startCell != null && startCell.Enabled)
                {
                    anyEnabled = true;
                }
            }

            this.StartAllButton.Enabled = anyEnabled;
        }

        /// <summary>
        /// Creates new data grid view row from specified connection list item.
        /// </summary>
        /// <param name="item">The item.</param>
        /// <returns>The data grid view row.</returns>
        private DataGridViewRow CreateDataGridViewRow(ConnectionListItem item)
        {
            DataGridViewRow row = new DataGridViewRow();
            row.Resizable = DataGridViewTriState.False;
            // Passing the grid creates one cell per column in column order, each of its column's
            // type (combo, image button or progress bar), so the enum indexes line up.
            row.CreateCells(this.ConnectionsDataGridView);

            // The row is filled before it is added to the grid.
            UpdateRowCells(row, item);

            return row;
        }

        /// <summary>
        /// Finds the row.
        /// </summary>
        /// <param name="connectionId">The connection id.</param>
        /// <returns>The data grid view row.</returns>
        private DataGridViewRow FindRow(string connectionId)
        {
            // A linear scan that returns the first row whose hidden connection has the given id;
            // the ids are compared as strings with ==, which is ordinal and case-sensitive.
            foreach (DataGridViewRow row in this.ConnectionsDataGridView.Rows)
            {
                // Rows whose hidden cell holds no IConnection are skipped rather than causing an
                // error.
                if (row.Cells[(int)ConnectionListColumns.Connection].Value is IConnection connection &&
                    connection.ConnectionId == connectionId)
                {
                    return row;
                }
            }

            return null;
        }

        /// <summary>
        /// Handles the start all button click.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void HandleStartAllButtonClick(object sender, EventArgs e)
        {
            this.presenter.HandleStartAllButtonClick();
        }

        /// <summary>
        /// Handles the connections data grid view cell content click.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.Forms.DataGridViewCellEventArgs"/> instance containing the event data.</param>
        private void HandleConnectionsDataGridViewCellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            // A row index of -1 is a click on the column header.
            if (e.RowIndex < 0)
            {
                return;
            }

            DataGridViewRow clickedRow = this.ConnectionsDataGridView.Rows[e.RowIndex];
            // A row without a connection object offers no actions.
            if (!(clickedRow.Cells[(int)ConnectionListColumns.Connection].Value is IConnection currentConnection))
            {
                return;
            }

            // Clicks on text or combo cells, or on disabled buttons, are dropped here, so a
            // button's enabled state is what allows its action.
            if (!(clickedRow.Cells[e.ColumnIndex] is DataGridViewImageButtonCell buttonCell) || !buttonCell.Enabled)
            {
                return;
            }

            // Only three columns lead to an action; a click on any other enabled image-button
            // column falls through and does nothing.
            switch (e.ColumnIndex)
            {
                case (int)ConnectionListColumns.Refresh:
                    this.presenter.HandleRefreshButtonClick(currentConnection);
                    break;

                case (int)ConnectionListColumns.Start:
                    this.presenter.HandleStartButtonClick(currentConnection);
                    break;

                case (int)ConnectionListColumns.InfoIcon:
                    this.DisplayInfo(buttonCell, clickedRow, currentConnection);
                    break;
            }
        }

        /// <summary>
        /// Shows the prompt stored on the info icon and passes the result to the presenter that
        /// matches the entry's status type. AdditionalInfo is expected to have been set earlier by
        /// UpdateStatusCell.
        /// </summary>
        private void DisplayInfo(DataGridViewImageButtonCell buttonCell, DataGridViewRow clickedRow, IConnection currentConnection)
        {
            StatusType status = buttonCell.AdditionalInfo.Status;
            string defaultValue = buttonCell.AdditionalInfo.DefaultValue;
            // Starts as the default, so a non-input prompt still has a value, even though only the
            // input case passes it on.
            string value = defaultValue;

            DialogResult result = DialogResult.None;

            // Only input prompts use the InputDialog, which returns typed text; every other status
            // uses WarningDialog.
            if (status != StatusType.InputUserInteraction)
            {
                using (WarningDialog dialog = new WarningDialog(
                    buttonCell.AdditionalInfo.Message,
                    buttonCell.AdditionalInfo.Title,
                    buttonCell.AdditionalInfo.MessageBoxButtons,
                    Resources.ApplicationIcon))
                {
                    result = dialog.ShowDialog();
                }
            }
            else
            {
                using (InputDialog dialog = new InputDialog(
                    buttonCell.AdditionalInfo.Message,
                    buttonCell.AdditionalInfo.Title,
                    buttonCell.AdditionalInfo.MessageBoxButtons,
                    defaultValue))
                {
                    result = dialog.ShowDialog();
                    // Read before the using block disposes the dialog.
                    value = dialog.Value;
                }
            }

            // The icon is reset to the product status before the presenter is told, so any status
            // the presenter sets while handling the answer replaces this one rather than being
            // replaced by it.
            UpdateStatusCell(clickedRow, (int)ConnectionListColumns.InfoIcon, new StatusEntry(StatusType.Product));

            // For any other status type the dialog is only informational, and no answer is sent to
            // the presenter.
            switch (status)
            {
                case StatusType.UserInteraction:
                {
                    this.presenter.HandleUserInteractionResponse(currentConnection, result);
                    break;
                }

                case StatusType.AdvancedUserInteraction:
                {
                    this.presenter.HandleAdvancedUserInteractionResponse(currentConnection, result);
                    break;
                }

                case StatusType.InputUserInteraction:
                {
                    this.presenter.HandleInputUserInteractionResponse(currentConnection, result, value);
                    break;
                }
            }
        }

        /// <summary>
        /// Handles the connections data grid view editing control showing.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.Forms.DataGridViewEditingControlShowingEventArgs"/> instance containing the event data.</param>
        private void HandleConnectionsDataGridViewEditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            // The grid reuses one editing ComboBox for every combo cell, so its handler must be
            // hooked here rather than once at start-up.
            ComboBox comboBox = e.Control as ComboBox;
            if (comboBox != null)
            {
                // Removing the handler before adding it keeps exactly one subscription; without
                // it, each edit would add another and one selection would reach the presenter
                // several times.
                comboBox.SelectionChangeCommitted -= this.ComboBoxSelectionChangeCommitted;
                comboBox.SelectionChangeCommitted += this.ComboBoxSelectionChangeCommitted;
            }
        }

        /// <summary>
        /// Handles a client selected list item, which changes selected software.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void ComboBoxSelectionChangeCommitted(object sender, EventArgs e)
        {
            ComboBox selectedComboBox = sender as ComboBox;
            // A commit with no selected value is ignored.
            if (selectedComboBox.SelectedValue == null)
            {
                return;
            }

            // The grid uses full-row selection with MultiSelect off, so the row being edited is
            // the single selected row.
            IConnection connection = this.GetSelectedConnection();
            // The combo's data source is the list of strings set in UpdateAvailableSoftwareCell,
            // so ToString gives back the chosen entry.
            this.presenter.HandleSelectedSoftwareInfoChanged(connection, selectedComboBox.SelectedValue.ToString());
        }

        /// <summary>
        /// Gets the selected connection.
        /// </summary>
        /// <returns>The IConnection object.</returns>
        private IConnection GetSelectedConnection()
        {
            // Needs exactly one selected row, and throws otherwise. It returns null if that row's
            // hidden cell holds no IConnection.
            if (this.ConnectionsDataGridView.SelectedRows.Count == 1)
            {
                return this.ConnectionsDataGridView.SelectedRows[0].Cells[(int)ConnectionListColumns.Connection].Value as IConnection;
            }
            else
            {
                throw new InvalidOperationException("Could not determine selected connection id.");
            }
        }

        #endregion

        /// <summary>
        /// Releases the unmanaged resources used by the <see cref="T:System.Windows.Forms.UserControl"/> and optionally releases the managed resources.
        /// </summary>
        /// <param name="disposing">true to release both managed and unmanaged resources; false to release only unmanaged resources.</param>
        protected override void Dispose(bool disposing)
        {
            // The components container is disposed only on an explicit dispose, not during
            // finalization; the base class handles the rest.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        #region Designer code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle3 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle4 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle5 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle6 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle7 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle8 = new DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MultiSoftwareUpdateView));
            DataGridViewCellStyle dataGridViewCellStyle9 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle10 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle11 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle12 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle13 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle14 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle15 = new DataGridViewCellStyle();
            this.ConnectionsDataGridView = new System.Windows.Forms.DataGridView();
            this.ConnectionIdColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.RefreshButtonColumn = new Nokia.CareSuite.PlugIns.MultiSoftwareUpdate.Controls.DataGridViewImageButtonColumn();
            this.ConnectionInfoColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ProductNameColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ProductCode = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.CurrentSoftwareColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.NewSoftwareColumn = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.InfoColumn = new Nokia.CareSuite.PlugIns.MultiSoftwareUpdate.Controls.DataGridViewImageButtonColumn();
            this.StartButtonColumn = new Nokia.CareSuite.PlugIns.MultiSoftwareUpdate.Controls.DataGridViewImageButtonColumn();
            this.ProgressColumn = new Nokia.CareSuite.PlugIns.MultiSoftwareUpdate.Controls.DataGridViewProgressBarColumn();
            this.StartAllButton = new Nokia.CareSuite.UI.Controls.CareSuiteButton();
            this.dataGridViewImageButtonColumn1 = new Nokia.CareSuite.PlugIns.MultiSoftwareUpdate.Controls.DataGridViewImageButtonColumn();
            this.dataGridViewImageButtonColumn2 = new Nokia.CareSuite.PlugIns.MultiSoftwareUpdate.Controls.DataGridViewImageButtonColumn();
            this.dataGridViewProgressBarColumn1 = new Nokia.CareSuite.PlugIns.MultiSoftwareUpdate.Controls.DataGridViewProgressBarColumn();
            this.lblConnectDevice = new System.Windows.Forms.Label();
            this.lblSelectPcSuite = new System.Windows.Forms.Label();
            this.picUsb = new System.Windows.Forms.PictureBox();
            this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn5 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.panel1.SuspendLayout();
            this.careSuiteButtonPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ConnectionsDataGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picUsb)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.picUsb);
            this.panel1.Controls.Add(this.lblSelectPcSuite);
            this.panel1.Controls.Add(this.lblConnectDevice);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Size = new System.Drawing.Size(885, 149);
            // 
            // careSuiteButtonPanel
            // 
            this.careSuiteButtonPanel.Controls.Add(this.StartAllButton);
            this.careSuiteButtonPanel.Location = new System.Drawing.Point(0, 495);
            this.careSuiteButtonPanel.Size = new System.Drawing.Size(885, 55);
            // 
            // ConnectionsDataGridView
            // 
            this.ConnectionsDataGridView.AllowUserToAddRows = false;
            this.ConnectionsDataGridView.AllowUserToDeleteRows = false;
            this.ConnectionsDataGridView.AllowUserToOrderColumns = true;
            this.ConnectionsDataGridView.BackgroundColor = System.Drawing.Color.White;
            this.ConnectionsDataGridView.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.ConnectionsDataGridView.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.None;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.White;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.Color.White;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.ConnectionsDataGridView.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.ConnectionsDataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.ConnectionsDataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ConnectionIdColumn,
            this.RefreshButtonColumn,
            this.ConnectionInfoColumn,
            this.ProductNameColumn,
            this.ProductCode,
            this.CurrentSoftwareColumn,
            this.NewSoftwareColumn,
            this.InfoColumn,
            this.StartButtonColumn,
            this.ProgressColumn});
            this.ConnectionsDataGridView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ConnectionsDataGridView.Location = new System.Drawing.Point(0, 177);
            this.ConnectionsDataGridView.MultiSelect = false;
            this.ConnectionsDataGridView.Name = "ConnectionsDataGridView";
            this.ConnectionsDataGridView.RowHeadersVisible = false;
            this.ConnectionsDataGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.ConnectionsDataGridView.Size = new System.Drawing.Size(885, 318);
            this.ConnectionsDataGridView.TabIndex = 0;
            this.ConnectionsDataGridView.CellContentClick += this.HandleConnectionsDataGridViewCellContentClick;
            this.ConnectionsDataGridView.EditingControlShowing += this.HandleConnectionsDataGridViewEditingControlShowing;
            // 
            // ConnectionIdColumn
            // 
            this.ConnectionIdColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.ColumnHeader;
            this.ConnectionIdColumn.HeaderText = "Connection";
            this.ConnectionIdColumn.Name = "ConnectionIdColumn";
            this.ConnectionIdColumn.Visible = false;
            // 
            // RefreshButtonColumn
            // 
            this.RefreshButtonColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCellsExceptHeader;
            this.RefreshButtonColumn.ButtonImageDisabled = Properties.Resources.RefreshButtonDisabled;
            this.RefreshButtonColumn.ButtonImageMouseOver = Properties.Resources.RefreshButtonMouseOver;
            this.RefreshButtonColumn.ButtonImageNormal = Properties.Resources.RefreshButtonNormal;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle2.BackColor = System.Drawing.Color.White;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(189)))), ((int)(((byte)(229)))), ((int)(((byte)(244)))));
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.Color.Black;
            this.RefreshButtonColumn.DefaultCellStyle = dataGridViewCellStyle2;
            this.RefreshButtonColumn.HeaderText = "";
            this.RefreshButtonColumn.Name = "RefreshButtonColumn";
            this.RefreshButtonColumn.ReadOnly = true;
            this.RefreshButtonColumn.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.RefreshButtonColumn.Width = 5;
            // 
            // ConnectionInfoColumn
            // 
            this.ConnectionInfoColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle3.BackColor = System.Drawing.Color.White;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(189)))), ((int)(((byte)(229)))), ((int)(((byte)(244)))));
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.Color.Black;
            this.ConnectionInfoColumn.DefaultCellStyle = dataGridViewCellStyle3;
            this.ConnectionInfoColumn.HeaderText = "Connection";
            this.ConnectionInfoColumn.Name = "ConnectionInfoColumn";
            this.ConnectionInfoColumn.ReadOnly = true;
            this.ConnectionInfoColumn.Width = 86;
            // 
            // ProductNameColumn
            // 
            this.ProductNameColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle4.BackColor = System.Drawing.Color.White;
            dataGridViewCellStyle4.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(189)))), ((int)(((byte)(229)))), ((int)(((byte)(244)))));
            dataGridViewCellStyle4.SelectionForeColor = System.Drawing.Color.Black;
            this.ProductNameColumn.DefaultCellStyle = dataGridViewCellStyle4;
            this.ProductNameColumn.HeaderText = "Product";
            this.ProductNameColumn.Name = "ProductNameColumn";
            this.ProductNameColumn.ReadOnly = true;
            // 
            // ProductCode
            // 
            this.ProductCode.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.ColumnHeader;
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle5.BackColor = System.Drawing.Color.White;
            dataGridViewCellStyle5.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(189)))), ((int)(((byte)(229)))), ((int)(((byte)(244)))));
            dataGridViewCellStyle5.SelectionForeColor = System.Drawing.Color.Black;
            this.ProductCode.DefaultCellStyle = dataGridViewCellStyle5;
            this.ProductCode.HeaderText = "Product Code";
            this.ProductCode.Name = "ProductCode";
            this.ProductCode.ReadOnly = true;
            this.ProductCode.Width = 97;
            // 
            // CurrentSoftwareColumn
            // 
            this.CurrentSoftwareColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle6.BackColor = System.Drawing.Color.White;
            dataGridViewCellStyle6.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(189)))), ((int)(((byte)(229)))), ((int)(((byte)(244)))));
            dataGridViewCellStyle6.SelectionForeColor = System.Drawing.Color.Black;
            this.CurrentSoftwareColumn.DefaultCellStyle = dataGridViewCellStyle6;
            this.CurrentSoftwareColumn.HeaderText = "Software Status";
            this.CurrentSoftwareColumn.Name = "CurrentSoftwareColumn";
            this.CurrentSoftwareColumn.ReadOnly = true;
            this.CurrentSoftwareColumn.Width = 105;
            // 
            // NewSoftwareColumn
            // 
            this.NewSoftwareColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            dataGridViewCellStyle7.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle7.BackColor = System.Drawing.Color.White;
            dataGridViewCellStyle7.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(189)))), ((int)(((byte)(229)))), ((int)(((byte)(244)))));
            dataGridViewCellStyle7.SelectionForeColor = System.Drawing.Color.Black;
            this.NewSoftwareColumn.DefaultCellStyle = dataGridViewCellStyle7;
            this.NewSoftwareColumn.DisplayStyle = System.Windows.Forms.DataGridViewComboBoxDisplayStyle.Nothing;
            this.NewSoftwareColumn.HeaderText = "New Software";
            this.NewSoftwareColumn.Name = "NewSoftwareColumn";
            this.NewSoftwareColumn.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.NewSoftwareColumn.Width = 80;
            // 
            // InfoColumn
            // 
            this.InfoColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.InfoColumn.ButtonImageDisabled = Properties.Resources.EmptyIcon;
            this.InfoColumn.ButtonImageMouseOver = Properties.Resources.EmptyIcon;
            this.InfoColumn.ButtonImageNormal = Properties.Resources.EmptyIcon;
            dataGridViewCellStyle8.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle8.BackColor = System.Drawing.Color.White;
            dataGridViewCellStyle8.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(189)))), ((int)(((byte)(229)))), ((int)(((byte)(244)))));
            dataGridViewCellStyle8.SelectionForeColor = System.Drawing.Color.Black;
            this.InfoColumn.DefaultCellStyle = dataGridViewCellStyle8;
            this.InfoColumn.HeaderText = "";
            this.InfoColumn.MinimumWidth = 20;
            this.InfoColumn.Name = "InfoColumn";
            this.InfoColumn.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.InfoColumn.Width = 20;
            // 
            // StartButtonColumn
            // 
            this.StartButtonColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.DisplayedCellsExceptHeader;
            this.StartButtonColumn.ButtonImageDisabled = ((System.Drawing.Image)(resources.GetObject("StartButtonColumn.ButtonImageDisabled")));
            this.StartButtonColumn.ButtonImageMouseOver = Properties.Resources.StartButtonMouseOver;
            this.StartButtonColumn.ButtonImageNormal = ((System.Drawing.Image)(resources.GetObject("StartButtonColumn.ButtonImageNormal")));
            dataGridViewCellStyle9.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle9.BackColor = System.Drawing.Color.White;
            dataGridViewCellStyle9.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(189)))), ((int)(((byte)(229)))), ((int)(((byte)(244)))));
            dataGridViewCellStyle9.SelectionForeColor = System.Drawing.Color.Black;
            this.StartButtonColumn.DefaultCellStyle = dataGridViewCellStyle9;
            this.StartButtonColumn.HeaderText = "";
            this.StartButtonColumn.MinimumWidth = 20;
            this.StartButtonColumn.Name = "StartButtonColumn";
            this.StartButtonColumn.ReadOnly = true;
            this.StartButtonColumn.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.StartButtonColumn.Width = 20;
            // 
            // ProgressColumn
            // 
            this.ProgressColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            dataGridViewCellStyle10.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle10.BackColor = System.Drawing.Color.White;
            dataGridViewCellStyle10.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(189)))), ((int)(((byte)(229)))), ((int)(((byte)(244)))));
            dataGridViewCellStyle10.SelectionForeColor = System.Drawing.Color.Black;
            this.ProgressColumn.DefaultCellStyle = dataGridViewCellStyle10;
            this.ProgressColumn.FillWeight = 200F;
            this.ProgressColumn.HeaderText = "Progress";
            this.ProgressColumn.MinimumWidth = 200;
            this.ProgressColumn.Name = "ProgressColumn";
            this.ProgressColumn.ReadOnly = true;
            this.ProgressColumn.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            // 
            // StartAllButton
            // 
            this.StartAllButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.StartAllButton.BackColor = System.Drawing.Color.Transparent;
            this.StartAllButton.Enabled = false;
            this.StartAllButton.Location = new System.Drawing.Point(767, 9);
            this.StartAllButton.Name = "StartAllButton";
            this.StartAllButton.Size = new System.Drawing.Size(105, 36);
            this.StartAllButton.TabIndex = 1;
            this.StartAllButton.Text = "Start All";
            this.StartAllButton.UseVisualStyleBackColor = true;
            this.StartAllButton.Click += new System.EventHandler(this.HandleStartAllButtonClick);
            // 
            // dataGridViewImageButtonColumn1
            // 
            this.dataGridViewImageButtonColumn1.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCellsExceptHeader;
            this.dataGridViewImageButtonColumn1.ButtonImageDisabled = Properties.Resources.RefreshButtonDisabled;
            this.dataGridViewImageButtonColumn1.ButtonImageMouseOver = Properties.Resources.RefreshButtonMouseOver;
            this.dataGridViewImageButtonColumn1.ButtonImageNormal = Properties.Resources.RefreshButtonNormal;
            dataGridViewCellStyle11.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle11.BackColor = System.Drawing.Color.White;
            dataGridViewCellStyle11.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(189)))), ((int)(((byte)(229)))), ((int)(((byte)(244)))));
            dataGridViewCellStyle11.SelectionForeColor = System.Drawing.Color.Black;
            this.dataGridViewImageButtonColumn1.DefaultCellStyle = dataGridViewCellStyle11;
            this.dataGridViewImageButtonColumn1.HeaderText = "";
            this.dataGridViewImageButtonColumn1.Name = "dataGridViewImageButtonColumn1";
            this.dataGridViewImageButtonColumn1.ReadOnly = true;
            this.dataGridViewImageButtonColumn1.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            // 
            // dataGridViewImageButtonColumn2
            // 
            this.dataGridViewImageButtonColumn2.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.DisplayedCellsExceptHeader;
            this.dataGridViewImageButtonColumn2.ButtonImageDisabled = ((System.Drawing.Image)(resources.GetObject("dataGridViewImageButtonColumn2.ButtonImageDisabled")));
            this.dataGridViewImageButtonColumn2.ButtonImageMouseOver = Properties.Resources.StartButtonMouseOver;
            this.dataGridViewImageButtonColumn2.ButtonImageNormal = ((System.Drawing.Image)(resources.GetObject("dataGridViewImageButtonColumn2.ButtonImageNormal")));
            this.dataGridViewImageButtonColumn2.DefaultCellStyle = dataGridViewCellStyle11;
            this.dataGridViewImageButtonColumn2.HeaderText = "";
            this.dataGridViewImageButtonColumn2.Name = "dataGridViewImageButtonColumn2";
            this.dataGridViewImageButtonColumn2.ReadOnly = true;
            this.dataGridViewImageButtonColumn2.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            // 
            // dataGridViewProgressBarColumn1
            // 
            this.dataGridViewProgressBarColumn1.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.dataGridViewProgressBarColumn1.HeaderText = "Progress";
            this.dataGridViewProgressBarColumn1.Name = "dataGridViewProgressBarColumn1";
            this.dataGridViewProgressBarColumn1.ReadOnly = true;
            this.dataGridViewProgressBarColumn1.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            // 
            // lblConnectDevice
            // 
            this.lblConnectDevice.AutoSize = true;
            this.lblConnectDevice.BackColor = System.Drawing.Color.Transparent;
            this.lblConnectDevice.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblConnectDevice.ForeColor = System.Drawing.Color.Black;
            this.lblConnectDevice.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblConnectDevice.Location = new System.Drawing.Point(40, 30);
            this.lblConnectDevice.Margin = new System.Windows.Forms.Padding(0, 0, 0, 3);
            this.lblConnectDevice.Name = "lblConnectDevice";
            this.lblConnectDevice.Size = new System.Drawing.Size(140, 13);
            this.lblConnectDevice.TabIndex = 20;
            this.lblConnectDevice.Text = "1. Please connect a device.";
            // 
            // lblSelectPcSuite
            // 
            this.lblSelectPcSuite.AutoSize = true;
            this.lblSelectPcSuite.BackColor = System.Drawing.Color.Transparent;
            this.lblSelectPcSuite.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblSelectPcSuite.ForeColor = System.Drawing.Color.Black;
            this.lblSelectPcSuite.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblSelectPcSuite.Location = new System.Drawing.Point(40, 43);
            this.lblSelectPcSuite.Margin = new System.Windows.Forms.Padding(0, 0, 0, 3);
            this.lblSelectPcSuite.Name = "lblSelectPcSuite";
            this.lblSelectPcSuite.Padding = new System.Windows.Forms.Padding(0, 0, 0, 10);
            this.lblSelectPcSuite.Size = new System.Drawing.Size(600, 23);
            this.lblSelectPcSuite.TabIndex = 21;
            this.lblSelectPcSuite.Text = "2. If device asks to select mode when it\'s connected, choose \"Ovi Suite mode\" or " +
    "\"PC Suite mode\" depending on the device.";
            // 
            // picUsb
            // 
            this.picUsb.BackColor = System.Drawing.Color.Transparent;
            this.picUsb.Dock = System.Windows.Forms.DockStyle.Top;
            this.picUsb.Image = global::Nokia.CareSuite.PlugIns.MultiSoftwareUpdate.Properties.Resources.UsbCable;
            this.picUsb.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.picUsb.InitialImage = global::Nokia.CareSuite.PlugIns.MultiSoftwareUpdate.Properties.Resources.UsbCable;
            this.picUsb.Location = new System.Drawing.Point(40, 66);
            this.picUsb.Margin = new System.Windows.Forms.Padding(0);
            this.picUsb.Name = "picUsb";
            this.picUsb.Size = new System.Drawing.Size(805, 38);
            this.picUsb.TabIndex = 22;
            this.picUsb.TabStop = false;
            // 
            // dataGridViewTextBoxColumn1
            // 
            this.dataGridViewTextBoxColumn1.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.ColumnHeader;
            this.dataGridViewTextBoxColumn1.HeaderText = "Connection";
            this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            this.dataGridViewTextBoxColumn1.Visible = false;
            // 
            // dataGridViewTextBoxColumn2
            // 
            this.dataGridViewTextBoxColumn2.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            dataGridViewCellStyle12.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle12.BackColor = System.Drawing.Color.White;
            dataGridViewCellStyle12.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(189)))), ((int)(((byte)(229)))), ((int)(((byte)(244)))));
            dataGridViewCellStyle12.SelectionForeColor = System.Drawing.Color.Black;
            this.dataGridViewTextBoxColumn2.DefaultCellStyle = dataGridViewCellStyle12;
            this.dataGridViewTextBoxColumn2.HeaderText = "Connection";
            this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
            this.dataGridViewTextBoxColumn2.ReadOnly = true;
            // 
            // dataGridViewTextBoxColumn3
            // 
            this.dataGridViewTextBoxColumn3.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            dataGridViewCellStyle13.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle13.BackColor = System.Drawing.Color.White;
            dataGridViewCellStyle13.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(189)))), ((int)(((byte)(229)))), ((int)(((byte)(244)))));
            dataGridViewCellStyle13.SelectionForeColor = System.Drawing.Color.Black;
            this.dataGridViewTextBoxColumn3.DefaultCellStyle = dataGridViewCellStyle13;
            this.dataGridViewTextBoxColumn3.HeaderText = "Product";
            this.dataGridViewTextBoxColumn3.Name = "dataGridViewTextBoxColumn3";
            this.dataGridViewTextBoxColumn3.ReadOnly = true;
            // 
            // dataGridViewTextBoxColumn4
            // 
            this.dataGridViewTextBoxColumn4.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.ColumnHeader;
            dataGridViewCellStyle14.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle14.BackColor = System.Drawing.Color.White;
            dataGridViewCellStyle14.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(189)))), ((int)(((byte)(229)))), ((int)(((byte)(244)))));
            dataGridViewCellStyle14.SelectionForeColor = System.Drawing.Color.Black;
            this.dataGridViewTextBoxColumn4.DefaultCellStyle = dataGridViewCellStyle14;
            this.dataGridViewTextBoxColumn4.HeaderText = "Product Code";
            this.dataGridViewTextBoxColumn4.Name = "dataGridViewTextBoxColumn4";
            this.dataGridViewTextBoxColumn4.ReadOnly = true;
            // 
            // dataGridViewTextBoxColumn5
            // 
            this.dataGridViewTextBoxColumn5.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            dataGridViewCellStyle15.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle15.BackColor = System.Drawing.Color.White;
            dataGridViewCellStyle15.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(189)))), ((int)(((byte)(229)))), ((int)(((byte)(244)))));
            dataGridViewCellStyle15.SelectionForeColor = System.Drawing.Color.Black;
            this.dataGridViewTextBoxColumn5.DefaultCellStyle = dataGridViewCellStyle15;
            this.dataGridViewTextBoxColumn5.HeaderText = "Software Status";
            this.dataGridViewTextBoxColumn5.Name = "dataGridViewTextBoxColumn5";
            this.dataGridViewTextBoxColumn5.ReadOnly = true;
            this.dataGridViewTextBoxColumn5.Width = 105;
            // 
            // MultiSoftwareUpdateView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.ConnectionsDataGridView);
            this.Name = "MultiSoftwareUpdateView";
            this.PlugInName = "Software Update";
            this.Size = new System.Drawing.Size(885, 550);
            this.Controls.SetChildIndex(this.panel1, 0);
            this.Controls.SetChildIndex(this.careSuiteButtonPanel, 0);
            this.Controls.SetChildIndex(this.ConnectionsDataGridView, 0);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.careSuiteButtonPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ConnectionsDataGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picUsb)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
