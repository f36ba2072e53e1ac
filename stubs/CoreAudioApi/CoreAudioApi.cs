// Stand-in for the Windows Core Audio wrapper (CoreAudioApi) that Audioslave uses; these machines
// have no Windows audio endpoints. One shared default playback device: setting its Mute to a new value
// raises OnVolumeNotification, MasterPeakValue is the last level set. A background thread reads
// standard input, lines "mute", "unmute" and "peak 0.35", and applies them to that device.
using System;
using System.Globalization;
using System.Threading;
namespace CoreAudioApi {
    public enum EDataFlow {
        eRender,
    }

    public enum ERole {
        eMultimedia,
    }

    public delegate void AudioEndpointVolumeNotificationDelegate(AudioVolumeNotificationData data);

    public class AudioVolumeNotificationData {
        public AudioVolumeNotificationData(bool muted) {
            this.Muted = muted;
        }

        public bool Muted { get; private set; }
    }

    public class AudioEndpointVolume {
        private bool mute;

        public event AudioEndpointVolumeNotificationDelegate OnVolumeNotification;

        public bool Mute {
            get { return this.mute; }
            set {
                if (this.mute == value) return;
                this.mute = value;
                AudioEndpointVolumeNotificationDelegate handler = this.OnVolumeNotification;
                if (handler != null) handler(new AudioVolumeNotificationData(value));
            }
        }
    }

    public class AudioMeterInformation {
        public float MasterPeakValue { get; set; }
    }

    public class MMDevice {
        public AudioEndpointVolume AudioEndpointVolume { get; } = new AudioEndpointVolume();

        public AudioMeterInformation AudioMeterInformation { get; } = new AudioMeterInformation();
    }

    public class MMDeviceEnumerator {
        private static readonly MMDevice defaultDevice = new MMDevice();

        static MMDeviceEnumerator() {
            Thread reader = new Thread(ReadCommands);
            reader.IsBackground = true;
            reader.Start();
        }

        public MMDevice GetDefaultAudioEndpoint(EDataFlow dataFlow, ERole role) {
            return defaultDevice;
        }

        private static void ReadCommands() {
            string line;
            while ((line = Console.ReadLine()) != null) {
                string[] words = line.Trim().Split(' ');
                float peak;
                if (words[0] == "mute" || words[0] == "unmute") {
                    defaultDevice.AudioEndpointVolume.Mute = words[0] == "mute";
                } else if (words[0] == "peak" && words.Length == 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out peak)) {
                    defaultDevice.AudioMeterInformation.MasterPeakValue = peak;
                }
            }
        }
    }
}
