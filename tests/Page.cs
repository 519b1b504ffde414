namespace Nokia.CareSuite.PlugIns.MultiSoftwareUpdate.Tests
{
    using System;
    using System.Diagnostics;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using System.Threading;
    using System.Windows.Forms;
    using Host;
    using Nokia.CareSuite.Connectivity;
    using Nokia.CareSuite.PlugIns.MultiSoftwareUpdate.Controls;
    using Nokia.CareSuite.UI.Controls;
    using Xunit;

    /// <summary>
    /// The page joined as the stand-in host joins it, shown in a form, with what the stand-in
    /// reporting and reservation manager write kept in Output.
    /// </summary>
    internal sealed class Page : IDisposable
    {
        /// <summary>
        /// Column indexes into each row's cells, used by Value, Button, Click and Status.
        /// </summary>
        public const int Refresh = 1, ProductInfo = 3, ProductCode = 4, CurrentSoftware = 5, NewSoftware = 6, InfoIcon = 7, Start = 8, Progress = 9;

        private readonly StringWriter output = new StringWriter();

        private readonly HostCommands commands;

        private readonly Form form;

        public Page(params string[] commands)
        {
            // The reporting, the reservation manager and the commands all get this synchronized
            // wrapper, so lines written from different threads do not interleave.
            TextWriter writer = TextWriter.Synchronized(this.output);
            this.Connections = new HostConnectionManager();
            HostProductConfiguration configuration = new HostProductConfiguration(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "products.txt"));
            HostApplicationNetworkMode networkMode = new HostApplicationNetworkMode();
            this.commands = new HostCommands(this.Connections, networkMode, writer);
            this.View = new MultiSoftwareUpdateView(this.Connections, configuration, new HostActionReporting(writer), networkMode, new HostReservationManager(writer));
            SimulatedAdaptation adaptation = new SimulatedAdaptation(this.Connections, configuration);
            this.View.AddSupport(adaptation, adaptation);
            // Commands given to the constructor run before the form exists and before activation,
            // so their connections are already there when the page first fills its grid.
            this.Run(commands);
            this.form = new Form { ClientSize = this.View.Size };
            this.form.Controls.Add(this.View);
            this.form.Show();
            // The grid must be the only DataGridView directly under the view, or Single throws.
            this.Grid = this.View.Controls.OfType<DataGridView>().Single();
            // Searches the whole control tree, since the button is not a direct child of the view;
            // exactly one button may carry this text.
            this.StartAll = Descendants(this.View).OfType<CareSuiteButton>().Single(button => button.Text == "Start All");
            ((IActivatable)this.View).Activate();
        }

        public HostConnectionManager Connections { get; private set; }

        public MultiSoftwareUpdateView View { get; private set; }

        public DataGridView Grid { get; private set; }

        public Button StartAll { get; private set; }

        /// <summary>
        /// The caption and the texts of the last dialog answered.
        /// </summary>
        public string DialogText { get; private set; }

        public string[] Output
        {
            // Splits all text written so far on each access, so a test sees lines written since
            // its last read.
            get { return Lines(this.output.ToString()); }
        }

        public string[] Reservations
        {
            get { return ReservationLines(this.output.ToString()); }
        }

        public void Run(params string[] commands)
        {
            foreach (string command in commands)
            {
                this.commands.Execute(command);
            }
        }

        public DataGridViewRow Row(string connectionId)
        {
            // Gives null when no row holds a connection with this id, which tests use to check
            // that a row is gone; the first cell of every row must hold an IConnection.
            return this.Grid.Rows.Cast<DataGridViewRow>().SingleOrDefault(row => ((IConnection)row.Cells[0].Value).ConnectionId == connectionId);
        }

        public object Value(string connectionId, int column)
        {
            // A missing row makes Row return null, so this and the other cell helpers throw
            // instead of returning a value.
            return this.Row(connectionId).Cells[column].Value;
        }

        public DataGridViewImageButtonCell Button(string connectionId, int column)
        {
            return (DataGridViewImageButtonCell)this.Row(connectionId).Cells[column];
        }

        public DataGridViewProgressBarCell ProgressCell(string connectionId)
        {
            return (DataGridViewProgressBarCell)this.Row(connectionId).Cells[Progress];
        }

        public StatusType Status(string connectionId)
        {
            // The status is read from the info icon cell of the row.
            return this.Button(connectionId, InfoIcon).AdditionalInfo.Status;
        }

        public int Count(string text)
        {
            // Counts lines that contain the text, not occurrences, so a line holding it twice
            // counts once.
            return this.Output.Count(line => line.Contains(text));
        }

        /// <summary>
        /// Pumps the UI until the condition holds, failing after ten seconds.
        /// </summary>
        public void WaitFor(Func<bool> condition)
        {
            Stopwatch watch = Stopwatch.StartNew();
            // The condition is checked before any pumping, so one that already holds returns at
            // once.
            while (!condition())
            {
                // On timeout the failure message carries the whole output, to show how far the
                // page got.
                Assert.True(watch.Elapsed < TimeSpan.FromSeconds(10), "timed out; output:" + Environment.NewLine + string.Join(Environment.NewLine, this.Output));
                // Lets queued UI work run between checks; the sleep keeps the loop from spinning.
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        public void Click(string connectionId, int column)
        {
            // Calls the grid's protected OnCellContentClick through reflection, so the view's
            // CellContentClick handling runs as for a click, without mouse input.
            typeof(DataGridView).GetMethod("OnCellContentClick", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(this.Grid, new object[] { new DataGridViewCellEventArgs(column, this.Row(connectionId).Index) });
        }

        /// <summary>
        /// Clicks the status icon and answers the dialog it opens with the given button, typing the
        /// value first into an input dialog.
        /// </summary>
        public void Answer(string connectionId, DialogResult result, string value = null)
        {
            // The timer is started before the click, because a modal dialog shown by the click
            // keeps Click from returning until the dialog closes; the timer goes on ticking in
            // that dialog's message loop.
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 };
            timer.Tick += delegate
            {
                // Takes the last modal form that is open, so a dialog opened on top of another is
                // the one answered.
                Form dialog = Application.OpenForms.Cast<Form>().LastOrDefault(form => form.Modal);
                if (dialog != null)
                {
                    // Stopped before the button is pressed, so a later tick cannot answer a second
                    // dialog in the same call.
                    timer.Stop();
                    // The caption first, then the direct Label children, joined by "|", for
                    // example "Security code|Type the phone's security code.".
                    this.DialogText = dialog.Text + "|" + string.Join("|", dialog.Controls.OfType<Label>().Select(label => label.Text));
                    // Without a value, or in a dialog that is not an InputDialog, the dialog keeps
                    // the text it opened with.
                    if (dialog is InputDialog input && value != null)
                    {
                        input.Value = value;
                    }

                    // Throws when the dialog has no button with the wanted result.
                    Descendants(dialog).OfType<Button>().First(button => button.DialogResult == result).PerformClick();
                }
            };
            timer.Start();
            this.Click(connectionId, InfoIcon);
            // Disposing also stops the timer when no modal dialog turned up during the click.
            timer.Dispose();
        }

        /// <summary>
        /// Takes every phone off its connection so that no update or read is left running, lets
        /// their last events reach the page, and closes it.
        /// </summary>
        public void Dispose()
        {
            foreach (IConnection connection in this.Connections.GetAllConnections())
            {
                this.Connections.Remove(connection.ConnectionId);
            }

            Stopwatch watch = Stopwatch.StartNew();
            // Pumps for a fixed 500 ms, which is more than three 150 ms steps of the simulated
            // adaptation. A worker that checks its phone once a step therefore sees the removal,
            // and its completion events are handled before the form is disposed.
            while (watch.ElapsedMilliseconds < 500)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }

            this.form.Dispose();
        }

        private static string[] Lines(string output)
        {
            // Empty entries are dropped, so the trailing newline gives no empty last line.
            return output.Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
        }

        /// <summary>
        /// The lines that the stand-in reservation manager wrote.
        /// </summary>
        public static string[] ReservationLines(string output)
        {
            // Ordinal prefix match with the trailing space, for lines such as "Reserve C1;
            // reserved: C1".
            return Lines(output).Where(line => line.StartsWith("Reserve ", StringComparison.Ordinal) || line.StartsWith("Release ", StringComparison.Ordinal)).ToArray();
        }

        public static System.Collections.Generic.IEnumerable<Control> Descendants(Control control)
        {
            // Lazy, depth-first: each child comes right before its own descendants.
            return control.Controls.Cast<Control>().SelectMany(child => new[] { child }.Concat(Descendants(child)));
        }
    }
}
