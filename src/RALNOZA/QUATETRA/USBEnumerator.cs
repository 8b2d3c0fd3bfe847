using System;
using System.Collections.Generic;
using System.Management;

namespace RALNOZA.QUATETRA
{
    /// <summary>
    /// Reads Windows' device list through WMI and picks ports, addresses and descriptions from it.
    /// The PNPDeviceID of a device is used as its physical address.
    /// </summary>
    public class USBEnumerator
    {
        /// <summary>
        /// Ports (COM & LPT) device class
        /// </summary>
        internal const string PortsClassGuid = "{4D36E978-E325-11CE-BFC1-08002BE10318}";
        private List<string> portKeyWord = new List<string>();

        /// <summary>
        /// Words that a described port's name must contain; while empty, every port is described.
        /// </summary>
        public List<string> PortKeyWord
        {
            get { return portKeyWord; }
        }

        private class Device
        {
            public string ClassGuid;
            public string PhysicalAddress;
            public string Name;
            public int PortNumber;
        }

        /// <summary>
        /// All plug-and-play devices, with the COM number that ends a serial port's name, e.g.
        /// "USB Serial (COM5)" gives 5; 0 where the name has none.
        /// </summary>
        private List<Device> GetDevices()
        {
            List<Device> devices = new List<Device>();
            ManagementObjectSearcher searcher = new ManagementObjectSearcher("SELECT * FROM Win32_PnPEntity");
            foreach (ManagementBaseObject entity in searcher.Get())
            {
                Device device = new Device();
                device.ClassGuid = Convert.ToString(entity["ClassGuid"]);
                device.PhysicalAddress = Convert.ToString(entity["PNPDeviceID"]);
                device.Name = Convert.ToString(entity["Name"]);
                int start = device.Name.LastIndexOf("(COM");
                if (start >= 0 && device.Name.EndsWith(")"))
                {
                    int.TryParse(device.Name.Substring(start + 4, device.Name.Length - start - 5), out device.PortNumber);
                }
                devices.Add(device);
            }
            return devices;
        }

        private static bool IsPort(Device device)
        {
            return device.PortNumber > 0 && string.Equals(device.ClassGuid, PortsClassGuid, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// COM numbers of the Ports class devices
        /// </summary>
        public void GetPortNumberList(ref List<int> portNumberCollection)
        {
            foreach (Device device in GetDevices())
            {
                if (IsPort(device))
                {
                    portNumberCollection.Add(device.PortNumber);
                }
            }
        }

        /// <summary>
        /// Physical addresses of the devices whose name contains the given text, e.g. "(COM5)"
        /// </summary>
        public void GetUSBDevicePhysicalAddressByName(string name, ref List<string> physicalAddressCollection)
        {
            foreach (Device device in GetDevices())
            {
                if (device.Name.Contains(name))
                {
                    physicalAddressCollection.Add(device.PhysicalAddress);
                }
            }
        }

        /// <summary>
        /// Physical address and, at the same index, COM number (0 where none) of each device of the
        /// given classes; class GUIDs are compared ignoring case.
        /// </summary>
        public void GetUSBDevicePhysicalAddressByGuid(List<string> classGuids, ref List<string> physicalAddressCollection, ref List<int> portNumberCollection)
        {
            if (portNumberCollection == null)
            {
                portNumberCollection = new List<int>();
            }
            foreach (Device device in GetDevices())
            {
                if (classGuids.Exists(delegate(string guid) { return string.Equals(guid, device.ClassGuid, StringComparison.OrdinalIgnoreCase); }))
                {
                    physicalAddressCollection.Add(device.PhysicalAddress);
                    portNumberCollection.Add(device.PortNumber);
                }
            }
        }

        /// <summary>
        /// Ports class devices whose name contains one of PortKeyWord, with the name as description
        /// </summary>
        public void GetPortNumberListWithDescription(ref List<string> portDescriptionCollection, ref List<int> portNumberCollection)
        {
            foreach (Device device in GetDevices())
            {
                if (IsPort(device) && (portKeyWord.Count == 0 || portKeyWord.Exists(delegate(string word) { return device.Name.Contains(word); })))
                {
                    portDescriptionCollection.Add(device.Name);
                    portNumberCollection.Add(device.PortNumber);
                }
            }
        }

        /// <summary>
        /// COM numbers of the devices at the given physical address
        /// </summary>
        public void GetPortNumberByUSBDevicePhysicalAddress(string physicalAddress, ref List<int> portNumberCollection)
        {
            foreach (Device device in GetDevices())
            {
                if (device.PortNumber > 0 && device.PhysicalAddress == physicalAddress)
                {
                    portNumberCollection.Add(device.PortNumber);
                }
            }
        }
    }
}
