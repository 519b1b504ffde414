/*
 * Holds the status shown for one connection row: a StatusType, the icon chosen for it, a message,
 * an optional title, a button flag, dialog buttons and a default input value. Each constructor
 * stores the status first and then calls SetPicture, which picks the image from that status, so
 * the image matches the status given at construction. All properties except MessageBoxButtons can
 * be set only by the constructors.
 */
using Nokia.CareSuite.PlugIns.MultiSoftwareUpdate.Properties;
using Windows = System.Windows.Forms;

namespace Nokia.CareSuite.PlugIns.MultiSoftwareUpdate
{
    using System;
    using System.Diagnostics;
    using System.Drawing;

    [DebuggerDisplay("Status = {Status}; Message = {Message}")]
    internal sealed class StatusEntry
    {
        /// <summary>
        /// Gives a plain status with the button disabled, an empty message, a null Title and
        /// DefaultValue, and OKCancel buttons.
        /// </summary>
        public StatusEntry(StatusType status)
            : this(status, false, string.Empty)
        {
        }

        public StatusEntry(StatusType status, bool buttonEnabled, string message)
        {
            this.Status = status;
            this.SetPicture();
            this.ButtonEnabled = buttonEnabled;
            // Null and empty messages both end as string.Empty, so Message is never null from this
            // constructor.
            this.Message = string.IsNullOrEmpty(message) ? string.Empty : message;
        }

        public StatusEntry(StatusType status, bool buttonEnabled, string message, string title, Windows.MessageBoxButtons buttons)
        {
            this.Status = status;
            this.SetPicture();
            this.ButtonEnabled = buttonEnabled;
            // Message and title fall back to empty text on null, while DefaultValue stays null in
            // this constructor.
            this.Message = message ?? string.Empty;
            this.Title = title ?? string.Empty;
            this.MessageBoxButtons = buttons;
        }

        public StatusEntry(StatusType status, bool buttonEnabled, string message, string title, Windows.MessageBoxButtons buttons, string defaultValue)
        {
            this.Status = status;
            this.SetPicture();
            this.ButtonEnabled = buttonEnabled;
            this.Message = message ?? string.Empty;
            this.Title = title ?? string.Empty;
            this.MessageBoxButtons = buttons;
            // Unlike message and title, defaultValue is stored as given, null included.
            this.DefaultValue = defaultValue;
        }

        public StatusType Status { get; private set; }

        public Image Image { get; private set; }

        public string Message { get; private set; }

        public string Title { get; private set; }

        public bool ButtonEnabled { get; private set; }

        public string DefaultValue { get; private set; }

        /// <summary>
        /// OKCancel is the value kept when a constructor does not set buttons, as the first two do
        /// not.
        /// </summary>
        private Windows.MessageBoxButtons messageBoxButtons = Windows.MessageBoxButtons.OKCancel;

        public Windows.MessageBoxButtons MessageBoxButtons
        {
            get
            {
                return this.messageBoxButtons;
            }
            set
            {
                this.messageBoxButtons = value;
            }
        }

        /// <summary>
        /// Has no default case, so a Status outside the listed values leaves Image null. All three
        /// interaction statuses share the warning icon.
        /// </summary>
        private void SetPicture()
        {
            switch (this.Status)
            {
                case StatusType.Empty:
                    this.Image = Resources.EmptyIcon;
                    break;

                case StatusType.Product:
                    this.Image = Resources.ProductIcon;
                    break;

                case StatusType.Error:
                    this.Image = Resources.ErrorIcon;
                    break;

                case StatusType.Info:
                    this.Image = Resources.ErrorIcon;
                    break;

                case StatusType.Warning:
                    this.Image = Resources.WarningIcon;
                    break;

                case StatusType.Progress:
                    this.Image = Resources.ProgressIcon;
                    break;

                case StatusType.Download:
                    this.Image = Resources.DownloadIcon;
                    break;

                case StatusType.UserInteraction:
                    this.Image = Resources.WarningIcon;
                    break;

                case StatusType.AdvancedUserInteraction:
                    this.Image = Resources.WarningIcon;
                    break;

                case StatusType.InputUserInteraction:
                    this.Image = Resources.WarningIcon;
                    break;
            }
        }
    }
}
