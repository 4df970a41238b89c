namespace Summary2AddIn
{
    partial class AlarmLimitsForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.highLimitPrompt = new System.Windows.Forms.Label();
            this.highLimitTextBox = new System.Windows.Forms.TextBox();
            this.lowLimitPrompt = new System.Windows.Forms.Label();
            this.lowLimitTextBox = new System.Windows.Forms.TextBox();
            this.errorLabel = new System.Windows.Forms.Label();
            this.buttonOK = new DevComponents.DotNetBar.ButtonX();
            this.buttonCancel = new DevComponents.DotNetBar.ButtonX();
            this.SuspendLayout();
            // 
            // highLimitPrompt
            // 
            this.highLimitPrompt.Location = new System.Drawing.Point(12, 15);
            this.highLimitPrompt.Name = "highLimitPrompt";
            this.highLimitPrompt.Size = new System.Drawing.Size(82, 20);
            this.highLimitPrompt.Text = "High Limit:";
            // 
            // highLimitTextBox
            // 
            this.highLimitTextBox.Location = new System.Drawing.Point(100, 12);
            this.highLimitTextBox.Name = "highLimitTextBox";
            this.highLimitTextBox.Size = new System.Drawing.Size(148, 20);
            this.highLimitTextBox.TabIndex = 0;
            // 
            // lowLimitPrompt
            // 
            this.lowLimitPrompt.Location = new System.Drawing.Point(12, 44);
            this.lowLimitPrompt.Name = "lowLimitPrompt";
            this.lowLimitPrompt.Size = new System.Drawing.Size(82, 20);
            this.lowLimitPrompt.Text = "Low Limit:";
            // 
            // lowLimitTextBox
            // 
            this.lowLimitTextBox.Location = new System.Drawing.Point(100, 41);
            this.lowLimitTextBox.Name = "lowLimitTextBox";
            this.lowLimitTextBox.Size = new System.Drawing.Size(148, 20);
            this.lowLimitTextBox.TabIndex = 1;
            // 
            // errorLabel
            // 
            this.errorLabel.ForeColor = System.Drawing.Color.Red;
            this.errorLabel.Location = new System.Drawing.Point(12, 70);
            this.errorLabel.Name = "errorLabel";
            this.errorLabel.Size = new System.Drawing.Size(236, 32);
            // 
            // buttonOK
            // 
            this.buttonOK.Location = new System.Drawing.Point(92, 108);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 2;
            this.buttonOK.Text = "OK";
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(173, 108);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 3;
            this.buttonCancel.Text = "Cancel";
            // 
            // AlarmLimitsForm
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(260, 143);
            this.Controls.Add(this.highLimitPrompt);
            this.Controls.Add(this.highLimitTextBox);
            this.Controls.Add(this.lowLimitPrompt);
            this.Controls.Add(this.lowLimitTextBox);
            this.Controls.Add(this.errorLabel);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AlarmLimitsForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Alarm Limits";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label highLimitPrompt;
        private System.Windows.Forms.TextBox highLimitTextBox;
        private System.Windows.Forms.Label lowLimitPrompt;
        private System.Windows.Forms.TextBox lowLimitTextBox;
        private System.Windows.Forms.Label errorLabel;
        private DevComponents.DotNetBar.ButtonX buttonOK;
        private DevComponents.DotNetBar.ButtonX buttonCancel;
    }
}
