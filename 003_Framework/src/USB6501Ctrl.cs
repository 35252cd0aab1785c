/*
 * Drives a USB-6501 digital output port through the NI-DAQmx library. The static checks test the
 * driver's major version and look for any external digital output port. An instance takes the
 * first device name that DAQmx lists when it is built. Each command method writes one fixed value
 * to Port0 through SetUSB6501, which creates a short-lived task, writes the value, logs it, and
 * turns a DaqException into ERR_SEND.
 */
using System;
using System.Linq;
using NationalInstruments.DAQmx;

namespace Framework
{
    public class USB6501Ctrl
    {
        /// <summary>
        /// Of these codes, SetUSB6501 returns only SUCCESS and ERR_SEND.
        /// </summary>
        public enum RET : int
        {
            SUCCESS                  =  0,
            ERR_PARAM                =  1,       // Bad Parameter  
            ERR_INIT                 =  2,       // Init error
            ERR_NO_DEVICE            =  3,       // Could not find device
            ERR_SEND                 =  4,       // Could not write USB device
            ERR_RECEIVE              =  5,       // Could not read USB device
            SUCCESS_MAXCNT           =  6,       // Success but had reached Max time out time.
            ERR_OTHER                = Int32.MaxValue, // Other error
        }

        /// <summary>
        /// Stays null when DAQmx lists no device at construction.
        /// </summary>
        private string _devName;

        /// <summary>
        /// USB6501が接続されているかは判定できるベストエフォート版
        /// </summary>
        /// <returns></returns>
        public static bool IsUSB6501()
        {
            string[] phyChans = null;

            try
            {
                // Any exception while listing channels is reported as "not connected".
                phyChans = DaqSystem.Local.GetPhysicalChannels(PhysicalChannelTypes.DOPort, PhysicalChannelAccess.External);
            }
            catch
            {
                return false;
            }

            // 接続を表す物理チャンネル群が見つからなかった、は非接続とみなす
            if( phyChans.Count() != 0) return true;

            // Reached only when the channel list is empty. Any external digital output port counts
            // as a match; the device model itself is not checked.
            return false;
        }

        /// <summary>
        /// ドライバのインストールを *確認できるベストエフォート版*
        /// 
        /// </summary>
        /// <returns></returns>
        public static bool IsDriverInstalled()
        {
            long iMajor  = DaqSystem.Local.DriverMajorVersion;
            long iMinor  = DaqSystem.Local.DriverMinorVersion;
            long iUpdate = DaqSystem.Local.DriverUpdateVersion;

            // メジャーバージョンが17以上であればインストール済みとみなす
            if (iMajor >= 17)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// ドライバのインストールとドライバの認識を *確実ではないベストエフォートで* チェックする
        /// </summary>
        /// <returns></returns>
        public static bool IsEnableUSB6501()
        {
            bool bEnable = false;

            // The && operator skips the channel listing when the driver check already failed.
            if (IsDriverInstalled() && IsUSB6501())
            {
                bEnable = true;
            }
            else
            {
                bEnable = false;
            }

            return bEnable;
        }

        public USB6501Ctrl()
        {
            // Only the first listed device is used, in whatever order DAQmx reports them.
            string[] devNames = DaqSystem.Local.Devices;
            if (devNames.Count() != 0)
            {
                _devName = devNames[0];
            }
        }

        public void InitializeUSB6501()
        {
            // The result is discarded, so a caller gets no failure signal from this method; a
            // failure is still logged.
            RET ret = SetUSB6501("Port0", 4); //powerOffを示す状態
        }

        public RET ResetCBB()
        {
            RET ret = SetUSB6501("Port0", 5); // Resetを示す状態
            return ret;
        }

        public RET PowerOFFCBB()
        {
            RET ret = SetUSB6501("Port0", 0); // PowerOFFを示す状態
            return ret;
        }

        public RET SendTrigger()
        {
            RET ret = SetUSB6501("Port0", 0x14); // 20 トリガを示す状態
            return ret;
        }

        private RET SetUSB6501(string port, UInt32 value)
        {
            // Gives a name of the form device/port; for example, a device named Dev1 gives
            // Dev1/Port0.
            string fullPortName = _devName + "/" + port;
            try
            {
                // Create a new task
                using (Task digitalOutTask = new Task())
                {
                    // One channel covers every line, so the whole port is written as a single
                    // integer value.
                    digitalOutTask.DOChannels.CreateChannel(fullPortName, "", ChannelLineGrouping.OneChannelForAllLines);

                    // http://forums.ni.com/t5/LabVIEW/USB-6501-workin-under-Labview-but-not-in-application-written-in/td-p/2933079
                    // のフォーラムで、USB-6501でのドライブタイプ設定について議論されている
                    // CBB側では *電流を取り出す動作が必要* と思われ、High/Lowともにアクティブに駆動する
                    digitalOutTask.DOChannels[0].OutputDriveType = DOOutputDriveType.ActiveDrive;
                    // DigitalSingleChannelWriterのインスタンスを作り、ポートにセットする
                    DigitalSingleChannelWriter writer = new DigitalSingleChannelWriter(digitalOutTask.Stream);

                    // USB-6501はOut onlyで、ReadSingleSampleSingleLineはExceptionがでていた。
                    writer.WriteSingleSamplePort(true, value);

                    // The value is logged in hex; for example, 5 is logged as [0x5].
                    WriteLog(string.Format("{0} : write [0x{1:X}].", fullPortName, value));
                }
            }
            catch (DaqException exception)
            {
                // Only a DaqException is turned into ERR_SEND; any other exception reaches the
                // caller.
                WriteLog(string.Format("{0} : write error.[{1}]", fullPortName, exception.Error.ToString()));
                return RET.ERR_SEND;
            }

            return RET.SUCCESS;
        }

        private void WriteLog(string message)
        {
            // Every message is tagged "USB6501" in the shared log.
            Models.Log.WriteLine("USB6501", message);
        }
    }
}
