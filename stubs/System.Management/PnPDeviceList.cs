// Stand-in for Windows' WMI (System.Management): the plug-and-play device list is read from the
// plain text file named by the environment variable PNP_DEVICES, one device a line:
// ClassGuid|PNPDeviceID|Name. No variable or no file means no devices.
using System;
using System.Collections.Generic;
using System.IO;

namespace System.Management
{
    internal static class PnPDeviceList
    {
        /// <summary>
        /// The file's content as it is now, "" while there is none.
        /// </summary>
        internal static string ReadContent()
        {
            string path = Environment.GetEnvironmentVariable("PNP_DEVICES");
            try
            {
                return string.IsNullOrEmpty(path) || !File.Exists(path) ? "" : File.ReadAllText(path);
            }
            catch (IOException)
            {
                return "";
            }
        }

        internal static List<ManagementBaseObject> ReadDevices()
        {
            List<ManagementBaseObject> devices = new List<ManagementBaseObject>();
            foreach (string line in ReadContent().Split('\n'))
            {
                string[] fields = line.TrimEnd('\r').Split(new char[] { '|' }, 3);
                if (fields.Length == 3)
                {
                    devices.Add(new ManagementBaseObject(fields[0], fields[1], fields[2]));
                }
            }
            return devices;
        }
    }
}
