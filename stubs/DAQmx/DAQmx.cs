// Stand-in for the digital I/O driver library that USB6501Ctrl calls (no registry serves it).
// It answers as a PC with the driver installed and no device attached: no devices or physical
// channels are listed, and creating a channel on a device fails with DaqException.
using System;

namespace NationalInstruments.DAQmx
{
    public enum PhysicalChannelTypes { DOPort }
    public enum PhysicalChannelAccess { External }
    public enum ChannelLineGrouping { OneChannelForAllLines }
    public enum DOOutputDriveType { ActiveDrive }

    public class DaqSystem
    {
        public static readonly DaqSystem Local = new DaqSystem();

        public long DriverMajorVersion { get { return 17; } }
        public long DriverMinorVersion { get { return 0; } }
        public long DriverUpdateVersion { get { return 0; } }
        public string[] Devices { get { return new string[0]; } }

        public string[] GetPhysicalChannels(PhysicalChannelTypes type, PhysicalChannelAccess access)
        {
            return new string[0];
        }
    }

    public class DaqException : Exception
    {
        public DaqException(string message, int error) : base(message)
        {
            Error = error;
        }

        public int Error { get; private set; }
    }

    public class DOChannel
    {
        public DOOutputDriveType OutputDriveType { get; set; }
    }

    public class DOChannelCollection
    {
        public DOChannel this[int index]
        {
            get { throw new DaqException("No channel has been created.", -200478); }
        }

        public DOChannel CreateChannel(string lines, string nameToAssign, ChannelLineGrouping grouping)
        {
            // The device named in the lines is not attached.
            throw new DaqException("Device identifier is invalid: " + lines, -200220);
        }
    }

    public class DaqStream
    {
    }

    public class Task : IDisposable
    {
        public Task()
        {
            DOChannels = new DOChannelCollection();
            Stream = new DaqStream();
        }

        public DOChannelCollection DOChannels { get; private set; }
        public DaqStream Stream { get; private set; }

        public void Dispose()
        {
        }
    }

    public class DigitalSingleChannelWriter
    {
        public DigitalSingleChannelWriter(DaqStream stream)
        {
        }

        public void WriteSingleSamplePort(bool autoStart, uint value)
        {
            throw new DaqException("No device is attached.", -200220);
        }
    }
}
