/*
 * Tests the software-update page's rules by driving its model, container, presenter and list rows.
 * Most tests build a real model through Model, which runs host text commands such as "add C1 USB
 * PT-100 20.5 0590001" against this instance's connection manager and registers the simulated
 * adaptation. Read pushes product-info results straight into the model's completion handler, so no
 * reader has to run. Where a collaborator only needs to answer, a Recorder proxy stands in, and
 * its recorded calls are what the assertions check. Everything the host services write goes into
 * one StringWriter, which tests read back afterwards.
 */
namespace Nokia.CareSuite.PlugIns.MultiSoftwareUpdate.Tests
{
    using System;
    using System.Collections.ObjectModel;
    using System.Drawing;
    using System.IO;
    using System.Linq;
    using System.Windows.Forms;
    using Host;
    using Nokia.CareSuite.Connectivity;
    using Nokia.CareSuite.MultiTools.Primitives;
    using Xunit;

    /// <summary>
    /// The rules, branches and error paths that the page's jobs rest on.
    /// </summary>
    public class RuleTests
    {
        /// <summary>
        /// Static, so every test shares it; it points at products.txt in the test assembly's base
        /// directory.
        /// </summary>
        private static readonly HostProductConfiguration Configuration = new HostProductConfiguration(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "products.txt"));

        /// <summary>
        /// Model wraps this in a synchronized writer before handing it to the host services, and
        /// Page.ReservationLines parses it afterwards.
        /// </summary>
        private readonly StringWriter output = new StringWriter();

        /// <summary>
        /// Host commands add connections here, and the model and the adaptations look them up here.
        /// </summary>
        private readonly HostConnectionManager connections = new HostConnectionManager();

        [Fact]
        public void AnUpdateCanStartOnlyOnAReadUpdatablePhoneWithAVersionChosenAndNoneRunning()
        {
            // Nothing has been read for C1 yet, so a start is refused.
            IMultiSoftwareUpdateModel model = this.Model("add C1 USB PT-100 20.5 0590001");
            IConnection phone = this.connections.GetAllConnections()[0];
            Assert.False(model.CanStartSoftwareUpdate(phone));

            // Reads every SoftwareStatus in enum order, each offering version 30.1, and keeps the
            // statuses that allow a start; ToArray runs the side-effecting Where once per value.
            SoftwareStatus[] updatable = Enum.GetValues(typeof(SoftwareStatus)).Cast<SoftwareStatus>().Where(status => { Read(model, phone, Info(status, "30.1")); return model.CanStartSoftwareUpdate(phone); }).ToArray();
            Assert.Equal(new[] { SoftwareStatus.UpToDate, SoftwareStatus.OutOfDate }, updatable);

            // A failed read (null info with an error) must undo the updatable state left by the
            // loop.
            Read(model, phone, null, new InvalidOperationException("no answer"));
            Assert.False(model.CanStartSoftwareUpdate(phone));

            Read(model, phone, Info(SoftwareStatus.OutOfDate, "30.1"));
            // An empty selection blocks a start; "10.2", although not among the offered "30.1", is
            // enough to allow one.
            model.SetSelectedSoftwareInfo(phone, string.Empty);
            Assert.False(model.CanStartSoftwareUpdate(phone));
            model.SetSelectedSoftwareInfo(phone, "10.2");
            Assert.True(model.CanStartSoftwareUpdate(phone));

            // Once started, the update counts as running, and a second start must neither throw
            // nor make it startable again.
            model.StartSoftwareUpdate(phone);
            Assert.False(model.CanStartSoftwareUpdate(phone));
            model.StartSoftwareUpdate(phone);
            Assert.False(model.CanStartSoftwareUpdate(phone));
            this.connections.Remove("C1");
        }

        [Fact]
        public void OnlySupportedTypesOfRegisteredAdaptationsGetAnUpdaterWhateverTheNameCase()
        {
            // Four connections: a known product, an unknown product code, one added with only "?"
            // for its details, and a PT-500.
            IMultiSoftwareUpdateModel model = this.Model("add C1 USB PT-100 20.5 0590001", "add C2 USB XX-999 1.0 0590002", "add C3 USB ?", "add C4 USB PT-500 2.0 0590004");
            MultiSoftwareUpdateContainer container = new MultiSoftwareUpdateContainer(Configuration);
            SimulatedAdaptation adaptation = new SimulatedAdaptation(this.connections, Configuration);
            // Every member of this adaptation answers "SIMULATED" in upper case, so the match
            // against the simulated adaptation must ignore case.
            container.AddSupport(new Recorder<IProductAdaptation>(name => "SIMULATED").Object, adaptation);

            // In ConnectionId order, only C1 gets both an updater and an info reader.
            Assert.Equal(new[] { true, false, false, false }, this.connections.GetAllConnections().OrderBy(connection => connection.ConnectionId).Select(connection => container.GetSoftwareUpdate(connection) != null && container.GetProductInfoReader(connection) != null));

            Exception error = null;
            model.SoftwareUpdateCompleted += (sender, e) => error = e.Error;
            // Starting C4, which has no update adaptation, is reported through
            // SoftwareUpdateCompleted rather than thrown, and its reservation is released with
            // nothing reserved.
            model.StartSoftwareUpdate(this.connections.GetAllConnections().Single(connection => connection.ConnectionId == "C4"));
            Assert.Equal("Connection C4 has no adaptation of software update", error.Message);
            Assert.Equal(new[] { "Release C4; reserved: " }, Page.ReservationLines(this.output.ToString()));
        }

