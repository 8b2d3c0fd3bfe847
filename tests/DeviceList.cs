using System;
using System.IO;
using Xunit;

// The device list file and the program's windows are shared by the whole process.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace FireHoseGUI.Tests
{
    /// <summary>
    /// Writes the device list that the WMI stand-in reads (PNP_DEVICES).
    /// </summary>
    static class DeviceList
    {
        public const string PortsClass = "{4D36E978-E325-11CE-BFC1-08002BE10318}";
        public static readonly string Path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "pnp_devices_" + Guid.NewGuid().ToString("N") + ".txt");

        static DeviceList()
        {
            Environment.SetEnvironmentVariable("PNP_DEVICES", Path);
        }

        public static void Write(params string[] lines)
        {
            File.WriteAllLines(Path, lines);
        }

        public static string Port(int number, string address, string name = "Talvavan HS-USB QDLoader 9008")
        {
            return PortsClass + "|" + address + "|" + name + " (COM" + number + ")";
        }
    }
}
