namespace Summary2AddIn
{
    partial class ProbeInformationForm2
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
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.signalStrength = new System.Windows.Forms.PictureBox();
            this.batteryLevel = new System.Windows.Forms.PictureBox();
            this.sensorImage = new System.Windows.Forms.PictureBox();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.SerialNumberPrompt = new System.Windows.Forms.Label();
            this.NamePrompt = new System.Windows.Forms.Label();
            this.HighLimitPrompt = new System.Windows.Forms.Label();
            this.LowLimitPrompt = new System.Windows.Forms.Label();
            this.SerialNumber = new System.Windows.Forms.Label();
            this.ProbeName = new System.Windows.Forms.Label();
            this.HighLimit = new System.Windows.Forms.Label();
            this.LowLimit = new System.Windows.Forms.Label();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.signalStrength)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.batteryLevel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sensorImage)).BeginInit();
            this.tableLayoutPanel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 3;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 150F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.Controls.Add(this.signalStrength, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.batteryLevel, 2, 1);
            this.tableLayoutPanel1.Controls.Add(this.sensorImage, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanel2, 1, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 45F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(375, 126);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // signalStrength
            // 
            this.signalStrength.Dock = System.Windows.Forms.DockStyle.Fill;
            this.signalStrength.Location = new System.Drawing.Point(153, 84);
            this.signalStrength.Name = "signalStrength";
            this.signalStrength.Size = new System.Drawing.Size(106, 39);
            this.signalStrength.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.signalStrength.TabIndex = 0;
            this.signalStrength.TabStop = false;
            // 
            // batteryLevel
            // 
            this.batteryLevel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.batteryLevel.Location = new System.Drawing.Point(265, 84);
            this.batteryLevel.Name = "batteryLevel";
            this.batteryLevel.Size = new System.Drawing.Size(107, 39);
            this.batteryLevel.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.batteryLevel.TabIndex = 1;
            this.batteryLevel.TabStop = false;
            // 
            // sensorImage
            // 
            this.sensorImage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sensorImage.Location = new System.Drawing.Point(3, 3);
            this.sensorImage.Name = "sensorImage";
            this.tableLayoutPanel1.SetRowSpan(this.sensorImage, 2);
            this.sensorImage.Size = new System.Drawing.Size(144, 120);
            this.sensorImage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.sensorImage.TabIndex = 2;
            this.sensorImage.TabStop = false;
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.ColumnCount = 2;
            this.tableLayoutPanel1.SetColumnSpan(this.tableLayoutPanel2, 2);
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel2.Controls.Add(this.SerialNumber, 1, 0);
            this.tableLayoutPanel2.Controls.Add(this.ProbeName, 1, 1);
            this.tableLayoutPanel2.Controls.Add(this.HighLimit, 1, 2);
            this.tableLayoutPanel2.Controls.Add(this.LowLimit, 1, 3);
            this.tableLayoutPanel2.Controls.Add(this.LowLimitPrompt, 0, 3);
            this.tableLayoutPanel2.Controls.Add(this.HighLimitPrompt, 0, 2);
            this.tableLayoutPanel2.Controls.Add(this.NamePrompt, 0, 1);
            this.tableLayoutPanel2.Controls.Add(this.SerialNumberPrompt, 0, 0);
            this.tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel2.Location = new System.Drawing.Point(153, 3);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 4;
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel2.Size = new System.Drawing.Size(219, 75);
            this.tableLayoutPanel2.TabIndex = 3;
            // 
            // SerialNumberPrompt
            // 
            this.SerialNumberPrompt.AutoSize = true;
            this.SerialNumberPrompt.Dock = System.Windows.Forms.DockStyle.Fill;
            this.SerialNumberPrompt.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.SerialNumberPrompt.Location = new System.Drawing.Point(3, 0);
            this.SerialNumberPrompt.Name = "SerialNumberPrompt";
            this.SerialNumberPrompt.Size = new System.Drawing.Size(103, 18);
            this.SerialNumberPrompt.TabIndex = 2;
            this.SerialNumberPrompt.Text = "Serial Number: ";
            this.SerialNumberPrompt.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // NamePrompt
            // 
            this.NamePrompt.AutoSize = true;
            this.NamePrompt.Dock = System.Windows.Forms.DockStyle.Fill;
            this.NamePrompt.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.NamePrompt.Location = new System.Drawing.Point(3, 18);
            this.NamePrompt.Name = "NamePrompt";
            this.NamePrompt.Size = new System.Drawing.Size(103, 18);
            this.NamePrompt.TabIndex = 3;
            this.NamePrompt.Text = "Name: ";
            this.NamePrompt.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // HighLimitPrompt
            // 
            this.HighLimitPrompt.AutoSize = true;
            this.HighLimitPrompt.Dock = System.Windows.Forms.DockStyle.Fill;
            this.HighLimitPrompt.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.HighLimitPrompt.Location = new System.Drawing.Point(3, 36);
            this.HighLimitPrompt.Name = "HighLimitPrompt";
            this.HighLimitPrompt.Size = new System.Drawing.Size(103, 18);
            this.HighLimitPrompt.TabIndex = 4;
            this.HighLimitPrompt.Text = "High Limit: ";
            this.HighLimitPrompt.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // LowLimitPrompt
            // 
            this.LowLimitPrompt.AutoSize = true;
            this.LowLimitPrompt.Dock = System.Windows.Forms.DockStyle.Fill;
            this.LowLimitPrompt.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.LowLimitPrompt.Location = new System.Drawing.Point(3, 54);
            this.LowLimitPrompt.Name = "LowLimitPrompt";
            this.LowLimitPrompt.Size = new System.Drawing.Size(103, 21);
            this.LowLimitPrompt.TabIndex = 5;
            this.LowLimitPrompt.Text = "Low Limit: ";
            this.LowLimitPrompt.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // SerialNumber
            // 
            this.SerialNumber.AutoSize = true;
            this.SerialNumber.Dock = System.Windows.Forms.DockStyle.Fill;
            this.SerialNumber.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.SerialNumber.Location = new System.Drawing.Point(112, 0);
            this.SerialNumber.Name = "SerialNumber";
            this.SerialNumber.Size = new System.Drawing.Size(104, 18);
            this.SerialNumber.TabIndex = 11;
            this.SerialNumber.Text = "label7";
            this.SerialNumber.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // ProbeName
            // 
            this.ProbeName.AutoSize = true;
            this.ProbeName.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ProbeName.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.ProbeName.Location = new System.Drawing.Point(112, 18);
            this.ProbeName.Name = "ProbeName";
            this.ProbeName.Size = new System.Drawing.Size(104, 18);
            this.ProbeName.TabIndex = 12;
            this.ProbeName.Text = "label8";
            this.ProbeName.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // HighLimit
            // 
            this.HighLimit.AutoSize = true;
            this.HighLimit.Dock = System.Windows.Forms.DockStyle.Fill;
            this.HighLimit.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.HighLimit.Location = new System.Drawing.Point(112, 36);
            this.HighLimit.Name = "HighLimit";
            this.HighLimit.Size = new System.Drawing.Size(104, 18);
            this.HighLimit.TabIndex = 13;
            this.HighLimit.Text = "label9";
            this.HighLimit.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // LowLimit
            // 
            this.LowLimit.AutoSize = true;
            this.LowLimit.Dock = System.Windows.Forms.DockStyle.Fill;
            this.LowLimit.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.LowLimit.Location = new System.Drawing.Point(112, 54);
            this.LowLimit.Name = "LowLimit";
            this.LowLimit.Size = new System.Drawing.Size(104, 21);
            this.LowLimit.TabIndex = 14;
            this.LowLimit.Text = "label10";
            this.LowLimit.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // ProbeInformationForm2
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(375, 126);
            this.Controls.Add(this.tableLayoutPanel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ProbeInformationForm2";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "Probe Information";
            this.tableLayoutPanel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.signalStrength)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.batteryLevel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sensorImage)).EndInit();
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.PictureBox signalStrength;
        private System.Windows.Forms.PictureBox batteryLevel;
        private System.Windows.Forms.PictureBox sensorImage;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private System.Windows.Forms.Label SerialNumberPrompt;
        private System.Windows.Forms.Label NamePrompt;
        private System.Windows.Forms.Label HighLimitPrompt;
        private System.Windows.Forms.Label LowLimitPrompt;
        private System.Windows.Forms.Label SerialNumber;
        private System.Windows.Forms.Label ProbeName;
        private System.Windows.Forms.Label HighLimit;
        private System.Windows.Forms.Label LowLimit;
    }
}
