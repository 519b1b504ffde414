/*
 * Tests that drive the page through the Page helper. Each test starts from "add" commands that
 * give an id, a transport and, optionally, a product type, a software version and a product code.
 * The simulated reads and updates finish on worker threads after 150 ms steps, so each check of
 * their results first waits with WaitFor on a report line or a cell state. The version lists come
 * from products.txt: PT-100 offers 30.1, 20.5 and 10.2, newest first. This is why 20.5 reads as
 * out of date and 30.1 is the version installed by default.
 */
namespace Nokia.CareSuite.PlugIns.MultiSoftwareUpdate.Tests
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Linq;
    using System.Reflection;
    using System.Windows.Forms;
    using Host;
    using Nokia.CareSuite.PlugIns.MultiSoftwareUpdate.Controls;
    using Nokia.CareSuite.UI.Controls;
    using Xunit;

    /// <summary>
    /// One test a job of the page, driven through its own controls.
    /// </summary>
    public class PageTests
    {
        [Fact]
        public void OpenListsEachConnectionWithItsDescription()
        {
            using (Page page = new Page("add C1 USB", "add C2 USB ?", "add C3 USB XX-999 1.0 0000001", "add C4 USB PT-200 12.0 0590002"))
            {
                // Checked right after construction without waiting, so these texts come from the
                // connections alone, not from a read. They show, in order, no product, a product
                // of "?", a type missing from the configuration and a known type.
                Assert.Equal(new[] { "(Not connected)", "(Unknown)", "XX-999 (Not supported)", "PT-200 Phone 200" }, page.Grid.Rows.Cast<DataGridViewRow>().Select(row => row.Cells[Page.ProductInfo].Value));
            }
        }

        [Fact]
        public void ProductInfoFillsTheRowAndStartsOnlyWhereTheFeatureAllows()
        {
            // C5's software version "-" makes the simulated read fail; C3 is a PT-200 like C2 but
            // on WLAN.
            using (Page page = new Page("add C1 USB PT-100 20.5 0590001", "add C2 USB PT-200 12.0 0590002", "add C3 WLAN PT-200 11.0 0590003", "add C4 USB PT-300 4.0 0590004", "add C5 USB PT-100 - 0590005"))
            {
                // Both the success and the fail line of a read carry this template, so five lines
                // means every read has ended, including C5's failed one.
                page.WaitFor(() => page.Count("| Product: {0}, Software: {1} |") == 5);

                // 20.5 is not the first entry of PT-100's list, so the row shows out of date and
                // preselects 30.1 as the new software.
                Assert.Equal(new object[] { "0590001", "(Out of date)", "30.1" }, new[] { page.Value("C1", Page.ProductCode), page.Value("C1", Page.CurrentSoftware), page.Value("C1", Page.NewSoftware) });
                // The combo box offers the whole list in configuration order, the installed 20.5
                // included.
                Assert.Equal(new[] { "30.1", "20.5", "10.2" }, (IEnumerable<string>)((DataGridViewComboBoxCell)page.Row("C1").Cells[Page.NewSoftware]).DataSource);
                Assert.Equal(Color.Red, page.Row("C1").Cells[Page.CurrentSoftware].Style.ForeColor);
                Assert.Equal("(Up to date)", page.Value("C2", Page.CurrentSoftware));
                Assert.Equal(Color.Green, page.Row("C2").Cells[Page.CurrentSoftware].Style.ForeColor);
                // Only C1 and C2 can start: C3 is on WLAN, C4's type is not supported and C5's
                // read failed; being out of date, as C1 is, does not disable Start.
                Assert.Equal(new[] { true, true, false, false, false }, new[] { "C1", "C2", "C3", "C4", "C5" }.Select(id => page.Button(id, Page.Start).Enabled));
                Assert.Equal("Feature not supported", page.Button("C4", Page.InfoIcon).ToolTipText);
                Assert.Equal(StatusType.Warning, page.Status("C5"));
                Assert.Equal("The phone on C5 did not answer the software info request.", page.Button("C5", Page.InfoIcon).ToolTipText);

                // The identification line is reported for all five rows, C5 too, although its read
                // then fails.
                Assert.Equal(5, page.Count("Report Success | MultiSoftwareUpdate | Product identified. |"));
                Assert.Contains("Report Success | MultiSoftwareUpdate | Product: {0}, Software: {1} | C1 C1 (USB) | Product detected: PT-100 | PC: 0590001 | SW: 20.5", page.Output);
                Assert.Contains("Report Fail | MultiSoftwareUpdate | Product: {0}, Software: {1} | C5 C5 (USB) | Error during reading product information. | The phone on C5 did not answer the software info request.", page.Output);
            }
        }

        [Fact]
        public void LiveChangesReachTheRowsButNotThoseOfARunningUpdate()
        {
            using (Page page = new Page("add C1 USB PT-100 20.5 0590001"))
            {
                // With the page already open, changes made by commands reach the grid at once,
                // without WaitFor.
                page.Run("add C2 USB PT-200 12.0 0590002");
                Assert.Equal("PT-200 Phone 200", page.Value("C2", Page.ProductInfo));
                // Updating a connection with no product turns its row back into one without a
                // phone.
                page.Run("update C2 USB");
                Assert.Equal("(Not connected)", page.Value("C2", Page.ProductInfo));
                page.Run("remove C2");
                Assert.Null(page.Row("C2"));

                page.WaitFor(() => page.Button("C1", Page.Start).Enabled);
                page.Click("C1", Page.Start);
                // The update now waits for the security code, checking the phone once every 150 ms
                // step.
                page.WaitFor(() => page.Status("C1") == StatusType.InputUserInteraction);
                // A refresh and a removal during a running update leave that row's code and status
                // as they were.
                page.Connections.RefreshConnection(page.Connections.GetAllConnections()[0]);
                page.Run("remove C1");
                Assert.Equal("0590001", page.Value("C1", Page.ProductCode));
                Assert.Equal(StatusType.InputUserInteraction, page.Status("C1"));

                // The row goes only after the worker notices the removed phone, fails with that
                // error and completes.
                page.WaitFor(() => page.Row("C1") == null);
                Assert.Contains("Report Fail | MultiSoftwareUpdate | Flashing... | C1 C1 (USB) | Software update failed | The phone was removed during the update.", page.Output);
            }
        }

        [Fact]
        public void RefreshReservesTheConnectionAndReadsThePhoneAgain()
        {
            using (Page page = new Page("add C1 USB PT-100 20.5 0590001"))
            {
                page.WaitFor(() => (string)page.Value("C1", Page.CurrentSoftware) == "(Out of date)");
                ((HostConnection)page.Connections.GetAllConnections()[0]).Phone.SoftwareVersion = "30.1";
                page.Click("C1", Page.Refresh);

                page.WaitFor(() => (string)page.Value("C1", Page.CurrentSoftware) == "(Up to date)");
                // The refresh reserves C1 for the read and releases it afterwards, leaving the
                // reserved list empty.
                Assert.Equal(new[] { "Reserve C1; reserved: C1", "Release C1; reserved: " }, page.Reservations);
                Assert.Contains("Report Success | MultiSoftwareUpdate | Refresh | C1 C1 (USB) | Refresh completed", page.Output);
            }
        }

        [Fact]
        public void TheVersionChosenInTheRowIsTheOneInstalled()
        {
            using (Page page = new Page("add C1 USB PT-100 20.5 0590001"))
            {
                page.WaitFor(() => page.Button("C1", Page.Start).Enabled);
                // Under Mono the first edit of a combo box cell opens no editing control.
                page.WaitFor(() =>
                {
                    // Retried through WaitFor, which pumps between attempts, until an editing
                    // control exists.
                    page.Grid.CurrentCell = page.Row("C1").Cells[Page.NewSoftware];
                    return page.Grid.BeginEdit(false) && page.Grid.EditingControl != null;
                });
                ComboBox versions = (ComboBox)page.Grid.EditingControl;
                versions.SelectedItem = "10.2";
                // Setting SelectedItem in code does not raise SelectionChangeCommitted, so the
                // protected raiser is invoked through reflection for the grid to take the choice.
                typeof(ComboBox).GetMethod("OnSelectionChangeCommitted", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(versions, new object[] { EventArgs.Empty });
                page.Grid.EndEdit();

                page.Click("C1", Page.Start);
                AnswerPrompts(page, "C1", DialogResult.OK);

                // The installed version is 10.2, the one chosen, not the default 30.1.
                page.WaitFor(() => page.Row("C1").Cells[Page.CurrentSoftware].ToolTipText == "10.2");
            }
        }

        [Fact]
        public void UpdateRunsThroughItsPromptsAndEndsWithTheNewVersionOrTheError()
        {
            using (Page page = new Page("add C1 USB PT-100 20.5 0590001", "add C2 USB PT-200 11.0 0590002"))
            {
                page.WaitFor(() => page.Button("C1", Page.Start).Enabled && page.Button("C2", Page.Start).Enabled);
                page.Click("C1", Page.Start);
                // Both buttons are disabled at once by the click, before any progress arrives.
                Assert.False(page.Button("C1", Page.Start).Enabled || page.Button("C1", Page.Refresh).Enabled);
                // Download progress moves from 0 to 100 in steps of 20, one every 150 ms.
                page.WaitFor(() => page.ProgressCell("C1").Message == "Download: 40%");
                Assert.Equal(StatusType.Download, page.Status("C1"));

                page.WaitFor(() => page.Status("C1") == StatusType.InputUserInteraction);
                page.Answer("C1", DialogResult.OK, SimulatedSoftwareUpdate.SecurityCode);
                Assert.Equal("Security code|Type the phone's security code.", page.DialogText);
                page.WaitFor(() => page.Status("C1") == StatusType.UserInteraction);
                page.Answer("C1", DialogResult.OK);
                // The adaptation gives the simple question no caption; "Recovery title" comes from
                // the page.
                Assert.Equal("Recovery title|Keep the phone connected until the update has finished.", page.DialogText);
                page.WaitFor(() => page.Status("C1") == StatusType.AdvancedUserInteraction);
                // Ignore is neither Abort nor Cancel, so the update goes on to flashing.
                page.Answer("C1", DialogResult.Ignore);
                Assert.Equal("Battery low|The phone's battery is low. Go on with the update?", page.DialogText);
                page.WaitFor(() => page.ProgressCell("C1").Message == "Flashing: 40%");
                Assert.Equal(StatusType.Product, page.Status("C1"));

                // After a successful flash the adaptation refreshes the connection and the row is
                // read again, now with 30.1.
                page.WaitFor(() => page.Row("C1").Cells[Page.CurrentSoftware].ToolTipText == "30.1");
                Assert.Equal("(Up to date)", page.Value("C1", Page.CurrentSoftware));
                // After success the progress cell goes back to 0, an empty message and the normal
                // state.
                Assert.Equal(new object[] { 0, string.Empty, ProgressBarState.Normal }, new object[] { page.ProgressCell("C1").Value, page.ProgressCell("C1").Message, page.ProgressCell("C1").ProgressBarState });
                Assert.Contains("Report Success | MultiSoftwareUpdate | Flashing... | C1 C1 (USB) | Software update succeeded", page.Output);
                Assert.Equal(new[] { "Reserve C1; reserved: C1", "Release C1; reserved: " }, page.Reservations);

                page.Click("C2", Page.Start);
                // Cancel on the simple question refuses the update before the advanced question is
                // asked.
                AnswerPrompts(page, "C2", DialogResult.Cancel);
                page.WaitFor(() => page.ProgressCell("C2").ProgressBarState == ProgressBarState.Faulted);
                // A failed update leaves the bar full and faulted, with the error as its message.
                Assert.Equal(new object[] { 100, "The update was refused." }, new[] { page.ProgressCell("C2").Value, page.ProgressCell("C2").Message });
                Assert.Contains("Report Fail | MultiSoftwareUpdate | Flashing... | C2 C2 (USB) | Software update failed | The update was refused.", page.Output);
                // C2's product line appears twice, once from the first read and once after the
                // failed update.
                page.WaitFor(() => page.Count("Product detected: PT-200 | PC: 0590002") == 2);
            }
        }

        [Fact]
        public void StartAllStartsEveryPhoneThatCanStart()
        {
            // C3's type is PT-400, C4's read fails because of "-", and C5 has no phone at all.
            using (Page page = new Page("add C1 USB PT-100 20.5 0590001", "add C2 USB PT-200 12.0 0590002", "add C3 USB PT-400 1.0 0590003", "add C4 USB PT-100 - 0590004", "add C5 USB"))
            {
                // Four reads, because C5 has no phone to read.
                page.WaitFor(() => page.Count("| Product: {0}, Software: {1} |") == 4);
                Assert.True(page.StartAll.Enabled);
                page.StartAll.PerformClick();

                // Checked right after the click: only C1 and C2 are reserved, one after the other
                // in row order.
                Assert.Equal(new[] { "Reserve C1; reserved: C1", "Reserve C2; reserved: C1,C2" }, page.Reservations);
                Assert.False(page.StartAll.Enabled);
            }
        }

        [Fact]
        public void ANetworkModeChangeReadsEveryConnectedPhoneAgain()
        {
            using (Page page = new Page("add C1 USB PT-100 20.5 0590001", "add C2 USB PT-200 12.0 0590002", "add C3 USB"))
            {
                // C3 has no phone, so only C1 and C2 are read.
                page.WaitFor(() => page.Count("Product detected") == 2);
                page.Run("mode Offline");
                // The mode change reads each connected phone once more, so the total goes from 2
                // to 4.
                page.WaitFor(() => page.Count("Product detected") == 4);
                Assert.Equal(new[] { 2, 2 }, new[] { page.Count("Product identified. | C1"), page.Count("Product identified. | C2") });
            }
        }

        [Fact]
        public void AfterDeactivateConnectionEventsNoLongerChangeThePageUntilItIsActivatedAgain()
        {
            using (Page page = new Page("add C1 USB PT-100 20.5 0590001"))
            {
                page.WaitFor(() => page.StartAll.Enabled);
                ((IActivatable)page.View).Deactivate();
                // While the page is deactivated, an added connection, a mode change and a removal
                // all leave it untouched.
                page.Run("add C2 USB PT-200 12.0 0590002", "mode Offline", "remove C1");

                Assert.Null(page.Row("C2"));
                Assert.NotNull(page.Row("C1"));
                // The mode change made no new read, so the count stays at C1's first one.
                Assert.Equal(1, page.Count("Product identified."));

                page.Run("remove C2");
                ((IActivatable)page.View).Activate();
                // Activation rebuilds the grid from the connections there now; both are gone, so
                // it is empty and Start All is disabled.
                Assert.Equal(0, page.Grid.Rows.Count);
                Assert.False(page.StartAll.Enabled);
            }
        }

        /// <summary>
        /// Answers the three prompts of the simulated update: the security code, the simple
        /// question with the given answer and, if it went on, the advanced question.
        /// </summary>
        private static void AnswerPrompts(Page page, string connectionId, DialogResult simpleAnswer)
        {
            page.WaitFor(() => page.Status(connectionId) == StatusType.InputUserInteraction);
            // No value is typed, so the input dialog keeps the default that the simulated update
            // gives it, SecurityCode, and the code is accepted.
            page.Answer(connectionId, DialogResult.OK);
            page.WaitFor(() => page.Status(connectionId) == StatusType.UserInteraction);
            page.Answer(connectionId, simpleAnswer);
            // Only a simple answer of OK lets the update reach the advanced question; after Cancel
            // it fails before asking it.
            if (simpleAnswer == DialogResult.OK)
            {
                page.WaitFor(() => page.Status(connectionId) == StatusType.AdvancedUserInteraction);
                page.Answer(connectionId, DialogResult.Ignore);
            }
        }
    }
}
