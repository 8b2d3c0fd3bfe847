// Stand-in for Windows' WMI (System.Management): a started watcher raises EventArrived, on a
// thread of its own, each time the content of the PNP_DEVICES file changes, until Stop.
using System.Threading;

namespace System.Management
{
    public delegate void EventArrivedEventHandler(object sender, EventArrivedEventArgs e);

    public class EventArrivedEventArgs : EventArgs
    {
        internal EventArrivedEventArgs()
        {
        }
    }

    public class WqlEventQuery
    {
        public WqlEventQuery(string queryOrEventClassName)
        {
        }
    }

    public class ManagementEventWatcher
    {
        private const int PollMilliseconds = 500;
        private Thread pollThread = null;
        private volatile bool running = false;

        public event EventArrivedEventHandler EventArrived;

        /// <summary>
        /// The query is ignored in this stub, unlike System.Management, where it selects which WMI
        /// events raise EventArrived. Here any change to the PNP_DEVICES file raises one.
        /// </summary>
        public ManagementEventWatcher(WqlEventQuery query)
        {
        }

        public void Start()
        {
            if (running)
            {
                return;
            }
            running = true;
            string content = PnPDeviceList.ReadContent();
            pollThread = new Thread(() => Poll(content));
            pollThread.IsBackground = true;
            pollThread.Start();
        }

        public void Stop()
        {
            running = false;
            if (pollThread != null && pollThread != Thread.CurrentThread)
            {
                pollThread.Join();
            }
            pollThread = null;
        }

        public void Dispose()
        {
            Stop();
        }

        private void Poll(string content)
        {
            while (running)
            {
                Thread.Sleep(PollMilliseconds);
                string now = PnPDeviceList.ReadContent();
                if (running && now != content)
                {
                    content = now;
                    EventArrivedEventHandler handler = EventArrived;
                    if (handler != null)
                    {
                        handler(this, new EventArrivedEventArgs());
                    }
                }
            }
        }
    }
}
