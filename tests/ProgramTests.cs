using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using SOLVIVIA;
using Xunit;

namespace FireHoseGUI.Tests
{
    /// <summary>
    /// The program's windows, run under an X display, through the download and WMI stand-ins.
    /// </summary>
    public class ProgramTests
    {
        private static readonly string Images = MakeImages();

        private static string MakeImages()
        {
            string folder = Path.Combine(Path.GetTempPath(), "firehose_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            File.WriteAllBytes(Path.Combine(folder, "prog_firehose.mbn"), new byte[3000]);
            File.WriteAllBytes(Path.Combine(folder, "boot.img"), new byte[1000]);
            File.WriteAllBytes(Path.Combine(folder, "system.img"), new byte[3000]);
            File.WriteAllText(Path.Combine(folder, "rawprogram0.xml"), "<data><program filename=\"boot.img\"/><program filename=\"\"/><program filename=\"system.img\"/></data>");
            File.WriteAllText(Path.Combine(folder, "rawprogram1.xml"), "<data><program filename=\"missing.img\"/></data>");
            File.WriteAllText(Path.Combine(folder, "patch0.xml"), "<patches><patch/><patch/></patches>");
            return folder;
        }

        private static string[] DownloadArguments(string programmer, string rawprogram)
        {
            return new[] { "-COM=5", "-SAHARA=" + programmer, "-SEARCHPATH=" + Images, "-RAWPROGRAM=" + rawprogram, "-PATCH=patch0.xml" };
        }

        /// <summary>
        /// Runs the test on a UI thread of its own; the windows it makes are closed at the end.
        /// </summary>
        private static void OnUiThread(Action action)
        {
            Exception error = null;
            Thread thread = new Thread(() =>
            {
                try
                {
                    action();
                }
                catch (Exception err)
                {
                    error = err;
                }
                foreach (Form form in Application.OpenForms.Cast<Form>().ToList()) form.Dispose();
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            thread.Join();
            if (error != null) ExceptionDispatchInfo.Capture(error).Throw();
        }

        private static bool PumpUntil(Func<bool> done, int milliseconds = 10000)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!done() && watch.ElapsedMilliseconds < milliseconds)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
            return done();
        }

        private static T Find<T>(Form form, string name) where T : Control
        {
            return (T)form.Controls.Find(name, true).Single();
        }

        private static List<string> Log(frmMain form)
        {
            return Find<ListBox>(form, "lstLog").Items.Cast<string>().ToList();
        }

        /// <summary>
        /// The main window, shown; its port watch stops when the test ends.
        /// </summary>
        private static frmMain Start(params string[] args)
        {
            frmMain form = new frmMain(args);
            Form portSelection = (Form)typeof(frmMain).GetField("PortSelectionForm", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
            form.Disposed += (sender, e) => portSelection.Dispose();
            form.Show();
            return form;
        }

        private static List<string> Download(frmMain form, string button)
        {
            Find<Button>(form, button).PerformClick();
            Assert.True(PumpUntil(() => Log(form).Contains("Finish Download")), string.Join("\n", Log(form)));
            return Log(form);
        }

        [Fact]
        public void StartAppliesAndLogsTheArguments()
        {
            DeviceList.Write();
            OnUiThread(() =>
            {
                frmMain form = Start("-Mode=1", "-COM=abc", "-SAHARA=true;" + Images + "/prog_firehose.mbn", "-SEARCHPATH=" + Images,
                    "-RAWPROGRAM=rawprogram0.xml,rawprogram1.xml", "-PATCH=patch0.xml,patch1.xml", "-AckRawDataEveryNumPackets=true;50",
                    "-MaxPayloadSizeToTargetInBytes=4096", "-DeviceType=NAND", "-Platform=8x94");
                List<string> log = Log(form);

                Assert.Equal(new[] { "Mode:1", "SAHARA:True", "SAHARA:" + Images + "/prog_firehose.mbn", "SEARCHPATH:" + Images,
                    "RAWPROGRAM:", "rawprogram0.xml", "rawprogram1.xml", "PATCH:", "patch0.xml", "patch1.xml",
                    "AckRawDataEveryNumPackets:True", "AckRawDataEveryNumPackets:50", "MaxPayloadSizeToTargetInBytes:4096",
                    "DeviceType:NAND", "Platform:8x94" }, log.Where(line => !line.StartsWith("Invalid")));
                string ignored = log.Single(line => line.StartsWith("Invalid"));
                Assert.StartsWith("Invalid com port number:", ignored);
                Assert.EndsWith(", Parameter Ignored.", ignored);

                Assert.True(Find<Button>(form, "btnSwitchToFireHose").Visible);
                Assert.Equal(Images, Find<TextBox>(form, "txtSearchPath").Text);
                Assert.Equal(Images + "/prog_firehose.mbn", Find<TextBox>(form, "txtProgrammerPath").Text);
                DataGridView pairs = Find<DataGridView>(form, "dgdXMLFileCol");
                Assert.Equal("rawprogram1.xml", pairs.Rows[1].Cells[0].Value);
                Assert.Equal("patch1.xml", pairs.Rows[1].Cells[1].Value);
                Assert.Equal("No Port Available", Find<Label>(form, "lblSelectPort").Text);

                StatusStrip status = Find<StatusStrip>(form, "statMain");
                Assert.Equal("Talvavan Image Flash Loader", status.Items["statlblAppName"].Text);
                Assert.Equal("1.0.0.0", status.Items["statlblVersion"].Text);
            });
        }

        [Fact]
        public void MainWindowFollowsThePortGivenWithCom()
        {
            DeviceList.Write(DeviceList.Port(5, @"USB\QDL\5"), DeviceList.Port(1, @"ACPI\PNP0501\1", "Communications Port"));
            OnUiThread(() =>
            {
                frmMain form = Start("-COM=5", "-SAHARA=false", "-RAWPROGRAM=rawprogram0.xml", "-PATCH=patch0.xml");
                Label port = Find<Label>(form, "lblSelectPort");
                Button download = Find<Button>(form, "btnDownload");
                Assert.Equal("Talvavan HS-USB QDLoader 9008 (COM5)", port.Text);
                Assert.True(download.Enabled);

                DeviceList.Write(DeviceList.Port(1, @"ACPI\PNP0501\1", "Communications Port"));
                Assert.True(PumpUntil(() => port.Text == "Please Select Port"), port.Text);
                Assert.False(download.Enabled);
                DeviceList.Write();
                Assert.True(PumpUntil(() => port.Text == "No Port Available"), port.Text);

                DeviceList.Write(DeviceList.Port(1, @"ACPI\PNP0501\1", "Communications Port"));
                frmMain absent = Start("-COM=9");
                Assert.Equal("Please Select Port", Find<Label>(absent, "lblSelectPort").Text);
            });
        }

        [Fact]
        public void PortDialogListsThePortsAndWatchesTheChosenOne()
        {
            DeviceList.Write(DeviceList.Port(5, @"USB\QDL\5"), DeviceList.Port(1, @"ACPI\PNP0501\1", "Communications Port"));
            OnUiThread(() =>
            {
                List<string> reported = new List<string>();
                frmPortSelection dialog = new frmPortSelection();
                dialog.UpdatePortCallbackFunc = (port, description, total) => reported.Add(port + ":" + description + ":" + total);
                dialog.Show();
                ListBox ports = Find<ListBox>(dialog, "lstPort");
                Assert.Equal(2, ports.Items.Count);
                Assert.Contains("Communications Port (COM1)", (string)ports.Items[1]);

                Find<Button>(dialog, "btnSelect").PerformClick();
                Assert.Empty(reported);

                ports.SelectedIndex = 1;
                Find<Button>(dialog, "btnSelect").PerformClick();
                Assert.Equal("1:Communications Port (COM1):2", reported.First());
                Assert.Equal(DialogResult.OK, dialog.DialogResult);
            });
        }

        [Fact]
        public void DownloadSendsTheProgrammerSettingsAndImages()
        {
            DeviceList.Write(DeviceList.Port(5, @"USB\QDL\5"));
            OnUiThread(() =>
            {
                List<string> arguments = DownloadArguments("true;" + Images + "/prog_firehose.mbn", "rawprogram0.xml").ToList();
                arguments.Add("-AckRawDataEveryNumPackets=true;50");
                arguments.Add("-DeviceType=NAND");
                frmMain form = Start(arguments.ToArray());
                List<string> log = Download(form, "btnDownload");

                Assert.Contains("Sahara: sent prog_firehose.mbn (3000 bytes) to COM5", log);
                Assert.Contains(log, line => line.Contains("MemoryName=NAND") && line.Contains("AckRawDataEveryNumPackets=50"));
                Assert.Contains("FireHose: sent boot.img (1000 bytes)", log);
                Assert.Contains("FireHose: sent system.img (3000 bytes)", log);
                Assert.Contains("FireHose: patch0.xml applied 2 patches", log);
                Assert.DoesNotContain(log, line => line.StartsWith("Download Fail:"));
                Assert.Equal(100, Find<ProgressBar>(form, "progPercentage").Value);
                Assert.True(Find<Button>(form, "btnDownload").Enabled);
            });
        }

        [Fact]
        public void DownloadFailsOnAMissingImageOrProgrammer()
        {
            DeviceList.Write(DeviceList.Port(5, @"USB\QDL\5"));
            OnUiThread(() =>
            {
                List<string> log = Download(Start(DownloadArguments("false", "rawprogram1.xml")), "btnDownload");
                Assert.Contains(log, line => line.Contains("missing.img"));
                Assert.Contains("Download Fail:FireHose Fail", log);

                log = Download(Start(DownloadArguments("true;" + Images + "/absent_firehose.mbn", "rawprogram0.xml")), "btnDownload");
                Assert.Contains(log, line => line.Contains("absent_firehose.mbn"));
                Assert.Contains("Download Fail:Sahara Fail", log);
                Assert.DoesNotContain(log, line => line.StartsWith("FireHose:"));

                log = Download(Start(DownloadArguments("true", "rawprogram0.xml")), "btnDownload");
                Assert.Contains("Download Fail:Programmer is not selected", log);
            });
        }

        [Fact]
        public void SwitchToFireHoseSendsOnlyTheProgrammer()
        {
            DeviceList.Write(DeviceList.Port(5, @"USB\QDL\5"));
            OnUiThread(() =>
            {
                frmMain form = Start("-Mode=1", "-COM=5", "-SAHARA=true;" + Images + "/prog_firehose.mbn");
                List<string> log = Download(form, "btnSwitchToFireHose");

                Assert.Contains("Sahara: sent prog_firehose.mbn (3000 bytes) to COM5", log);
                Assert.DoesNotContain(log, line => line.StartsWith("FireHose") || line.StartsWith("Download Fail:"));
                Assert.Equal(100, Find<ProgressBar>(form, "progPercentage").Value);
            });
        }

        [Fact]
        public void StartWaitsWhileTheDownloadServerRuns()
        {
            DeviceList.Write();
            OnUiThread(() =>
            {
                List<string> messages = new List<string>();
                EventWaitHandle server = new EventWaitHandle(false, EventResetMode.ManualReset, QC.SwDownloadDLL.SwDownload.ServerEventName);
                System.Windows.Forms.Timer user = new System.Windows.Forms.Timer() { Interval = 200 };
                user.Tick += (sender, e) =>
                {
                    frmMessage message = Application.OpenForms.OfType<frmMessage>().FirstOrDefault(form => form.Visible);
                    if (message == null) return;
                    messages.Add(Find<Label>(message, "lblMessage").Text);
                    // OK while the server still runs asks again; once it is closed, OK lets the start go on.
                    if (messages.Count == 2) server.Close();
                    Find<Button>(message, "btnOK").PerformClick();
                };
                user.Start();
                frmMain main = Start();
                user.Stop();

                Assert.True(messages.Count >= 2);
                Assert.StartsWith("QPST Is running, You need to close the QPST server", messages[0]);
                Assert.True(main.Visible);
            });
        }

        [Fact]
        public void SettingsOkKeepsTheEditsButNotABadNumber()
        {
            OnUiThread(() =>
            {
                List<string> log = new List<string>();
                frmConfiguration settings = new frmConfiguration();
                settings.UpdateLogCallbackFunction += log.Add;
                settings.InitializeMember(49152, "eMMC", "8x26", false, 100, false, false, false, false);
                settings.UpdateConfiguration();
                settings.Show();
                Find<TextBox>(settings, "txtMaxPayloadSize").Text = "12x";
                Find<TextBox>(settings, "txtPacketNumber").Text = "64";
                Find<ComboBox>(settings, "cmbDeviceType").Text = "NAND";
                Find<CheckBox>(settings, "chkVerbose").Checked = true;

                Find<Button>(settings, "btnCancel").PerformClick();
                uint payload = 0, packets = 0;
                string deviceType = null, platform = null;
                bool everyPackets = true, ackRawData = true, skipWrite = true, alwaysValidate = true, verbose = false;
                settings.GetMember(ref payload, ref deviceType, ref platform, ref everyPackets, ref packets, ref ackRawData, ref skipWrite, ref alwaysValidate, ref verbose);
                Assert.Equal(new object[] { 49152u, "eMMC", 100u, false }, new object[] { payload, deviceType, packets, verbose });

                Find<Button>(settings, "btnOK").PerformClick();
                settings.GetMember(ref payload, ref deviceType, ref platform, ref everyPackets, ref packets, ref ackRawData, ref skipWrite, ref alwaysValidate, ref verbose);
                Assert.Equal(new object[] { 49152u, "NAND", "8x26", 64u, true, false }, new object[] { payload, deviceType, platform, packets, verbose, skipWrite });
                Assert.Equal(new[] { "Invalid max payload size to target in bytes:12x, Parameter Ignored." }, log);
            });
        }
    }
}