        [Fact]
        public void PresenterTurnsAnswersIntoConsentAndTheAdaptationsButtonsIntoTheFormsSet()
        {
            // The presenter is built only on recorders, so its effects are read back from their
            // recorded calls.
            Recorder<IMultiSoftwareUpdateView> view = new Recorder<IMultiSoftwareUpdateView>();
            Recorder<IMultiSoftwareUpdateModel> model = new Recorder<IMultiSoftwareUpdateModel>();
            MultiSoftwareUpdatePresenter presenter = new MultiSoftwareUpdatePresenter(view.Object, model.Object);
            // Every member of this connection answers "C1", ConnectionId included.
            IConnection phone = new Recorder<IConnection>(name => "C1").Object;

            DialogResult[] answers = { DialogResult.None, DialogResult.OK, DialogResult.Cancel, DialogResult.Abort, DialogResult.Retry, DialogResult.Ignore, DialogResult.Yes, DialogResult.No };
            foreach (DialogResult answer in answers)
            {
                presenter.HandleUserInteractionResponse(phone, answer);
            }

            // Cancel and Abort become false; every other answer, None included, becomes true.
            Assert.Equal(new object[] { true, true, false, false, true, true, true, true }, model.Calls("HandleUserInteractionResponse").Select(args => args[1]));

            // The presenter subscribed once to UserInteractionRequested; the handler was recorded
            // as the argument of the add accessor, so calling it raises the event.
            EventHandler<UserInteractionEventArgs> prompt = (EventHandler<UserInteractionEventArgs>)model.Calls("add_UserInteractionRequested").Single()[0];
            foreach (CareMessageBoxButtons buttons in new[] { CareMessageBoxButtons.OKCancel, CareMessageBoxButtons.RetryCancel, CareMessageBoxButtons.AbortRetryIgnore, (CareMessageBoxButtons)9 })
            {
                prompt(null, new UserInteractionEventArgs(phone, "message", buttons));
            }

            // Each known button set maps to its forms counterpart; the unknown value 9 falls back
            // to OKCancel.
            Assert.Equal(new object[] { MessageBoxButtons.OKCancel, MessageBoxButtons.RetryCancel, MessageBoxButtons.AbortRetryIgnore, MessageBoxButtons.OKCancel }, view.Calls("UserInteractionRequested").Select(args => args[2]));
        }

        [Fact]
        public void ARowShowsTheSoftwareStatusAndOffersStartOnlyForAnUpdatableSupportedProduct()
        {
            IConnection phone = new Recorder<IConnection>(name => "C1").Object;
            // PerhapsOutOfDate and NotUpToDate share the "(Not upgradeable)" text; only UpToDate
            // and OutOfDate enable Start.
            var rows = new[]
            {
                new { Status = SoftwareStatus.UpToDate, Text = "(Up to date)", Color = Color.Green, Start = true },
                new { Status = SoftwareStatus.OutOfDate, Text = "(Out of date)", Color = Color.Red, Start = true },
                new { Status = SoftwareStatus.NotAvailable, Text = "(Not available)", Color = Color.Red, Start = false },
                new { Status = SoftwareStatus.NotApplicable, Text = "(Not applicable)", Color = Color.Red, Start = false },
                new { Status = SoftwareStatus.PerhapsOutOfDate, Text = "(Not upgradeable)", Color = Color.Red, Start = false },
                new { Status = SoftwareStatus.NotUpToDate, Text = "(Not upgradeable)", Color = Color.Red, Start = false },
            };
            foreach (var row in rows)
            {
                // With versions "2.0" and "1.0" offered, the first one, "2.0", becomes the
                // selection.
                ConnectionListItem item = new ConnectionListItem(phone, string.Empty, null, Info(row.Status, "2.0", "1.0"), true);
                Assert.Equal(new object[] { row.Text, row.Color, row.Start, "2.0" }, new object[] { item.CurrentSoftwareInfo, item.CurrentSoftwareColor, item.StartButtonEnabled, item.SelectedSoftwareInfo });
            }

            // UpToDate still disables Start when the last argument is false or when no version is
            // offered.
            Assert.False(new ConnectionListItem(phone, string.Empty, null, Info(SoftwareStatus.UpToDate, "2.0"), false).StartButtonEnabled);
            Assert.False(new ConnectionListItem(phone, string.Empty, null, Info(SoftwareStatus.UpToDate), true).StartButtonEnabled);
            // A row built without product info shows black, disables Start and offers no versions.
            ConnectionListItem unread = new ConnectionListItem(phone, string.Empty, null);
            Assert.Equal(new object[] { Color.Black, false, 0 }, new object[] { unread.CurrentSoftwareColor, unread.StartButtonEnabled, unread.NewSoftwareInfo.Count });
        }

