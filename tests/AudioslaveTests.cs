using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Audioslave.Tests {
    // Drives the tray form as Program builds it, the CoreAudioApi stand-in's default device,
    // and a device file of the HID stand-in (run under stubs/run).
    public class AudioslaveTests : IDisposable {
        private readonly string device = Path.GetTempFileName();

        private readonly CoreAudioApi.MMDevice audio = new CoreAudioApi.MMDeviceEnumerator().GetDefaultAudioEndpoint(CoreAudioApi.EDataFlow.eRender, CoreAudioApi.ERole.eMultimedia);

        private dummy form;

        public AudioslaveTests() {
            Properties.Settings.Default.usbDevice = this.device;
        }

        public void Dispose() {
            if (this.form != null) {
                this.Field<System.Windows.Forms.Timer>("tmr_mutedelay").Enabled = false;
                this.Field<System.Windows.Forms.Timer>("tmr_automute").Enabled = false;
                this.audio.AudioEndpointVolume.OnVolumeNotification -= (CoreAudioApi.AudioEndpointVolumeNotificationDelegate)Delegate.CreateDelegate(typeof(CoreAudioApi.AudioEndpointVolumeNotificationDelegate), this.form, "AudioEndpointVolume_OnVolumeNotification");
                this.Tray.Dispose();
                this.form.Dispose();
            }
            this.audio.AudioEndpointVolume.Mute = false;
            this.audio.AudioMeterInformation.MasterPeakValue = 0;
            Properties.Settings.Default.Reset();
            File.Delete(this.device);
        }

        private T Field<T>(string name) {
            return (T)typeof(dummy).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(this.form);
        }

        private System.Windows.Forms.NotifyIcon Tray {
            get { return this.Field<System.Windows.Forms.NotifyIcon>("trayicon"); }
        }

        private System.Windows.Forms.Menu.MenuItemCollection Menu {
            get { return this.Tray.ContextMenu.MenuItems; }
        }

        private void Click(string text) {
            this.Menu.Cast<System.Windows.Forms.MenuItem>().Single(mi => mi.Text == text).PerformClick();
        }

        private string TrayText {
            get { return this.Tray.Text; }
        }

        private string[] Reports {
            get { return File.ReadAllLines(this.device); }
        }

        // Runs the message loop (and so the form's timers) until the condition holds or the time is up.
        private static bool WaitFor(Func<bool> condition, int milliseconds) {
            Stopwatch watch = Stopwatch.StartNew();
            while (!condition() && watch.ElapsedMilliseconds < milliseconds) {
                System.Windows.Forms.Application.DoEvents();
                System.Threading.Thread.Sleep(20);
            }
            return condition();
        }

        [Fact]
        public void StartShowsTrayMenuCheckedAsSaved() {
            Properties.Settings.Default.reactOnsound = true;
            Properties.Settings.Default.reactOnmute = false;
            this.form = new dummy();
            Assert.Equal(new[] { "Einstellungen", "-", "Auf Stille reagieren", "Auf Mute reagieren", "-", "Anlage einschalten", "Anlage ausschalten", "-", "Beenden" },
                this.Menu.Cast<System.Windows.Forms.MenuItem>().Select(mi => mi.Text));
            Assert.True(this.Menu[2].Checked);
            Assert.False(this.Menu[3].Checked);
            Assert.True(this.Tray.Visible);
        }

        [Fact]
        public void MuteSwitchesOffAfterDelayUnmuteOnAtOnceAndUncheckedNeither() {
            Properties.Settings.Default.delayMute = 1;
            this.form = new dummy();
            this.audio.AudioEndpointVolume.Mute = true;
            Assert.Empty(this.Reports);
            Assert.True(WaitFor(() => this.Reports.Length == 1, 3000));
            Assert.Equal("0 50 10", this.Reports[0]);
            Assert.Equal("Verstärker abgeschaltet", this.TrayText);
            this.audio.AudioEndpointVolume.Mute = false;
            Assert.Equal(new[] { "0 50 10", "0 170 10" }, this.Reports);

            this.Click("Auf Mute reagieren");
            Assert.False(Properties.Settings.Default.reactOnmute);
            this.audio.AudioEndpointVolume.Mute = true;
            WaitFor(() => false, 1500);
            this.audio.AudioEndpointVolume.Mute = false;
            Assert.Equal(2, this.Reports.Length);
        }

        [Fact]
        public void SilenceMutesAndSwitchesOffUnlessUnchecked() {
            Properties.Settings.Default.reactOnsound = true;
            Properties.Settings.Default.delayAutoMute = 2;
            this.form = new dummy();
            this.Click("Auf Stille reagieren");
            WaitFor(() => false, 2500);
            Assert.False(this.audio.AudioEndpointVolume.Mute);
            Assert.Empty(this.Reports);

            this.Click("Auf Stille reagieren");
            this.audio.AudioMeterInformation.MasterPeakValue = 0.5f;
            Assert.True(WaitFor(() => this.TrayText == "Warte auf Stille...", 3000));
            System.Drawing.Icon waiting = this.Tray.Icon;
            WaitFor(() => false, 2100);
            Assert.Same(waiting, this.Tray.Icon);
            Assert.False(this.audio.AudioEndpointVolume.Mute);
            this.audio.AudioMeterInformation.MasterPeakValue = 0.1f;
            Assert.True(WaitFor(() => this.audio.AudioEndpointVolume.Mute, 5000));
            Assert.Equal(new[] { "0 50 10" }, this.Reports);
        }

        [Fact]
        public void ManualSwitchMovesServo() {
            this.form = new dummy();
            this.Click("Anlage einschalten");
            this.Click("Anlage ausschalten");
            Assert.Equal(new[] { "0 170 10", "0 50 10" }, this.Reports);
        }

        [Fact]
        public void MissingHardwareWarnsUntilSwitchSucceeds() {
            Properties.Settings.Default.usbDevice = this.device + ".missing";
            this.form = new dummy();
            this.Click("Anlage ausschalten");
            Assert.Equal("Hardware nicht gefunden!", this.TrayText);
            Properties.Settings.Default.usbDevice = this.device;
            this.Click("Anlage ausschalten");
            Assert.Equal(new[] { "0 50 10" }, this.Reports);
            Assert.Equal("Verstärker abgeschaltet", this.TrayText);

            // Unplugged: the failing servo's handle is closed through its SafeFileHandle.
            USBservo unplugged = this.Field<USBservo>("servo");
            File.Delete(this.device);
            this.Click("Anlage einschalten");
            Assert.Equal("Hardware nicht gefunden!", this.TrayText);
            Assert.True(((Microsoft.Win32.SafeHandles.SafeFileHandle)typeof(USBservo).GetField("mHandle", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(unplugged)).IsClosed);
        }

        [Fact]
        public void SettingsDialogSavesOnOkOnly() {
            frmConfig dialog = new frmConfig();
            Assert.Equal(this.device, dialog.Controls.Find("txtUsbDevice", true)[0].Text);
            ((System.Windows.Forms.NumericUpDown)dialog.Controls.Find("numServoposOn", true)[0]).Value = 200;
            ((System.Windows.Forms.NumericUpDown)dialog.Controls.Find("numAutomuteThreshold", true)[0]).Value = 0.35m;
            dialog.Show();
            ((System.Windows.Forms.Button)dialog.Controls.Find("btnOK", true)[0]).PerformClick();
            Assert.Equal(System.Windows.Forms.DialogResult.Yes, dialog.DialogResult);
            dialog.Dispose();
            Properties.Settings.Default.Reload();
            Assert.Equal(200, Properties.Settings.Default.servoposOn);
            Assert.Equal(0.35f, Properties.Settings.Default.automuteThreshold);

            dialog = new frmConfig();
            ((System.Windows.Forms.NumericUpDown)dialog.Controls.Find("numServoposOn", true)[0]).Value = 100;
            dialog.Show();
            ((System.Windows.Forms.Button)dialog.Controls.Find("btnCancel", true)[0]).PerformClick();
            dialog.Dispose();
            Properties.Settings.Default.Reload();
            Assert.Equal(200, Properties.Settings.Default.servoposOn);
        }

        [Fact]
        public void ServoFoundByIdsAmongSeveral() {
            string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(folder);
            string other = Path.Combine(folder, "1-vid_16c0&pid_05df"), servo = Path.Combine(folder, "2-vid_fedc&pid_ba98");
            File.WriteAllText(other, "");
            File.WriteAllText(servo, "");
            Environment.SetEnvironmentVariable("HID_DEVICES", folder);
            try {
                Assert.True(new USBservo(0xFEDC, 0xBA98).SetAngle(90, 5));
                Assert.Equal(new[] { "0 90 5" }, File.ReadAllLines(servo));
                Assert.Empty(File.ReadAllLines(other));
                Assert.Equal("Device not found", Assert.Throws<Exception>(() => new USBservo(0x16C0, 0xBA98)).Message);
            } finally {
                Directory.Delete(folder, true);
            }
        }
    }
}
