/*
 * Tests the port detector, enumerator, port diff and notification classes against device lists
 * written through DeviceList, plus symbolic links under /dev that SerialPort.GetPortNames lists as
 * ports. Each test writes a device list before creating the object under test, then rewrites the
 * list to plug or unplug a device. Changes records each callback as a "panel:connected:port"
 * string. Tests with a started detector or notification poll with WaitFor, because callbacks come
 * from another thread. Tests that call DetectAndNotify directly read Seen at once.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using RALNOZA.QUATETRA;
using Xunit;

namespace FireHoseGUI.Tests
{
    public class QuatetraTests
    {
        /// <summary>
        /// A class string distinct from DeviceList.PortsClass. Tests write and query it in
        /// different letter case, and the asserted results show that class matching ignores case.
        /// </summary>
        private const string OtherClass = "{3f966bd9-fa04-4ec5-991c-d326973b5128}";

        /// <summary>
        /// Collects callbacks under a lock on Seen, because a running detector reports from a
        /// thread other than the test's.
        /// </summary>
        private class Changes
        {
            public readonly List<string> Seen = new List<string>();

            /// <summary>
            /// Matches the detector's OnChange signature, so panel 0 connecting on port 5 is stored
            /// as "0:True:5".
            /// </summary>
            public void OnChange(int panel, bool connected, int portno)
            {
                lock (Seen) Seen.Add(panel + ":" + connected + ":" + portno);
            }

            /// <summary>
            /// Checks every 50 ms until the exact string appears or the time runs out, 5000 ms by
            /// default. A false result lets the caller's assert message print everything seen so
            /// far.
            /// </summary>
            public bool WaitFor(string change, int milliseconds = 5000)
            {
                DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
                while (DateTime.Now < end)
                {
                    lock (Seen) if (Seen.Contains(change)) return true;
                    Thread.Sleep(50);
                }
                return false;
            }
        }

        /// <summary>
        /// The handler is attached before the detector is returned, so the first pass on Start is
        /// already recorded. Panel 0 expects exactly one port number.
        /// </summary>
        private static UsbToSerialPortDetector PortNumberDetector(Changes changes, DetectionEventMode mode, int port)
        {
            UsbToSerialPortDetector detector = new UsbToSerialPortDetector();
            detector.SetDetectionInstance = DetectionInstance.DETECT_INST_PORT_NO;
            detector.SetEventMode = mode;
            detector.ExpectedListOfPorts = new Dictionary<int, int[]> { { 0, new[] { port } } };
            detector.OnChange += changes.OnChange;
            return detector;
        }

        [Fact]
        public void PortNumberModeInEventModeSeesThePortConnectAndThenGo()
        {
            // Only port 5 is expected, so the non-USB port 1 must not add a second entry.
            DeviceList.Write(DeviceList.Port(5, @"USB\VID_05C6&PID_9008\A1"), DeviceList.Port(1, @"ACPI\PNP0501\1", "Communications Port"));
            Changes changes = new Changes();
            using (UsbToSerialPortDetector detector = PortNumberDetector(changes, DetectionEventMode.DETECT_MODE_EVENT, 5))
            {
                detector.Start();
                // Read with no wait: in event mode, Start reports a port that is already present
                // before it returns.
                Assert.Equal(new[] { "0:True:5" }, changes.Seen);

                // A disconnect is reported with port 0 and arrives asynchronously, hence WaitFor.
                DeviceList.Write(DeviceList.Port(1, @"ACPI\PNP0501\1", "Communications Port"));
                Assert.True(changes.WaitFor("0:False:0"), string.Join(" ", changes.Seen));
            }
        }

        [Fact]
        public void PortNumberModeInTimerModeSeesAPortThatComesLater()
        {
            // An empty list, so the first timer pass finds nothing to report.
            DeviceList.Write();
            Changes changes = new Changes();
            using (UsbToSerialPortDetector detector = PortNumberDetector(changes, DetectionEventMode.DETECT_MODE_TIMER, 7))
            {
                detector.Start();
                Assert.Empty(changes.Seen);

                DeviceList.Write(DeviceList.Port(7, @"USB\VID_05C6&PID_9008\B2"));
                Assert.True(changes.WaitFor("0:True:7"));
                detector.Stop();
                // Stop does not wait for a pass that is already running; it ends before the port goes.
                Thread.Sleep(1000);
                // The port is removed only after the one-second wait, and the 2.5 s that follow
                // give any further pass time to report a disconnect if the timer were still
                // running.
                DeviceList.Write();
                Thread.Sleep(2500);
                Assert.DoesNotContain("0:False:0", changes.Seen);
            }
        }

        [Fact]
        public void PhysicalAddressModeCountsAnAddressOfEitherClassAsConnected()
        {
            // The panel 0 address carries port 8 in the ports class; the panel 1 address appears
            // only under the other class, in upper case, with no port number.
            DeviceList.Write(DeviceList.Port(8, @"USB\HUB1\PORT1"), OtherClass.ToUpper() + @"|USB\HUB1\PORT2|Talvavan Diagnostics");
            Changes changes = new Changes();
            UsbToSerialPortDetector detector = new UsbToSerialPortDetector();
            detector.ExpectedListOfPhysicalAddress = new Dictionary<int, string> { { 0, @"USB\HUB1\PORT1" }, { 1, @"USB\HUB1\PORT2" } };
            detector.OnChange += changes.OnChange;

            // Called without Start, DetectAndNotify runs one pass on this thread, so Seen can be
            // checked immediately.
            detector.DetectAndNotify();
            Assert.Equal(new[] { "0:True:8" }, changes.Seen);

            // Cleared so the next assertion sees only the second pass.
            changes.Seen.Clear();
            DeviceList.Write(OtherClass + @"|USB\HUB1\PORT2|Talvavan Diagnostics");
            detector.DetectAndNotify();
            Assert.Equal(new[] { "0:False:0" }, changes.Seen);
        }

        [Fact]
        public void ConnectChecksThrowWhileNothingIsExpected()
        {
            // A new detector expects neither ports nor addresses: both connect checks throw, while
            // the disconnect check returns normally.
            UsbToSerialPortDetector detector = new UsbToSerialPortDetector();
            Assert.Throws<Exception>(() => detector.IsReleventPortConnected());
            Assert.Throws<Exception>(() => detector.IsReleventDeviceConnected());
            detector.IsReleventDeviceDisconnected();
        }

        [Fact]
        public void CompileLogWritesEachConnectAndDisconnect()
        {
            // Under Mono the log's Windows path C:\Log\Panel*.txt stays below the working folder.
            foreach (string old in Directory.GetFiles(".", "*Panel*.txt", SearchOption.AllDirectories)) File.Delete(old);
            // Port 4 is both the expected port and the number in the log name Panel4.txt.
            DeviceList.Write(DeviceList.Port(4, @"USB\LOG\1"));
            Changes changes = new Changes();
            UsbToSerialPortDetector detector = new UsbToSerialPortDetector();
            detector.SetDetectionInstance = DetectionInstance.DETECT_INST_PORT_NO;
            detector.CompileLog = true;
            detector.ExpectedListOfPorts = new Dictionary<int, int[]> { { 0, new[] { 4 } } };
            detector.OnChange += changes.OnChange;

            detector.DetectAndNotify();
            DeviceList.Write();
            detector.DetectAndNotify();
            // Stop followed by Start must append the third line to the existing file.
            detector.Stop();
            // Started again after Stop, the detector logs on in the same file.
            DeviceList.Write(DeviceList.Port(4, @"USB\LOG\1"));
            detector.Start();
            detector.Dispose();

            // Single fails if the restart created a second log file.
            string log = Directory.GetFiles(".", "*Panel*.txt", SearchOption.AllDirectories).Single();
            Assert.EndsWith("Panel4.txt", log);
            Assert.Equal(new[] { "Unit Connected", "Unit Disconnected", "Unit Connected" }, File.ReadAllLines(log));
            File.Delete(log);
        }

        [Fact]
        public void EnumeratorReadsPortNumbersClassesAndKeyWords()
        {
            // Rows are class|address|description. The lower-case class row still counts, and the
            // LPT1 and COMx rows carry no usable COM number.
            DeviceList.Write(
                DeviceList.PortsClass.ToLower() + @"|USB\A|Talvavan HS-USB Diagnostics 9091 (COM12)",
                DeviceList.PortsClass + @"|USB\B|Talvavan HS-USB Modem (COM3)",
                DeviceList.PortsClass + @"|USB\C|Printer Port (LPT1)",
                DeviceList.PortsClass + @"|USB\D|Broken (COMx)",
                OtherClass + @"|USB\A|Talvavan Composite (COM9)");
            USBEnumerator enumerator = new USBEnumerator();

            List<int> ports = new List<int>();
            // Only ports-class rows with a parsable COM number are listed: 12 and 3. LPT1, COMx
            // and the other-class COM9 are left out.
            enumerator.GetPortNumberList(ref ports);
            Assert.Equal(new[] { 12, 3 }, ports);

            List<string> addresses = new List<string>();
            List<int> numbers = null;
            // numbers starts as null and is filled in. Results follow list order, a repeated
            // address such as USB\A appears twice, and rows with no COM number give 0.
            enumerator.GetUSBDevicePhysicalAddressByGuid(new List<string> { OtherClass.ToUpper(), DeviceList.PortsClass }, ref addresses, ref numbers);
            Assert.Equal(new[] { @"USB\A", @"USB\B", @"USB\C", @"USB\D", @"USB\A" }, addresses);
            Assert.Equal(new[] { 12, 3, 0, 0, 9 }, numbers);

            List<string> named = new List<string>();
            // Matches on text within the description, so only the COM3 modem's address comes back.
            enumerator.GetUSBDevicePhysicalAddressByName("(COM3)", ref named);
            Assert.Equal(new[] { @"USB\B" }, named);

            List<int> atAddress = new List<int>();
            // Both rows at USB\A match across classes, giving 12 and 9 in list order.
            enumerator.GetPortNumberByUSBDevicePhysicalAddress(@"USB\A", ref atAddress);
            Assert.Equal(new[] { 12, 9 }, atAddress);

            // With a keyword set, only descriptions containing it are listed, which leaves the
            // COM12 row.
            enumerator.PortKeyWord.Add("Diagnostics");
            List<string> descriptions = new List<string>();
            List<int> described = new List<int>();
            enumerator.GetPortNumberListWithDescription(ref descriptions, ref described);
            Assert.Equal(new[] { "Talvavan HS-USB Diagnostics 9091 (COM12)" }, descriptions);
            Assert.Equal(new[] { 12 }, described);
        }

        [Fact]
        public void PortDiffListsTheSerialPortsAddedSinceItsSnapshot()
        {
            string[] names = { "/dev/ttyUSB97", "/dev/ttyUSB98" };
            WithSerialPorts(names, () =>
            {
                // The snapshot is taken here, before any of the links exist.
                PortDiff portDiff = new PortDiff();
                Assert.False(portDiff.WereDeviceAdded());
                foreach (string name in names) AddSerialPort(name);

                Assert.True(portDiff.WereDeviceAdded());
                List<string> added = null;
                portDiff.GetDiffFromPreviousState(ref added);
                // Sorted before comparing, since the test does not fix the order of the diff.
                Assert.Equal(names, added.OrderBy(name => name));
                string commaDelimited;
                portDiff.GetDiffFromPreviousStateInCommaDelimitedForm(out commaDelimited);
                // The comma form drops three characters from each name, so "/dev/ttyUSB97" becomes
                // "v/ttyUSB97".
                Assert.Equal(added[0].Remove(0, 3) + "," + added[1].Remove(0, 3), commaDelimited);
            });
        }

        [Fact]
        public void NotificationReportsTheSerialPortAddedWithADevice()
        {
            string[] names = { "/dev/ttyUSB96" };
            WithSerialPorts(names, () =>
            {
                DeviceList.Write();
                Changes changes = new Changes();
                USBPortNotification notification = new USBPortNotification();
                // Parses the number after "v/ttyUSB", the same three-character trim: "v/ttyUSB96"
                // gives 96.
                notification.OnDeviceConnectionChange += (connected, portDiff) => changes.OnChange(0, connected, int.Parse(portDiff.Substring("v/ttyUSB".Length)));
                notification.Start();
                try
                {
                    // The link is created before the device list changes, so the new port is
                    // already listed when the device change is seen.
                    AddSerialPort(names[0]);
                    DeviceList.Write(DeviceList.Port(96, @"USB\NEW"));
                    Assert.True(changes.WaitFor("0:True:96"), string.Join(" ", changes.Seen));
                    // A later device change with no new port reports nothing more.
                    DeviceList.Write(DeviceList.Port(96, @"USB\NEW"), DeviceList.Port(1, @"ACPI\PNP0501\1"));
                    Thread.Sleep(1500);
                    Assert.Equal(new[] { "0:True:96" }, changes.Seen);
                }
                finally
                {
                    // In finally so the notification stops even when an assertion fails.
                    notification.Stop();
                }
            });
        }

        /// <summary>
        /// Links are removed before the action too, so one left by a failed run cannot be in
        /// PortDiff's snapshot. File.Delete on a missing path does not throw.
        /// </summary>
        private static void WithSerialPorts(string[] names, Action action)
        {
            foreach (string name in names) File.Delete(name);
            try
            {
                action();
            }
            finally
            {
                foreach (string name in names) File.Delete(name);
            }
        }

        /// <summary>
        /// Under Mono, SerialPort.GetPortNames lists /dev/ttyUSB*; a link to /dev/null plays the port.
        /// </summary>
        private static void AddSerialPort(string name)
        {
            // A nonzero exit from ln fails the test here, instead of later as a missing port.
            System.Diagnostics.Process link = System.Diagnostics.Process.Start("ln", "-s /dev/null " + name);
            link.WaitForExit();
            Assert.Equal(0, link.ExitCode);
        }
    }
}