        [Fact]
        public void TheInputDialogTakesOnlyOkAndCancel()
        {
            // Any buttons other than OK and Cancel make the constructor throw.
            Assert.Throws<NotImplementedException>(() => new InputDialog("title", "message", MessageBoxButtons.YesNo, "12345"));
        }

        [Fact]
        public void AnAnswerReachesOnlyAnUpdateThatIsStillRunning()
        {
            IMultiSoftwareUpdateModel model = this.Model("add C1 USB PT-100 20.5 0590001");
            IConnection phone = this.connections.GetAllConnections()[0];
            Recorder<ISoftwareUpdate> update = new Recorder<ISoftwareUpdate>();
            // The updater factory answers every member with the recorded update, so each start
            // uses it.
            model.AddSupport(new Recorder<IProductAdaptation>(name => "Simulated").Object, new Recorder<IMultiSoftwareUpdate>(name => update.Object).Object);
            // A version is chosen but no product info is read; StartSoftwareUpdate is called
            // directly here.
            model.SetSelectedSoftwareInfo(phone, "30.1");

            model.StartSoftwareUpdate(phone);
            // An answer while running reaches SetUserInteraction; after the completion handler is
            // invoked, the later false answer must be dropped.
            model.HandleUserInteractionResponse(phone, true);
            ((EventHandler<FlashingCompletedEventArgs>)update.Calls("add_OnCompleted").Single()[0])(update.Object, new FlashingCompletedEventArgs(phone, null));
            model.HandleUserInteractionResponse(phone, false);

            Assert.Equal(new object[] { true }, update.Calls("SetUserInteraction").Select(args => args[0]));
            // Start receives the selected version as its first argument.
            Assert.Equal(new[] { "30.1" }, update.Calls("Start").Select(args => (string)args[0]));
        }

        /// <summary>
        /// Builds product 0590001 at version 20.5 with the given status and versions, in the given
        /// order.
        /// </summary>
        private static SimulatedProductInfo Info(SoftwareStatus status, params string[] versions)
        {
            return new SimulatedProductInfo { ProductCode = "0590001", SoftwareVersion = "20.5", Status = status, AvailableSoftwareVersions = new ReadOnlyCollection<string>(versions) };
        }

        /// <summary>
        /// Calls the completion handler of the concrete model directly, with a null sender.
        /// </summary>
        private static void Read(IMultiSoftwareUpdateModel model, IConnection phone, IProductInfo info, Exception error = null)
        {
            ((MultiSoftwareUpdateModel)model).HandleProductInfoReadingCompleted(null, new ProductInfoReadCompletedEventArgs(phone, info, error));
        }

        /// <summary>
        /// The model as the view builds it, on the stand-in services, with the given connections
        /// and the simulated adaptation.
        /// </summary>
        private IMultiSoftwareUpdateModel Model(params string[] commands)
        {
            TextWriter writer = TextWriter.Synchronized(this.output);
            HostApplicationNetworkMode networkMode = new HostApplicationNetworkMode();
            // Commands create connections and write to the shared output.
            HostCommands host = new HostCommands(this.connections, networkMode, writer);
            foreach (string command in commands)
            {
                host.Execute(command);
            }

            IMultiSoftwareUpdateModel model = new MultiSoftwareUpdateModel(this.connections, Configuration, new HostActionReporting(writer), networkMode, new HostReservationManager(writer));
            SimulatedAdaptation adaptation = new SimulatedAdaptation(this.connections, Configuration);
            // The simulated adaptation serves both as the product adaptation and as its updater.
            model.AddSupport(adaptation, adaptation);
            return model;
        }
    }
}
