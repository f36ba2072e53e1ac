using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.IO.USB;
using System.Runtime.InteropServices;
using System.Windows.Forms;
namespace Audioslave.Properties {
    [DebuggerNonUserCode()]
    [System.Runtime.CompilerServices.CompilerGenerated()]
    [GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        [global::System.ComponentModel.EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Audioslave.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static System.Drawing.Bitmap speaker {
            get {
                object obj = ResourceManager.GetObject("speaker", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static System.Drawing.Bitmap speaker_hearing {
            get {
                object obj = ResourceManager.GetObject("speaker_hearing", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static System.Drawing.Bitmap speaker_off {
            get {
                object obj = ResourceManager.GetObject("speaker_off", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static System.Drawing.Bitmap speaker_warn {
            get {
                object obj = ResourceManager.GetObject("speaker_warn", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
    }
}
namespace Audioslave {
    public class dummy : System.Windows.Forms.Form {
        
        private System.Windows.Forms.NotifyIcon trayicon = new System.Windows.Forms.NotifyIcon();

        private CoreAudioApi.MMDevice audioDevice;

        private USBservo servo = null;

        private bool lastmute = false;

        private System.Windows.Forms.MenuItem mi_reactOnMute;

        private System.Windows.Forms.MenuItem mi_reactOnSilence;

        private System.Windows.Forms.Timer tmr_mutedelay = new System.Windows.Forms.Timer();

        private System.Windows.Forms.Timer tmr_automute = new System.Windows.Forms.Timer();

        private int automute_timeout;

        private bool hwfound = true;

        private TrayIconType lasticontype = TrayIconType.None;

        private System.ComponentModel.IContainer components = null;

        [DllImport("user32.dll")]
        private static extern bool DestroyIcon(IntPtr hIcon);

        private enum TrayIconType {
            None,
            Speaker,
            SpeakerHearing,
            SpeakerOff,
            SpeakerWarn,
        }

        public dummy() {
            this.ShowInTaskbar = false;
            this.Visible = false;
            this.InitializeComponent();
            this.Icon = System.Drawing.Icon.FromHandle(Properties.Resources.speaker.GetHicon());
            this.SetIcon(TrayIconType.Speaker);
            this.trayicon.ContextMenu = this.CreateMenu();
            this.trayicon.Visible = true;
            CoreAudioApi.MMDeviceEnumerator enu = new CoreAudioApi.MMDeviceEnumerator();
            this.audioDevice = enu.GetDefaultAudioEndpoint(CoreAudioApi.EDataFlow.eRender, CoreAudioApi.ERole.eMultimedia);
            this.audioDevice.AudioEndpointVolume.OnVolumeNotification += new CoreAudioApi.AudioEndpointVolumeNotificationDelegate(this.AudioEndpointVolume_OnVolumeNotification);
            this.tmr_mutedelay.Tick += new EventHandler(this.tmr_mutedelay_Tick);
            this.tmr_mutedelay.Interval = Properties.Settings.Default.delayMute * 1000;
            this.tmr_mutedelay.Enabled = false;
            this.tmr_automute.Tick += new EventHandler(this.tmr_automute_Tick);
            this.tmr_automute.Interval = 2000;
            if (Properties.Settings.Default.reactOnsound) {
                this.tmr_automute.Enabled = true;
                this.automute_timeout = Properties.Settings.Default.delayAutoMute;
            }
        }

        private void tmr_automute_Tick(object sender, EventArgs e) {
            if (this.audioDevice.AudioEndpointVolume.Mute)
                return;
            if (this.audioDevice.AudioMeterInformation.MasterPeakValue > Properties.Settings.Default.automuteThreshold) {
                this.automute_timeout = Properties.Settings.Default.delayAutoMute;
                this.SetIcon(TrayIconType.SpeakerHearing);
            } else {
                this.SetIcon(TrayIconType.Speaker);
                this.automute_timeout -= this.tmr_automute.Interval / 1000;
                if (this.automute_timeout <= 0) {
                    this.audioDevice.AudioEndpointVolume.Mute = true;
                    this.SetServo(false);
                    this.tmr_automute.Enabled = false;
                }
            }
            Debug.WriteLine(this.automute_timeout);
        }

        private System.Windows.Forms.ContextMenu CreateMenu() {
            System.Windows.Forms.ContextMenu contextMenu = new System.Windows.Forms.ContextMenu();
            System.Windows.Forms.MenuItem miConfig = new System.Windows.Forms.MenuItem("Einstellungen");
            miConfig.Click += new EventHandler(this.miConfig_Click);
            contextMenu.MenuItems.Add(miConfig);
            contextMenu.MenuItems.Add("-");
            this.mi_reactOnSilence = new System.Windows.Forms.MenuItem("Auf Stille reagieren");
            this.mi_reactOnSilence.Click += new EventHandler(this.miReactOnsound_Click);
            this.mi_reactOnSilence.Checked = Properties.Settings.Default.reactOnsound;
            contextMenu.MenuItems.Add(this.mi_reactOnSilence);
            this.mi_reactOnMute = new System.Windows.Forms.MenuItem("Auf Mute reagieren");
            this.mi_reactOnMute.Click += new EventHandler(this.miReactOnmute_Click);
            this.mi_reactOnMute.Checked = Properties.Settings.Default.reactOnmute;
            contextMenu.MenuItems.Add(mi_reactOnMute);
            contextMenu.MenuItems.Add("-");
            System.Windows.Forms.MenuItem miSwitchOn = new System.Windows.Forms.MenuItem("Anlage einschalten");
            miSwitchOn.Click += new EventHandler(this.miSwitchOn_Click);
            contextMenu.MenuItems.Add(miSwitchOn);
            System.Windows.Forms.MenuItem miSwitchOff = new System.Windows.Forms.MenuItem("Anlage ausschalten");
            miSwitchOff.Click += new EventHandler(this.miSwitchOff_Click);
            contextMenu.MenuItems.Add(miSwitchOff);
            contextMenu.MenuItems.Add("-");
            System.Windows.Forms.MenuItem miEnd = new System.Windows.Forms.MenuItem("Beenden");
            miEnd.Click += new EventHandler(this.miEnd_Click);
            contextMenu.MenuItems.Add(miEnd);
            return contextMenu;
        }

        private void SetIcon(TrayIconType icontype) {
            System.Drawing.Bitmap icon;
            if (!this.hwfound) {
                icontype = TrayIconType.SpeakerWarn;
            }
            if (this.lasticontype == icontype) return;
            switch (icontype) {
                case TrayIconType.SpeakerHearing:
                    icon = Properties.Resources.speaker_hearing;
                    this.trayicon.Text = "Warte auf Stille...";
                    break;

                case TrayIconType.SpeakerOff:
                    icon = Properties.Resources.speaker_off;
                    this.trayicon.Text = "Verstärker abgeschaltet";
                    break;

                case TrayIconType.SpeakerWarn:
                    icon = Properties.Resources.speaker_warn;
                    this.trayicon.Text = "Hardware nicht gefunden!";
                    break;

                case TrayIconType.Speaker:
                default:
                    icon = Properties.Resources.speaker;
                    this.trayicon.Text = "";
                    break;
            }
            System.Drawing.Icon oldicon = this.trayicon.Icon;
            this.trayicon.Icon = System.Drawing.Icon.FromHandle(icon.GetHicon());
            if (oldicon != null) DestroyIcon(oldicon.Handle);
            this.lasticontype = icontype;
        }

        private void miConfig_Click(object sender, EventArgs e) {
            Audioslave.frmConfig frmC = new Audioslave.frmConfig();
            if (frmC.ShowDialog() == System.Windows.Forms.DialogResult.Yes)
                System.Windows.Forms.MessageBox.Show("Bitte Anwendung neustarten, war bis jetzt zu faul, das Feature zu programmieren.");
            frmC.Dispose();
        }

        private void miReactOnmute_Click(object sender, EventArgs e) {
            System.Windows.Forms.MenuItem mi = (System.Windows.Forms.MenuItem)sender;
            Properties.Settings.Default.reactOnmute = !Properties.Settings.Default.reactOnmute;
            Properties.Settings.Default.Save();
            mi.Checked = Properties.Settings.Default.reactOnmute;
        }

        private void miReactOnsound_Click(object sender, EventArgs e) {
            System.Windows.Forms.MenuItem mi = (System.Windows.Forms.MenuItem)sender;
            Properties.Settings.Default.reactOnsound = !Properties.Settings.Default.reactOnsound;
            Properties.Settings.Default.Save();
            mi.Checked = Properties.Settings.Default.reactOnsound;
            this.tmr_automute.Enabled = Properties.Settings.Default.reactOnsound;
            this.automute_timeout = Properties.Settings.Default.delayAutoMute;
        }

        private void tmr_mutedelay_Tick(object sender, EventArgs e) {
            this.tmr_mutedelay.Enabled = false;
            this.SetServo(false);
        }

        private void SetServo(bool power) {
            if (this.servo == null) {
                this.servo = new USBservo(Properties.Settings.Default.usbDevice);
            }
            this.hwfound = true;
            if (power) {
                this.SetIcon(TrayIconType.Speaker);
                if (Properties.Settings.Default.reactOnsound) {
                    this.automute_timeout = Properties.Settings.Default.delayAutoMute;
                    this.tmr_automute.Enabled = true;
                }
            } else {
                this.SetIcon(TrayIconType.SpeakerOff);
            }
            byte angle = (byte)(power ? Properties.Settings.Default.servoposOn : Properties.Settings.Default.servoposOff);
            if (!this.servo.SetAngle(angle, (byte)Properties.Settings.Default.servoDuration)) {
                this.servo.Close();
                this.servo = new USBservo(Properties.Settings.Default.usbDevice);
                if (!this.servo.SetAngle(angle, (byte)Properties.Settings.Default.servoDuration)) {
                    this.SetIcon(TrayIconType.SpeakerWarn);
                    this.hwfound = false;
                }
            }
        }

        private void AudioEndpointVolume_OnVolumeNotification(CoreAudioApi.AudioVolumeNotificationData data) {
            if (this.InvokeRequired) {
                this.Invoke(new CoreAudioApi.AudioEndpointVolumeNotificationDelegate(this.AudioEndpointVolume_OnVolumeNotification), data);
            } else {
                if (this.lastmute != data.Muted) {
                    if (data.Muted) {
                        this.tmr_mutedelay.Enabled = Properties.Settings.Default.reactOnmute;
                        this.tmr_automute.Enabled = false;
                    } else {
                        this.tmr_mutedelay.Enabled = false;
                        if (Properties.Settings.Default.reactOnsound) {
                            this.automute_timeout = Properties.Settings.Default.delayAutoMute;
                            this.tmr_automute.Enabled = true;
                        }
                        if (Properties.Settings.Default.reactOnmute) this.SetServo(true);
                    }
                }
                this.lastmute = data.Muted;
            }
        }

        private void miSwitchOff_Click(object sender, EventArgs e) {
            this.SetServo(false);
        }

        private void miSwitchOn_Click(object sender, EventArgs e) {
            this.SetServo(true);
        }

        private void miEnd_Click(object sender, EventArgs e) {
            if (System.Windows.Forms.MessageBox.Show("Möchten Sie die Anwendung wirklich beenden?", this.Text,
                    System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question, System.Windows.Forms.MessageBoxDefaultButton.Button2) == System.Windows.Forms.DialogResult.Yes) {
                this.trayicon.Dispose();
                System.Windows.Forms.Application.Exit();
            }
        }

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.SuspendLayout();
            // 
            // dummy
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(424, 337);
            this.MaximizeBox = false;
            this.Name = "dummy";
            this.ShowInTaskbar = false;
            this.Text = "Dummy";
            this.WindowState = System.Windows.Forms.FormWindowState.Minimized;
            this.ResumeLayout(false);
        }
    }
}
namespace Audioslave {
    public class USBservo {
        private Microsoft.Win32.SafeHandles.SafeFileHandle mHandle;

        private byte reportCount;

        public USBservo(int VendorID, int ProductID) {
            this.reportCount = 3;
            Int32 MemberIndex = 0;
            Boolean Success = false;
            Guid HidGuid;
            HIDImports.HidD_GetHidGuid(out HidGuid);
            IntPtr DeviceInfoSet = HIDImports.SetupDiGetClassDevs(ref HidGuid, null, IntPtr.Zero, 16u);
            HIDImports.SP_DEVICE_INTERFACE_DATA DeviceInterfaceData = new HIDImports.SP_DEVICE_INTERFACE_DATA();
            DeviceInterfaceData.cbSize = Marshal.SizeOf(DeviceInterfaceData);
            while (HIDImports.SetupDiEnumDeviceInterfaces(DeviceInfoSet, IntPtr.Zero, ref HidGuid, MemberIndex, ref DeviceInterfaceData)) {
                UInt32 RequiredSize;
                HIDImports.SetupDiGetDeviceInterfaceDetail(DeviceInfoSet, ref DeviceInterfaceData, IntPtr.Zero, 0, out RequiredSize, IntPtr.Zero);
                HIDImports.SP_DEVICE_INTERFACE_DETAIL_DATA DeviceInterfaceDetailData = new HIDImports.SP_DEVICE_INTERFACE_DETAIL_DATA();
                DeviceInterfaceDetailData.cbSize = (UInt32) (IntPtr.Size == 8 ? 8 : 5);
                if (HIDImports.SetupDiGetDeviceInterfaceDetail(DeviceInfoSet, ref DeviceInterfaceData, ref DeviceInterfaceDetailData, RequiredSize, out RequiredSize, IntPtr.Zero)) {
                    Debug.WriteLine(MemberIndex + " " + DeviceInterfaceDetailData.DevicePath + " " + Marshal.GetLastWin32Error());
                    mHandle = HIDImports.CreateFile(
                            DeviceInterfaceDetailData.DevicePath,
                            FileAccess.ReadWrite,
                            FileShare.ReadWrite,
                            IntPtr.Zero,
                            FileMode.Open,
                            HIDImports.EFileAttributes.Overlapped,
                            IntPtr.Zero);
                    string manufacturer = HIDImports.GetManufacturerString(mHandle.DangerousGetHandle());
                    string product = HIDImports.GetProductString(mHandle.DangerousGetHandle());
                    string serial = HIDImports.GetSerialNumberString(mHandle.DangerousGetHandle());
                    Debug.WriteLine(String.Format("{0} {1} {2}", manufacturer, product, serial));
                    HIDImports.HIDD_ATTRIBUTES hidAttributes = new HIDImports.HIDD_ATTRIBUTES();
                    hidAttributes.Size = Marshal.SizeOf(hidAttributes);
                    if (HIDImports.HidD_GetAttributes(mHandle.DangerousGetHandle(), ref hidAttributes)) {
                        if (hidAttributes.VendorID == VendorID && hidAttributes.ProductID == ProductID)
                        {
                            Success = true;
                            break;
                        }
                        mHandle.Close();
                    }
                } else {
                    throw new Exception("SetupDiGetDeviceInterfaceDetail failed on index " + MemberIndex);
                }
                MemberIndex++;
            }

            HIDImports.SetupDiDestroyDeviceInfoList(DeviceInfoSet);
            if (!Success)
                throw new Exception("Device not found");
        }

        public USBservo(string DevicePath) {
            this.mHandle = HIDImports.GetDeviceByPath(DevicePath);
            this.reportCount = 3;
        }

        ~USBservo() {
            if (this.mHandle != null)
                this.mHandle.Close();
        }

        public Boolean SetAngle(byte angle, byte duration) {
            if (this.mHandle.IsInvalid) {
                return false;
            } else {
                byte[] Report = new byte[this.reportCount];
                Report[0] = 0;    // ReportID = 0
                Report[1] = angle;
                Report[2] = duration;

                IntPtr UnmanagedPointer = this.mHandle.DangerousGetHandle();

                return HIDImports.HidD_SetFeature(UnmanagedPointer, Report, (UInt32) Report.Length);
            }
        }

        public void Close() {
            this.mHandle.Close();
        }
    }

    static class Program {
        /// <summary>
        /// Der Haupteinstiegspunkt für die Anwendung.
        /// </summary>
        [STAThread]
        static void Main() {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new dummy());
        }
    }
}
namespace Audioslave.Properties {
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "9.0.0.0")]
    internal sealed class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool reactOnmute {
            get {
                return ((bool)(this["reactOnmute"]));
            }
            set {
                this["reactOnmute"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool reactOnsound {
            get {
                return ((bool)(this["reactOnsound"]));
            }
            set {
                this["reactOnsound"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("170")]
        public int servoposOn {
            get {
                return ((int)(this["servoposOn"]));
            }
            set {
                this["servoposOn"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("50")]
        public int servoposOff {
            get {
                return ((int)(this["servoposOff"]));
            }
            set {
                this["servoposOff"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("10")]
        public int servoDuration {
            get {
                return ((int)(this["servoDuration"]));
            }
            set {
                this["servoDuration"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("5")]
        public int delayMute {
            get {
                return ((int)(this["delayMute"]));
            }
            set {
                this["delayMute"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("60")]
        public int delayAutoMute {
            get {
                return ((int)(this["delayAutoMute"]));
            }
            set {
                this["delayAutoMute"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0.2")]
        public float automuteThreshold {
            get {
                return ((float)(this["automuteThreshold"]));
            }
            set {
                this["automuteThreshold"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("{0.0.0.00000000}.{fb04bace-21ff-4b89-83a5-ebbfc65fe658}")]
        public string audioDevice {
            get {
                return ((string)(this["audioDevice"]));
            }
            set {
                this["audioDevice"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string usbDevice {
            get {
                return ((string)(this["usbDevice"]));
            }
            set {
                this["usbDevice"] = value;
            }
        }
    }
}
