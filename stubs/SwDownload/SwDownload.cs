// Stand-in for the vendor's download library QC.SwDownloadDLL: it talks to no device. It reads the
// programmer, the rawprogram and patch XML files and the images that they name, and reports what
// it would send, and the progress, through OnSwDownloadEvent.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Xml;

namespace QC.SwDownloadDLL
{
    public delegate void SwDownloadEventHandler(object sender, string information);

    public class SwDownload
    {
        /// <summary>
        /// The name of the event that the running download server holds open.
        /// </summary>
        public const string ServerEventName = "SwDownloadServerRunning";

        /// <summary>
        /// A log line has any sender; progress has the sender "Progression" and the percentage as text.
        /// </summary>
        public event SwDownloadEventHandler OnSwDownloadEvent;

        private uint portNumber = 0;

        public void SetPortNumber(uint port)
        {
            portNumber = port;
        }

        /// <summary>
        /// Returns while the download server runs; throws WaitHandleCannotBeOpenedException while it does not.
        /// </summary>
        public void QPSTIsAttached()
        {
            EventWaitHandle.OpenExisting(ServerEventName).Close();
        }

        public void QPHONEMSSaharaDownloadArmPrg(ref ulong time, string programmerPath)
        {
            Stopwatch watch = Stopwatch.StartNew();
            string path = LocalPath(programmerPath);
            byte[] programmer = File.ReadAllBytes(path);
            Log("Sahara: sent " + Path.GetFileName(path) + " (" + programmer.Length + " bytes) to COM" + portNumber);
            time = (ulong)watch.ElapsedMilliseconds;
        }

        public void FireHoseConfiguration(uint maxPayloadSizeToTargetInBytes, string deviceType, string platform, bool ackRawDataEveryNumPackets, uint packetNumber, bool ackRawData, bool skipWrite, bool alwaysValidate, bool verbose)
        {
            string configuration = "MaxPayloadSizeToTargetInBytes=" + maxPayloadSizeToTargetInBytes + " MemoryName=" + deviceType + " TargetName=" + platform
                + " AckRawDataEveryNumPackets=" + (ackRawDataEveryNumPackets ? packetNumber : 0) + " ackRawData=" + ackRawData
                + " SkipWrite=" + skipWrite + " AlwaysValidate=" + alwaysValidate + " Verbose=" + verbose;
            Log("FireHose configure on COM" + portNumber + ": " + configuration);
        }

        public void FireHoseDownloadImage(bool reset, int count,
            string rawprogram0, string patch0, string rawprogram1, string patch1, string rawprogram2, string patch2,
            string rawprogram3, string patch3, string rawprogram4, string patch4, string rawprogram5, string patch5,
            string rawprogram6, string patch6, string rawprogram7, string patch7, string rawprogram8, string patch8,
            string rawprogram9, string patch9, ref float streamTime, ref float totalTime)
        {
            Stopwatch watch = Stopwatch.StartNew();
            string[] rawprograms = { rawprogram0, rawprogram1, rawprogram2, rawprogram3, rawprogram4, rawprogram5, rawprogram6, rawprogram7, rawprogram8, rawprogram9 };
            string[] patches = { patch0, patch1, patch2, patch3, patch4, patch5, patch6, patch7, patch8, patch9 };
            // The images of all pairs are looked up first, so progress runs over their total size.
            List<List<string>> images = new List<List<string>>();
            long totalBytes = 0;
            for (int i = 0; i < count; ++i)
            {
                string folder = Path.GetDirectoryName(LocalPath(rawprograms[i]));
                List<string> pairImages = new List<string>();
                foreach (XmlElement program in LoadXml(rawprograms[i]).GetElementsByTagName("program"))
                {
                    string fileName = program.GetAttribute("filename");
                    if (fileName != "")
                    {
                        string image = Path.Combine(folder, LocalPath(fileName));
                        totalBytes += new FileInfo(image).Length;
                        pairImages.Add(image);
                    }
                }
                images.Add(pairImages);
            }
            long sentBytes = 0;
            Stopwatch stream = new Stopwatch();
            for (int i = 0; i < count; ++i)
            {
                Log("FireHose: " + Path.GetFileName(LocalPath(rawprograms[i])) + " on COM" + portNumber);
                foreach (string image in images[i])
                {
                    stream.Start();
                    byte[] data = File.ReadAllBytes(image);
                    stream.Stop();
                    sentBytes += data.Length;
                    Log("FireHose: sent " + Path.GetFileName(image) + " (" + data.Length + " bytes)");
                    Progress(totalBytes == 0 ? 100 : (int)(sentBytes * 100 / totalBytes));
                }
                int patchCount = LoadXml(patches[i]).GetElementsByTagName("patch").Count;
                Log("FireHose: " + Path.GetFileName(LocalPath(patches[i])) + " applied " + patchCount + " patches");
            }
            streamTime = (float)stream.Elapsed.TotalSeconds;
            totalTime = (float)watch.Elapsed.TotalSeconds;
        }

        /// <summary>
        /// The caller joins folder and file name with "\\"; on other systems that is turned into their separator.
        /// </summary>
        private static string LocalPath(string path)
        {
            return path.Replace('\\', Path.DirectorySeparatorChar);
        }

        private static XmlDocument LoadXml(string path)
        {
            XmlDocument document = new XmlDocument();
            try
            {
                document.Load(LocalPath(path));
            }
            catch (XmlException err)
            {
                throw new Exception("Invalid XML " + path + ": " + err.Message);
            }
            return document;
        }

        private void Log(string information)
        {
            Report(this, information);
        }

        private void Progress(int percentage)
        {
            Report("Progression", percentage.ToString());
        }

        private void Report(object sender, string information)
        {
            SwDownloadEventHandler handler = OnSwDownloadEvent;
            if (handler != null)
            {
                handler(sender, information);
            }
        }
    }
}
