// Stand-in for Microsoft.Win32.SystemEvents (the system's time and power notifications), for the tests under .NET on Linux.
// net48's System.dll forwards SystemEvents to this assembly; the package of that name supports Windows only and throws
// PlatformNotSupportedException elsewhere. Here handlers can be added and removed; no event is ever raised.
using System;

namespace Microsoft.Win32
{
    public enum PowerModes
    {
        Resume = 1,
        StatusChange = 2,
        Suspend = 3
    }

    public class PowerModeChangedEventArgs : EventArgs
    {
        public PowerModeChangedEventArgs(PowerModes mode)
        {
            this.Mode = mode;
        }

        public PowerModes Mode { get; private set; }
    }

    public delegate void PowerModeChangedEventHandler(object sender, PowerModeChangedEventArgs e);

    /// <summary>
    /// Only two of the real class's many events exist here.
    /// </summary>
    public static class SystemEvents
    {
        public static event EventHandler TimeChanged;

        public static event PowerModeChangedEventHandler PowerModeChanged;
    }
}
