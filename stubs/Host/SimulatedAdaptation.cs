// Stand-in for a phone's product adaptation and for the phone itself: reads and updates the
// software of the simulated phones that the stand-in host's connections hold.
namespace Host
{
    using System;
    using System.Collections.ObjectModel;
    using System.Threading;
    using System.Windows.Forms;
    using Nokia.CareSuite.Connectivity;
    using Nokia.CareSuite.MultiTools.Primitives;

    public sealed class SimulatedAdaptation : IProductAdaptation, IMultiSoftwareUpdate
    {
        /// <summary>
        /// Time of one step of a read or of an update.
        /// </summary>
        internal const int StepMilliseconds = 150;

        private readonly HostConnectionManager connectionManager;

        private readonly HostProductConfiguration productConfiguration;

        public SimulatedAdaptation(HostConnectionManager connectionManager, HostProductConfiguration productConfiguration)
        {
            this.connectionManager = connectionManager;
            this.productConfiguration = productConfiguration;
        }

        /// <summary>
        /// The adaptation name that products.txt gives the simulated products.
        /// </summary>
        public string AdaptationType
        {
            get { return "Simulated"; }
        }

        public ISoftwareUpdate GetSoftwareUpdate(IConnection connection)
        {
            return new SimulatedSoftwareUpdate((HostConnection)connection, this.connectionManager, this.productConfiguration);
        }

        public IProductInfoReader GetProductInfoReader(IConnection connection)
        {
            return new SimulatedProductInfoReader((HostConnection)connection, this.productConfiguration);
        }
    }

    public sealed class SimulatedProductInfo : IProductInfo
    {
        public string ProductCode { get; set; }

        public string SoftwareVersion { get; set; }

        public ReadOnlyCollection<string> AvailableSoftwareVersions { get; set; }

        public SoftwareStatus Status { get; set; }
    }

    public sealed class SimulatedProductInfoReader : IProductInfoReader
    {
        private readonly HostConnection connection;

        private readonly HostProductConfiguration productConfiguration;

        public SimulatedProductInfoReader(HostConnection connection, HostProductConfiguration productConfiguration)
        {
            this.connection = connection;
            this.productConfiguration = productConfiguration;
        }

        public event EventHandler<ProductInfoReadCompletedEventArgs> ProductInfoReadCompleted;

        /// <summary>
        /// Returns at once; the result is raised from a worker thread.
        /// </summary>
        public void ReadAsync()
        {
            SimulatedPhone phone = this.connection.Phone;
            ThreadPool.QueueUserWorkItem(delegate
            {
                Thread.Sleep(SimulatedAdaptation.StepMilliseconds);
                SimulatedProductInfo info = null;
                Exception error = null;
                if (phone == null || !phone.Connected || phone.SoftwareVersion == "-")
                {
                    error = new InvalidOperationException("The phone on " + this.connection.ConnectionId + " did not answer the software info request.");
                }
                else
                {
                    ReadOnlyCollection<string> versions = this.productConfiguration.GetSoftwareVersions(phone.ProductType);
                    info = new SimulatedProductInfo
                    {
                        ProductCode = phone.ProductCode,
                        SoftwareVersion = phone.SoftwareVersion,
                        AvailableSoftwareVersions = versions,
                        Status = versions.Count == 0 ? SoftwareStatus.NotAvailable : versions[0] == phone.SoftwareVersion ? SoftwareStatus.UpToDate : SoftwareStatus.OutOfDate,
                    };
                }

                this.ProductInfoReadCompleted(this, new ProductInfoReadCompletedEventArgs(this.connection, info, error));
            });
        }
    }

    /// <summary>
    /// Downloads the chosen version, asks for the security code, a confirmation and an advanced
    /// question, flashes the phone, and then restarts it.
    /// </summary>
    public sealed class SimulatedSoftwareUpdate : ISoftwareUpdate, IAdvancedUserInteraction, IInputUserInteraction
    {
        /// <summary>
        /// The security code that the phone accepts; the prompt offers it as its default value.
        /// </summary>
        public const string SecurityCode = "12345";

        private readonly HostConnection connection;

        private readonly HostConnectionManager connectionManager;

        private readonly HostProductConfiguration productConfiguration;

        private readonly AutoResetEvent answered = new AutoResetEvent(false);

