// Stand-in for Windows' WMI (System.Management): a query returns the devices of the PNP_DEVICES
// file as they are at the call, whatever the query's text.
using System.Collections;
using System.Collections.Generic;

namespace System.Management
{
    public class ManagementObjectSearcher
    {
        public ManagementObjectSearcher(string queryString)
        {
        }

        public ManagementObjectCollection Get()
        {
            return new ManagementObjectCollection(PnPDeviceList.ReadDevices());
        }
    }

    public class ManagementObjectCollection : IEnumerable<ManagementBaseObject>
    {
        private readonly List<ManagementBaseObject> objects;

        internal ManagementObjectCollection(List<ManagementBaseObject> objects)
        {
            this.objects = objects;
        }

        public IEnumerator<ManagementBaseObject> GetEnumerator()
        {
            return objects.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    /// <summary>
    /// One device, with the properties ClassGuid, PNPDeviceID and Name.
    /// </summary>
    public class ManagementBaseObject
    {
        private readonly Dictionary<string, object> properties = new Dictionary<string, object>();

        internal ManagementBaseObject(string classGuid, string pnpDeviceId, string name)
        {
            properties["ClassGuid"] = classGuid;
            properties["PNPDeviceID"] = pnpDeviceId;
            properties["Name"] = name;
        }

        public object this[string propertyName]
        {
            get { return properties[propertyName]; }
        }
    }
}
