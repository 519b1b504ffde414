namespace Nokia.CareSuite.PlugIns.MultiSoftwareUpdate
{
    partial class InputDialog
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">
        /// true if managed resources should be disposed; 
        /// otherwise, false.
        /// </param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(InputDialog));
            this.inputLabel = new System.Windows.Forms.Label();
            this.inputButtonPanel = new Nokia.CareSuite.UI.Controls.CareSuiteButtonPanel();
            this.cancelButton = new Nokia.CareSuite.UI.Controls.CareSuiteButton();
            this.okButton = new Nokia.CareSuite.UI.Controls.CareSuiteButton();
            this.inputTextBox = new System.Windows.Forms.TextBox();
            this.inputButtonPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // inputLabel
            // 
            this.inputLabel.AutoSize = true;
            this.inputLabel.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.inputLabel.Location = new System.Drawing.Point(23, 20);
            this.inputLabel.Name = "inputLabel";
            this.inputLabel.Size = new System.Drawing.Size(0, 15);
            this.inputLabel.TabIndex = 1;
            // 
            // inputButtonPanel
            // 
            this.inputButtonPanel.Controls.Add(this.cancelButton);
            this.inputButtonPanel.Controls.Add(this.okButton);
            this.inputButtonPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.inputButtonPanel.Location = new System.Drawing.Point(0, 79);
            this.inputButtonPanel.Name = "inputButtonPanel";
            this.inputButtonPanel.Size = new System.Drawing.Size(344, 43);
            this.inputButtonPanel.TabIndex = 2;
            // 
            // cancelButton
            // 
            this.cancelButton.BackColor = System.Drawing.Color.Transparent;
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.ImageDocked = true;
            this.cancelButton.Location = new System.Drawing.Point(250, 3);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(94, 35);
            this.cancelButton.TabIndex = 1;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = false;
            this.cancelButton.Click += new System.EventHandler(this.HandleButtonClick);
            // 
            // okButton
            // 
            this.okButton.BackColor = System.Drawing.Color.Transparent;
            this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.okButton.ImageDocked = true;
            this.okButton.Location = new System.Drawing.Point(150, 3);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(94, 35);
            this.okButton.TabIndex = 2;
            this.okButton.Text = "OK";
            this.okButton.UseVisualStyleBackColor = false;
            this.okButton.Click += new System.EventHandler(this.HandleButtonClick);
            // 
            // inputTextBox
            // 
            this.inputTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.inputTextBox.Location = new System.Drawing.Point(12, 53);
            this.inputTextBox.MaxLength = 6;
            this.inputTextBox.Name = "inputTextBox";
            this.inputTextBox.Size = new System.Drawing.Size(320, 20);
            this.inputTextBox.TabIndex = 0;
            // 
            // InputDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(344, 122);
            this.Controls.Add(this.inputTextBox);
            this.Controls.Add(this.inputButtonPanel);
            this.Controls.Add(this.inputLabel);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "InputDialog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "";
            this.inputButtonPanel.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label inputLabel;
        private UI.Controls.CareSuiteButtonPanel inputButtonPanel;
        private UI.Controls.CareSuiteButton okButton;
        private UI.Controls.CareSuiteButton cancelButton;
        private System.Windows.Forms.TextBox inputTextBox;
    }
}
