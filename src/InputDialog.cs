using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;

using Nokia.CareSuite.UI.Controls.Dialogs;

namespace Nokia.CareSuite.PlugIns.MultiSoftwareUpdate
{
    [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1402:FileMayOnlyContainASingleClass", Justification = "Internal class")]
    public sealed partial class InputDialog : WorkerDialog
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="title"> Title </param>
        /// <param name="message"> message text</param>
        /// <param name="buttons">buttons</param>
        /// <param name="defaultValue">Default value</param>
        public InputDialog(string title, string message, MessageBoxButtons buttons, string defaultValue)
        {
            this.InitializeComponent();

            // Only OKCancel is accepted; any other value throws after the components are already
            // built.
            if (buttons != MessageBoxButtons.OKCancel)
            {
                throw new NotImplementedException("OKCancel implemented");
            }

            this.Text = title;
            this.inputLabel.Text = message;
            // The designer sets MaxLength to 6, which limits typing but not text set from code.
            this.inputTextBox.Text = defaultValue;
        }

        /// <summary>
        /// Input value
        /// </summary>
        public string Value
        {
            get { return this.inputTextBox.Text; }
            set { this.inputTextBox.Text = value; }
        }

        /// <summary>
        /// Raises the Closing event.
        /// </summary>
        /// <param name="args"> CancelEventArgs  </param>
        protected override void OnClosing(System.ComponentModel.CancelEventArgs args)
        {
            base.OnClosing(args);
        }

        /// <summary>
        /// Handles the button operation
        /// </summary>
        /// <param name="sender"> Object </param>
        /// <param name="e"> EventArgs </param>
        private void HandleButtonClick(object sender, EventArgs e)
        {
            // Both buttons come here; the button's DialogResult tells OK from Cancel.
            this.CloseWorkerDialog();
        }
    }
}
