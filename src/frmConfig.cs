namespace Audioslave {
    public class frmConfig : System.Windows.Forms.Form {

        private System.Windows.Forms.Label lblUsbDevice;

        private System.Windows.Forms.TextBox txtUsbDevice;

        private System.Windows.Forms.Label lblServoposOn;

        private System.Windows.Forms.NumericUpDown numServoposOn;

        private System.Windows.Forms.Label lblServoposOff;

        private System.Windows.Forms.NumericUpDown numServoposOff;

        private System.Windows.Forms.Label lblServoDuration;

        private System.Windows.Forms.NumericUpDown numServoDuration;

        private System.Windows.Forms.Label lblDelayMute;

        private System.Windows.Forms.NumericUpDown numDelayMute;

        private System.Windows.Forms.Label lblDelayAutoMute;

        private System.Windows.Forms.NumericUpDown numDelayAutoMute;

        private System.Windows.Forms.Label lblAutomuteThreshold;

        private System.Windows.Forms.NumericUpDown numAutomuteThreshold;

        private System.Windows.Forms.Button btnOK;

        private System.Windows.Forms.Button btnCancel;

        public frmConfig() {
            this.InitializeComponent();
            this.txtUsbDevice.Text = Properties.Settings.Default.usbDevice;
            this.numServoposOn.Value = Properties.Settings.Default.servoposOn;
            this.numServoposOff.Value = Properties.Settings.Default.servoposOff;
            this.numServoDuration.Value = Properties.Settings.Default.servoDuration;
            this.numDelayMute.Value = Properties.Settings.Default.delayMute;
            this.numDelayAutoMute.Value = Properties.Settings.Default.delayAutoMute;
            this.numAutomuteThreshold.Value = (decimal)Properties.Settings.Default.automuteThreshold;
        }

        private void btnOK_Click(object sender, System.EventArgs e) {
            Properties.Settings.Default.usbDevice = this.txtUsbDevice.Text;
            Properties.Settings.Default.servoposOn = (int)this.numServoposOn.Value;
            Properties.Settings.Default.servoposOff = (int)this.numServoposOff.Value;
            Properties.Settings.Default.servoDuration = (int)this.numServoDuration.Value;
            Properties.Settings.Default.delayMute = (int)this.numDelayMute.Value;
            Properties.Settings.Default.delayAutoMute = (int)this.numDelayAutoMute.Value;
            Properties.Settings.Default.automuteThreshold = (float)this.numAutomuteThreshold.Value;
            Properties.Settings.Default.Save();
        }

        private void InitializeComponent() {
            this.lblUsbDevice = new System.Windows.Forms.Label();
            this.txtUsbDevice = new System.Windows.Forms.TextBox();
            this.lblServoposOn = new System.Windows.Forms.Label();
            this.numServoposOn = new System.Windows.Forms.NumericUpDown();
            this.lblServoposOff = new System.Windows.Forms.Label();
            this.numServoposOff = new System.Windows.Forms.NumericUpDown();
            this.lblServoDuration = new System.Windows.Forms.Label();
            this.numServoDuration = new System.Windows.Forms.NumericUpDown();
            this.lblDelayMute = new System.Windows.Forms.Label();
            this.numDelayMute = new System.Windows.Forms.NumericUpDown();
            this.lblDelayAutoMute = new System.Windows.Forms.Label();
            this.numDelayAutoMute = new System.Windows.Forms.NumericUpDown();
            this.lblAutomuteThreshold = new System.Windows.Forms.Label();
            this.numAutomuteThreshold = new System.Windows.Forms.NumericUpDown();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.numServoposOn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numServoposOff)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numServoDuration)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numDelayMute)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numDelayAutoMute)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numAutomuteThreshold)).BeginInit();
            this.SuspendLayout();
            // 
            // lblUsbDevice
            // 
            this.lblUsbDevice.AutoSize = true;
            this.lblUsbDevice.Location = new System.Drawing.Point(12, 15);
            this.lblUsbDevice.Name = "lblUsbDevice";
            this.lblUsbDevice.Text = "USB-Gerät (Pfad):";
            // 
            // txtUsbDevice
            // 
            this.txtUsbDevice.Location = new System.Drawing.Point(180, 12);
            this.txtUsbDevice.Name = "txtUsbDevice";
            this.txtUsbDevice.Size = new System.Drawing.Size(280, 20);
            this.txtUsbDevice.TabIndex = 0;
            // 
            // lblServoposOn
            // 
            this.lblServoposOn.AutoSize = true;
            this.lblServoposOn.Location = new System.Drawing.Point(12, 41);
            this.lblServoposOn.Name = "lblServoposOn";
            this.lblServoposOn.Text = "Servoposition ein (0-255):";
            // 
            // numServoposOn
            // 
            this.numServoposOn.Location = new System.Drawing.Point(180, 38);
            this.numServoposOn.Maximum = new decimal(new int[] { 255, 0, 0, 0 });
            this.numServoposOn.Name = "numServoposOn";
            this.numServoposOn.Size = new System.Drawing.Size(80, 20);
            this.numServoposOn.TabIndex = 1;
            // 
            // lblServoposOff
            // 
            this.lblServoposOff.AutoSize = true;
            this.lblServoposOff.Location = new System.Drawing.Point(12, 67);
            this.lblServoposOff.Name = "lblServoposOff";
            this.lblServoposOff.Text = "Servoposition aus (0-255):";
            // 
            // numServoposOff
            // 
            this.numServoposOff.Location = new System.Drawing.Point(180, 64);
            this.numServoposOff.Maximum = new decimal(new int[] { 255, 0, 0, 0 });
            this.numServoposOff.Name = "numServoposOff";
            this.numServoposOff.Size = new System.Drawing.Size(80, 20);
            this.numServoposOff.TabIndex = 2;
            // 
            // lblServoDuration
            // 
            this.lblServoDuration.AutoSize = true;
            this.lblServoDuration.Location = new System.Drawing.Point(12, 93);
            this.lblServoDuration.Name = "lblServoDuration";
            this.lblServoDuration.Text = "Servodauer (0-255):";
            // 
            // numServoDuration
            // 
            this.numServoDuration.Location = new System.Drawing.Point(180, 90);
            this.numServoDuration.Maximum = new decimal(new int[] { 255, 0, 0, 0 });
            this.numServoDuration.Name = "numServoDuration";
            this.numServoDuration.Size = new System.Drawing.Size(80, 20);
            this.numServoDuration.TabIndex = 3;
            // 
            // lblDelayMute
            // 
            this.lblDelayMute.AutoSize = true;
            this.lblDelayMute.Location = new System.Drawing.Point(12, 119);
            this.lblDelayMute.Name = "lblDelayMute";
            this.lblDelayMute.Text = "Verzögerung bei Mute (s):";
            // 
            // numDelayMute
            // 
            this.numDelayMute.Location = new System.Drawing.Point(180, 116);
            this.numDelayMute.Maximum = new decimal(new int[] { 3600, 0, 0, 0 });
            this.numDelayMute.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numDelayMute.Name = "numDelayMute";
            this.numDelayMute.Size = new System.Drawing.Size(80, 20);
            this.numDelayMute.TabIndex = 4;
            // 
            // lblDelayAutoMute
            // 
            this.lblDelayAutoMute.AutoSize = true;
            this.lblDelayAutoMute.Location = new System.Drawing.Point(12, 145);
            this.lblDelayAutoMute.Name = "lblDelayAutoMute";
            this.lblDelayAutoMute.Text = "Verzögerung bei Stille (s):";
            // 
            // numDelayAutoMute
            // 
            this.numDelayAutoMute.Location = new System.Drawing.Point(180, 142);
            this.numDelayAutoMute.Maximum = new decimal(new int[] { 3600, 0, 0, 0 });
            this.numDelayAutoMute.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numDelayAutoMute.Name = "numDelayAutoMute";
            this.numDelayAutoMute.Size = new System.Drawing.Size(80, 20);
            this.numDelayAutoMute.TabIndex = 5;
            // 
            // lblAutomuteThreshold
            // 
            this.lblAutomuteThreshold.AutoSize = true;
            this.lblAutomuteThreshold.Location = new System.Drawing.Point(12, 171);
            this.lblAutomuteThreshold.Name = "lblAutomuteThreshold";
            this.lblAutomuteThreshold.Text = "Schwelle für Stille (0-1):";
            // 
            // numAutomuteThreshold
            // 
            this.numAutomuteThreshold.DecimalPlaces = 2;
            this.numAutomuteThreshold.Increment = new decimal(new int[] { 5, 0, 0, 131072 });
            this.numAutomuteThreshold.Location = new System.Drawing.Point(180, 168);
            this.numAutomuteThreshold.Maximum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numAutomuteThreshold.Name = "numAutomuteThreshold";
            this.numAutomuteThreshold.Size = new System.Drawing.Size(80, 20);
            this.numAutomuteThreshold.TabIndex = 6;
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.Yes;
            this.btnOK.Location = new System.Drawing.Point(304, 202);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 7;
            this.btnOK.Text = "OK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(385, 202);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 8;
            this.btnCancel.Text = "Abbrechen";
            // 
            // frmConfig
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(472, 237);
            this.Controls.Add(this.lblUsbDevice);
            this.Controls.Add(this.txtUsbDevice);
            this.Controls.Add(this.lblServoposOn);
            this.Controls.Add(this.numServoposOn);
            this.Controls.Add(this.lblServoposOff);
            this.Controls.Add(this.numServoposOff);
            this.Controls.Add(this.lblServoDuration);
            this.Controls.Add(this.numServoDuration);
            this.Controls.Add(this.lblDelayMute);
            this.Controls.Add(this.numDelayMute);
            this.Controls.Add(this.lblDelayAutoMute);
            this.Controls.Add(this.numDelayAutoMute);
            this.Controls.Add(this.lblAutomuteThreshold);
            this.Controls.Add(this.numAutomuteThreshold);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmConfig";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Audioslave - Einstellungen";
            ((System.ComponentModel.ISupportInitialize)(this.numServoposOn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numServoposOff)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numServoDuration)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numDelayMute)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numDelayAutoMute)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numAutomuteThreshold)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
