using System;
using System.Collections.Generic;
using System.Management;
using System.Threading;
using System.IO.Ports;
using System.IO;
using System.Timers;

namespace RALNOZA.QUATETRA
{
    /*
    USB to Serial Port Detector using a polling timer or WMI Win32_DeviceChange events.
    */
    public class UsbToSerialPortDetector : IUnitDetector, IDisposable
    {
        /// <summary>
        /// Invoked directly from the timer or WMI thread, so a handler must be attached before
        /// Start and must marshal to the UI itself. Connected and disconnected states are raised on
        /// every pass, not only on change, so handlers must tolerate repeats.
        /// </summary>
        public event ActivePositionsChangedGlobal OnChange;
        /// <summary>
        /// Must be true before ExpectedListOfPorts is set. The writer is created in that setter
        /// and opened again by Start after Stop; SaveToLog writes through it while this flag is
        /// true and the log is open.
        /// </summary>
        public bool CompileLog = false;
        private DetectionEventMode eventMode = DetectionEventMode.DETECT_MODE_TIMER;
        private DetectionInstance detectionInstance = DetectionInstance.DETECT_INST_PHY_ADDR;
        private Dictionary<int, int[]> expectedPorts = new Dictionary<int, int[]>();
        private Dictionary<int, string> expectedPhysicalAddress = new Dictionary<int, string>();
        private string expectedHardwareId = "";
        System.Timers.Timer timer = null;
        ManagementEventWatcher watcher = null;
        WqlEventQuery query = new WqlEventQuery("SELECT * FROM Win32_DeviceChangeEvent");
        private FileStream Log = null;
        private StreamWriter writer = null;
        private object logLock = new object();
        private object timerLock = new object();
        private USBEnumerator usbEnumerator = new USBEnumerator();

        public List<string> PortKeyWord
        { 
            get{ return usbEnumerator.PortKeyWord;}
        }

        public DetectionInstance SetDetectionInstance
        {
            set { detectionInstance = value; }
        }

        public DetectionEventMode SetEventMode
        {
            set { eventMode = value; }
        }

