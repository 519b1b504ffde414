// Stand-in for the host application's framework: the contract between the page and a product
// adaptation's software update.
namespace Nokia.CareSuite.MultiTools.Primitives
{
    using System;
    using System.Collections.ObjectModel;
    using System.Windows.Forms;
    using Nokia.CareSuite.Connectivity;

    public enum SoftwareStatus
    {
        UpToDate,
        OutOfDate,
        NotAvailable,
        NotApplicable,
        PerhapsOutOfDate,
        NotUpToDate
    }

    public enum OperationType
    {
        Download,
        Flashing
    }

    public enum CareMessageBoxButtons
    {
        OKCancel,
        RetryCancel,
        AbortRetryIgnore
    }

    /// <summary>
    /// A product adaptation; its type is the adaptation name in the product configuration.
    /// </summary>
    public interface IProductAdaptation
    {
        string AdaptationType { get; }
    }

    /// <summary>
    /// Gives a new software updater or product info reader for a connection.
    /// </summary>
    public interface IMultiSoftwareUpdate
    {
        ISoftwareUpdate GetSoftwareUpdate(IConnection connection);

        IProductInfoReader GetProductInfoReader(IConnection connection);
    }

    /// <summary>
    /// Updates the software of one phone; Start returns at once and the events follow.
    /// </summary>
    public interface ISoftwareUpdate
    {
        event EventHandler<FlashingProgressEventArgs> OnProgress;

        event EventHandler<FlashingCompletedEventArgs> OnCompleted;

        event EventHandler<UserInteractionEventArgs> OnUserInteraction;

        void Start(string softwareVersion);

        /// <summary>
        /// Answers the last OnUserInteraction: true goes on, false refuses.
        /// </summary>
        void SetUserInteraction(bool continueAction);
    }

    public interface IAdvancedUserInteraction
    {
        event EventHandler<AdvancedUserInteractionEventArgs> OnAdvancedUserInteraction;

        void SetAdvancedUserInteraction(DialogResult result);
    }

    public interface IInputUserInteraction
    {
        event EventHandler<InputUserInteractionEventArgs> OnInputUserInteraction;

        void SetInputUserInteraction(DialogResult result, string value);
    }

    /// <summary>
    /// Reads a phone's software info; ReadAsync returns at once and ProductInfoReadCompleted follows.
    /// </summary>
    public interface IProductInfoReader
    {
        event EventHandler<ProductInfoReadCompletedEventArgs> ProductInfoReadCompleted;

        void ReadAsync();
    }

    public interface IProductInfo
    {
        string ProductCode { get; }

        string SoftwareVersion { get; }

        /// <summary>
        /// Newest first.
        /// </summary>
        ReadOnlyCollection<string> AvailableSoftwareVersions { get; }

        SoftwareStatus Status { get; }
    }

    public class ConnectionEventArgsBase : EventArgs
    {
        protected ConnectionEventArgsBase(IConnection connection)
        {
            this.Connection = connection;
        }

        public IConnection Connection { get; private set; }
    }

    public class ProductInfoReadCompletedEventArgs : ConnectionEventArgsBase
    {
        /// <summary>
        /// Carries either the product info or the error that stopped the read.
        /// </summary>
        public ProductInfoReadCompletedEventArgs(IConnection connection, IProductInfo productInfo, Exception error)
            : base(connection)
        {
            this.ProductInfo = productInfo;
            this.Error = error;
        }

        public IProductInfo ProductInfo { get; private set; }

        public Exception Error { get; private set; }
    }

    public class FlashingProgressEventArgs : ConnectionEventArgsBase
    {
        public FlashingProgressEventArgs(IConnection connection, int progressPercentage, OperationType operationType)
            : base(connection)
        {
            this.ProgressPercentage = progressPercentage;
            this.OperationType = operationType;
        }

        public int ProgressPercentage { get; private set; }

        public OperationType OperationType { get; private set; }
    }

    public class FlashingCompletedEventArgs : ConnectionEventArgsBase
    {
        /// <summary>
        /// A null error means the update succeeded.
        /// </summary>
        public FlashingCompletedEventArgs(IConnection connection, Exception error)
            : base(connection)
        {
            this.Error = error;
        }

        public Exception Error { get; private set; }
    }

    public class UserInteractionEventArgs : ConnectionEventArgsBase
    {
        public UserInteractionEventArgs(IConnection connection, string message, CareMessageBoxButtons messageBoxButtons)
            : base(connection)
        {
            this.Message = message;
            this.MessageBoxButtons = messageBoxButtons;
        }

        public string Message { get; private set; }

        public CareMessageBoxButtons MessageBoxButtons { get; private set; }
    }

    public class AdvancedUserInteractionEventArgs : UserInteractionEventArgs
    {
        public AdvancedUserInteractionEventArgs(IConnection connection, string title, string message, CareMessageBoxButtons messageBoxButtons)
            : base(connection, message, messageBoxButtons)
        {
            this.Title = title;
        }

        public string Title { get; private set; }
    }

    public class InputUserInteractionEventArgs : AdvancedUserInteractionEventArgs
    {
        public InputUserInteractionEventArgs(IConnection connection, string title, string message, CareMessageBoxButtons messageBoxButtons, string defaultValue)
            : base(connection, title, message, messageBoxButtons)
        {
            this.DefaultValue = defaultValue;
        }

        public string DefaultValue { get; private set; }
    }
}
