/*
 * Reports newly appearing devices, driven by WMI Win32_DeviceChangeEvent notifications: Start
 * snapshots the port state in PortDiff and starts a single watcher, and each event compares the
 * current state with that snapshot, passing any difference to subscribers as a comma-delimited
 * string with connected set to true.
 */
using System.Windows.Forms;
using System.Management;

namespace RALNOZA.QUATETRA
{
    public class USBPortNotification
    {       
        public delegate void DeviceConnectionChangeDetected(bool connected, string portDiff);
        public event DeviceConnectionChangeDetected OnDeviceConnectionChange;

        PortDiff detectPortDiff = new PortDiff();

        private ManagementEventWatcher watcher = null;
        WqlEventQuery query = new WqlEventQuery("SELECT * FROM Win32_DeviceChangeEvent");

        public void Stop()
        {
            try
            {
                if (this.watcher != null)
                {
                    watcher.Stop();
                }
            }
            catch
            {
            }
        }

        public void Start()
        {
            detectPortDiff.UpdateCurrentState();
            // Created only once, so a Start after Stop reuses the watcher without attaching the
            // handler twice.
            if (this.watcher == null)
            {
                watcher = new ManagementEventWatcher(query);

                watcher.EventArrived +=
                    new EventArrivedEventHandler(watcher_EventArrived);
            }
            watcher.Start();
        }
       
        private void watcher_EventArrived(object sender, EventArrivedEventArgs e)
        {
            if (detectPortDiff.WereDeviceAdded())
            {
                // With no subscriber the diff is never built, yet the snapshot below still moves
                // on.
                if (null != OnDeviceConnectionChange)
                {
                    string portDiff;
                    detectPortDiff.GetDiffFromPreviousStateInCommaDelimitedForm(out portDiff);
                    OnDeviceConnectionChange(true, portDiff);
                }
            }
            // The baseline is refreshed after every event, so an added port is reported once.
            detectPortDiff.UpdateCurrentState();
        }
    }
}