        /// <summary>
        /// usb to serial port list
        /// </summary>
        public Dictionary<int, int[]> ExpectedListOfPorts
        {
            get
            {
                return expectedPorts;
            }
            set
            {
                expectedPorts = value;
                // With logging on, the new dictionary must contain key 0. The log file under
                // C:\Log is named after its first port and created fresh, overwriting any earlier
                // file of that name; an earlier log of this detector is closed first.
                if (CompileLog == true)
                {
                    if (!Directory.Exists(@"C:\Log\"))
                    {
                        Directory.CreateDirectory(@"C:\Log\");
                    }
                    string FileName = @"C:\Log\Panel" + expectedPorts[0][0].ToString() + ".txt";
                    lock (logLock)
                    {
                        if (Log != null)
                        {
                            writer.Close();
                        }
                        Log = new FileStream(FileName, FileMode.Create);
                        writer = new StreamWriter(Log);
                    }
                }
            }
        }

        /// <summary>
        /// Key->Panel Index, 0-23,Value-> USB Hub Port Path
        /// </summary>
        public Dictionary<int, string> ExpectedListOfPhysicalAddress
        {
            get
            {
                return expectedPhysicalAddress;
            }
            set
            {
                expectedPhysicalAddress = value;
            }
        }

        /// <summary>
        /// Hardware Id (like VID_XXXX&PID_XXXX&MI_02)
        /// </summary>
        public string ExpectedHardwareId
        {
            get
            {
                return expectedHardwareId;
            }
            set
            {
                expectedHardwareId = value;
            }
        }

        // Implement IUnitDetector. Use this function to stop the event monitor when APP CLOSE or NO MORE MONITORING
        /// <summary>
        /// stop detect
        /// </summary>
        public void Stop()
        {
            try
            {
                lock (logLock)
                {
                    if (Log != null)
                    {
                        writer.Close();
                        Log.Close();
                    }
                }
                // This stops only the source of the current mode, so the mode must not change
                // between Start and Stop. Errors are swallowed, so Dispose does not throw from
                // here.
                if (eventMode == DetectionEventMode.DETECT_MODE_TIMER)
                {
                    if (this.timer != null)
                    {
                        timer.Stop();
                    }
                }
                else
                {
                    if (this.watcher != null)
                    {
                        watcher.Stop();
                    }
                }
            }
            catch
            {

            }
        }


        // Implement IUnitDetector. Use this function to start the event monitor if not started.
        /// <summary>
        /// start detect event
        /// </summary>
        public void Start()
        {
            // A log closed by Stop is opened again, its earlier lines kept.
            lock (logLock)
            {
                if (Log != null && !Log.CanWrite)
                {
                    Log = new FileStream(Log.Name, FileMode.Append);
                    writer = new StreamWriter(Log);
                }
            }
            // Reports the present state once, before the first tick or WMI event.
            DetectAndNotify();
            // pulling
            if (eventMode == DetectionEventMode.DETECT_MODE_TIMER)
            {
                // poll every 2 seconds to detect whether the device is connected.
                if (timer == null)
                {
                    // Created only once; later Start calls reuse it. Elapsed fires every 2000 ms
                    // on a thread-pool thread; a tick that comes while a slow pass still runs is
                    // let go.
                    timer = new System.Timers.Timer();
                    timer.Interval = 2000;
                    timer.Elapsed += new ElapsedEventHandler(timer_EventArrived);
                    timer.AutoReset = true;
                    timer.Enabled = true;
                }
                timer.Start();
            }
            // event
            else
            {
                // Win32_DeviceChangeEvent fires for any device change, so each event triggers a
                // full rescan.
                if (this.watcher == null)
                {
                    // create a watcher object; it is stopped again in Stop().
                    watcher = new ManagementEventWatcher(query);
                    // assign a event to watcher object.
                    watcher.EventArrived +=
                    new EventArrivedEventHandler(watcher_EventArrived);
                }
                // start to detect the WMI watcher
                watcher.Start();


            }
        }

        private void timer_EventArrived(object source, ElapsedEventArgs e)
        {
            if (Monitor.TryEnter(timerLock))
            {
                try
                {
                    DetectAndNotify();
                }
                finally
                {
                    Monitor.Exit(timerLock);
                }
            }
        }

        private void watcher_EventArrived(object sender, EventArrivedEventArgs e)
        {
            DetectAndNotify();
        }

        // Main business logic here.

        /// <summary>
        /// detect device and notify fail or pass
        /// </summary>
        public void DetectAndNotify()
        {
            // The connect check runs first. In port-number mode it learns each slot's physical
            // address, and the disconnect check relies on those addresses.
            if (detectionInstance == DetectionInstance.DETECT_INST_PORT_NO)
            {
                IsReleventPortConnected();
            }
            else
            {
                IsReleventDeviceConnected();
            }
            IsReleventDeviceDisconnected();
        }

        /// <summary>
        /// port number status
        /// call back: pass [panel index] connected or not
        /// </summary>
        public void IsReleventPortConnected()
        {
            // Throws when no ports are expected, whereas the disconnect check just returns.
            if (expectedPorts.Count == 0)
            {
                throw new Exception("Unit detector is not initialized correctly!");
            }
            List<int> allComports = new List<int>();
            // get current usb port list
            usbEnumerator.GetPortNumberList(ref allComports);
            // panel indexes
            Dictionary<int, int[]>.KeyCollection panels = expectedPorts.Keys;
            // find out match
            foreach (int panelIndex in panels)
            {
                // Every listed port of a slot is checked, so a slot with several ports present
                // raises OnChange once per present port.
                foreach (int comport in expectedPorts[panelIndex])
                {
                    if (allComports.Exists(delegate(int port) { return port.Equals(comport); }))
                    {
                        SaveToLog("Unit Connected");
                        List<string> portPhysicalAddressCollection;
                        string physicalAddress = "";
                        // The lookup uses the fragment "(COMn)"; for example, port 5 gives
                        // "(COM5)".
                        string phystr = "(COM" + Convert.ToString(comport) + ")";
                        portPhysicalAddressCollection = new List<string>();
                        usbEnumerator.GetUSBDevicePhysicalAddressByName(phystr, ref portPhysicalAddressCollection);
                        // A slot is reported only when exactly one address matches, so none or
                        // several leave it unreported. The found address replaces any stored one
                        // for that slot.
                        if (portPhysicalAddressCollection != null && portPhysicalAddressCollection.Count == 1)
                        {
                            physicalAddress = portPhysicalAddressCollection[0];
                            if (expectedPhysicalAddress.ContainsKey(panelIndex))
                            {
                                if (expectedPhysicalAddress[panelIndex] != portPhysicalAddressCollection[0])
                                {
                                    expectedPhysicalAddress.Remove(panelIndex);
                                    expectedPhysicalAddress.Add(panelIndex, physicalAddress);
                                }
                            }
                            else
                            {
                                expectedPhysicalAddress.Add(panelIndex, physicalAddress);
                            }
                            OnChange(panelIndex, true, comport);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// hub port connect
        /// call back: pass [panel index] connected or not
        /// </summary>
        public void IsReleventDeviceConnected()
        {
            if (expectedPhysicalAddress.Count == 0)
            {
                throw new Exception("Unit detector is not initialized correctly!");
            }
            List<string> allPhysicalAddress = new List<string>();
            List<string> searchGuid = new List<string>();
            List<int> allComports = new List<int>();
            searchGuid.Add(USBEnumerator.PortsClassGuid);
            usbEnumerator.GetUSBDevicePhysicalAddressByGuid(searchGuid, ref allPhysicalAddress, ref allComports);
            // get panel index
            Dictionary<int, string>.KeyCollection panels = expectedPhysicalAddress.Keys;
            // check and notiy
            int index;
            foreach (int panelIndex in panels)
            {
                // allComports is read at the same index, so the two lists are treated as parallel.
                // IndexOf takes the first matching address.
                index = allPhysicalAddress.IndexOf(expectedPhysicalAddress[panelIndex]);
                if (index >= 0)
                {
                    SaveToLog("Unit Connected");
                    OnChange(panelIndex, true, allComports[index]);
                }
            }
        }

        /// <summary>
        /// detect port disconnect
        /// call back : id index and is disconnect or not
        /// </summary>
        public void IsReleventDeviceDisconnected()
        {
            // Returns quietly while no address is known, such as in port-number mode before any
            // port was seen.
            if (expectedPhysicalAddress.Count == 0)
            {
                return;
            }
            List<string> allPhysicalAddress = new List<string>();
            List<string> searchGuid = new List<string>();
            List<int> allComports = new List<int>();
            searchGuid.Add(USBEnumerator.PortsClassGuid);
            searchGuid.Add("{3f966bd9-fa04-4ec5-991c-d326973b5128}");
            List<int> ports = null;
            // Searches one more device class than the connect check. An address found in either
            // class counts as still connected.
            usbEnumerator.GetUSBDevicePhysicalAddressByGuid(searchGuid, ref allPhysicalAddress, ref ports);
            // get panel index
            Dictionary<int, string>.KeyCollection panels = expectedPhysicalAddress.Keys;
            // check and notiy
            foreach (int panelIndex in panels)
            {
                if(false == allPhysicalAddress.Exists(delegate(string address){return address.Equals(expectedPhysicalAddress[panelIndex]);}))
                {
                    SaveToLog("Unit Disconnected");
                    // Reported with port 0 on every pass while the address is absent.
                    OnChange(panelIndex, false, 0);
                }
            }
        }

        /// <summary>
        /// save log
        /// </summary>
        /// <param name="log">log string</param>
        private void SaveToLog(string log)
        {
            // A pass still running after Stop closed the log writes nothing.
            lock (logLock)
            {
                if (CompileLog == true && Log.CanWrite)
                {
                    writer.WriteLine(log);
                }
            }
        }

        // below are more utilities functions for different instance..
        /// <summary>
        /// get new port
        /// </summary>
        /// <param name="portDescriptionCollection">port description collection</param>
        /// <param name="portNumberCollection">new port</param>
        public void GetAllDiagnosticPort(ref List<string> portDescriptionCollection, ref List<int> portNumberCollection)
        {
            usbEnumerator.GetPortNumberListWithDescription(ref portDescriptionCollection, ref portNumberCollection);
        }

        /// <summary>
        /// get all port number by hardware physical address
        /// </summary>
        /// <param name="physicalAddress">hardware physical address</param>
        /// <param name="portNumberCollection">COM port</param>
        public void GetPortNumberByUSBDevicePhysicalAddress(string physicalAddress, ref List<int> portNumberCollection)
        {
            usbEnumerator.GetPortNumberByUSBDevicePhysicalAddress(physicalAddress, ref portNumberCollection);
        }


        public void Dispose()
        {
            Stop();
            if (timer != null)
            {
                timer.Dispose();
            }
            if (watcher != null)
            {
                watcher.Dispose();
            }
        }
    }

}