        private object answer;

        public SimulatedSoftwareUpdate(HostConnection connection, HostConnectionManager connectionManager, HostProductConfiguration productConfiguration)
        {
            this.connection = connection;
            this.connectionManager = connectionManager;
            this.productConfiguration = productConfiguration;
        }

        public event EventHandler<FlashingProgressEventArgs> OnProgress;

        public event EventHandler<FlashingCompletedEventArgs> OnCompleted;

        public event EventHandler<UserInteractionEventArgs> OnUserInteraction;

        public event EventHandler<AdvancedUserInteractionEventArgs> OnAdvancedUserInteraction;

        public event EventHandler<InputUserInteractionEventArgs> OnInputUserInteraction;

        /// <summary>
        /// Returns at once; the update runs on a worker thread.
        /// </summary>
        public void Start(string softwareVersion)
        {
            SimulatedPhone phone = this.connection.Phone;
            new Thread(() => this.Run(phone, softwareVersion)) { IsBackground = true }.Start();
        }

        public void SetUserInteraction(bool continueAction)
        {
            this.Answer(continueAction);
        }

        public void SetAdvancedUserInteraction(DialogResult result)
        {
            this.Answer(result);
        }

        public void SetInputUserInteraction(DialogResult result, string value)
        {
            this.Answer(result == DialogResult.OK ? value : null);
        }

        private void Answer(object value)
        {
            this.answer = value;
            this.answered.Set();
        }

        private void Run(SimulatedPhone phone, string softwareVersion)
        {
            Exception error = null;
            try
            {
                if (softwareVersion == null || phone == null || !this.productConfiguration.GetSoftwareVersions(phone.ProductType).Contains(softwareVersion))
                {
                    throw new InvalidOperationException("Software version '" + softwareVersion + "' is not available for this phone.");
                }

                this.Progress(phone, OperationType.Download);

                this.OnInputUserInteraction(this, new InputUserInteractionEventArgs(this.connection, "Security code", "Type the phone's security code.", CareMessageBoxButtons.OKCancel, SecurityCode));
                object code = this.WaitForAnswer(phone);
                if (code == null)
                {
                    throw new OperationCanceledException("The security code was not given.");
                }

                if ((string)code != SecurityCode)
                {
                    throw new UnauthorizedAccessException("Wrong security code.");
                }

                this.OnUserInteraction(this, new UserInteractionEventArgs(this.connection, "Keep the phone connected until the update has finished.", CareMessageBoxButtons.OKCancel));
                if (!(bool)this.WaitForAnswer(phone))
                {
                    throw new OperationCanceledException("The update was refused.");
                }

                this.OnAdvancedUserInteraction(this, new AdvancedUserInteractionEventArgs(this.connection, "Battery low", "The phone's battery is low. Go on with the update?", CareMessageBoxButtons.AbortRetryIgnore));
                DialogResult result = (DialogResult)this.WaitForAnswer(phone);
                if (result == DialogResult.Abort || result == DialogResult.Cancel)
                {
                    throw new OperationCanceledException("The update was aborted.");
                }

                this.Progress(phone, OperationType.Flashing);
                phone.SoftwareVersion = softwareVersion;
            }
            catch (Exception exception)
            {
                error = exception;
            }

            this.OnCompleted(this, new FlashingCompletedEventArgs(this.connection, error));
            if (error == null)
            {
                // The phone restarts with its new software, and the host sees the change.
                this.connectionManager.RefreshConnection(this.connection);
            }
        }

        private void Progress(SimulatedPhone phone, OperationType operationType)
        {
            for (int percentage = 0; percentage <= 100; percentage += 20)
            {
                CheckConnected(phone);
                this.OnProgress(this, new FlashingProgressEventArgs(this.connection, percentage, operationType));
                Thread.Sleep(SimulatedAdaptation.StepMilliseconds);
            }
        }

        private object WaitForAnswer(SimulatedPhone phone)
        {
            while (!this.answered.WaitOne(SimulatedAdaptation.StepMilliseconds))
            {
                CheckConnected(phone);
            }

            return this.answer;
        }

        private static void CheckConnected(SimulatedPhone phone)
        {
            if (!phone.Connected)
            {
                throw new InvalidOperationException("The phone was removed during the update.");
            }
        }
    }
}
