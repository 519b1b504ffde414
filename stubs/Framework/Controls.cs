// Stand-in for the host application's framework: the controls and dialogs that plug-in pages are
// built from.
namespace Nokia.CareSuite.UI.Controls
{
    using System.Windows.Forms;

    /// <summary>
    /// A page that the host activates when it is shown and deactivates when it is left.
    /// </summary>
    public interface IActivatable
    {
        void Activate();

        void Deactivate();
    }

    public class CareSuiteButton : Button
    {
        /// <summary>
        /// Whether the button's image fills the button; the stand-in keeps the plain look.
        /// </summary>
        public bool ImageDocked { get; set; }
    }

    public class CareSuiteButtonPanel : Panel
    {
    }

    /// <summary>
    /// The frame of a plug-in page: a header panel on top and a button panel at the bottom,
    /// already in Controls for the page's designer code to fill.
    /// </summary>
    public class PlugInArea : UserControl
    {
        protected Panel panel1;

        protected CareSuiteButtonPanel careSuiteButtonPanel;

        public PlugInArea()
        {
            this.panel1 = new Panel();
            this.careSuiteButtonPanel = new CareSuiteButtonPanel();
            this.careSuiteButtonPanel.Dock = DockStyle.Bottom;
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.careSuiteButtonPanel);
        }

        public string PlugInName { get; set; }
    }
}

namespace Nokia.CareSuite.UI.Controls.Dialogs
{
    using System.Windows.Forms;

    /// <summary>
    /// A dialog that its own buttons close.
    /// </summary>
    public class WorkerDialog : Form
    {
        /// <summary>
        /// Closes the dialog; the DialogResult of the button that was clicked stays.
        /// </summary>
        protected void CloseWorkerDialog()
        {
            DialogResult result = this.DialogResult;
            this.Close();
            this.DialogResult = result;
        }
    }
}

namespace Nokia.CareSuite.UI.Controls.WarningDialog
{
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// Shows a message with the title as caption and one button per choice of the given buttons.
    /// </summary>
    public class WarningDialog : Form
    {
        public WarningDialog(string message, string title, MessageBoxButtons buttons, Icon icon)
        {
            this.Text = title;
            this.Icon = icon;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.ClientSize = new Size(420, 140);

            FlowLayoutPanel buttonPanel = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 40 };
            foreach (DialogResult result in Choices(buttons))
            {
                buttonPanel.Controls.Add(new Button { Text = result.ToString(), DialogResult = result });
            }

            this.Controls.Add(new Label { Text = message, Dock = DockStyle.Fill, Padding = new Padding(12) });
            this.Controls.Add(buttonPanel);
            this.AcceptButton = (IButtonControl)buttonPanel.Controls[0];
        }

        private static DialogResult[] Choices(MessageBoxButtons buttons)
        {
            switch (buttons)
            {
                case MessageBoxButtons.OKCancel:
                    return new[] { DialogResult.OK, DialogResult.Cancel };
                case MessageBoxButtons.AbortRetryIgnore:
                    return new[] { DialogResult.Abort, DialogResult.Retry, DialogResult.Ignore };
                case MessageBoxButtons.RetryCancel:
                    return new[] { DialogResult.Retry, DialogResult.Cancel };
                default:
                    return new[] { DialogResult.OK };
            }
        }
    }
}
