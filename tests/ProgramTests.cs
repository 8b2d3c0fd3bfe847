/*
 * Drives the program's real forms on a private STA thread and checks what the main window shows
 * and logs. The forms are fed two inputs: the device list file that PnPDeviceList reads, and
 * temporary image and XML files that SwDownload reads. Each test writes the device list first,
 * which also sets PNP_DEVICES through DeviceList's static constructor, and then runs its body
 * through OnUiThread. AnswerDialogs answers modal dialogs from a timer while the call that opened
 * them blocks. PumpUntil awaits results that come later, such as a port change or a finished
 * download, by keeping the message loop turning. Private fields of frmMain and of Mono's dialogs
 * are reached by reflection.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using SOLVIVIA;
using SOLVIVIA.FendeNix;
using Xunit;

namespace FireHoseGUI.Tests
{
    /// <summary>
    /// The program's windows, run under an X display, through the download and WMI stand-ins.
    /// </summary>
    public class ProgramTests
    {
        /// <summary>
        /// Built once by the static initializer and shared by every test that downloads or browses.
        /// </summary>
        private static readonly string Images = MakeImages();

        private static string MakeImages()
        {
            string folder = Path.Combine(Path.GetTempPath(), "firehose_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            // The programmer is 3000 bytes, which gives the log line "(3000 bytes)". boot.img and
            // system.img together make the 4000 bytes that SwDownload's progress runs over.
            File.WriteAllBytes(Path.Combine(folder, "prog_firehose.mbn"), new byte[3000]);
            File.WriteAllBytes(Path.Combine(folder, "boot.img"), new byte[1000]);
            File.WriteAllBytes(Path.Combine(folder, "system.img"), new byte[3000]);
            // SwDownload skips the entry with an empty filename, so only boot.img and system.img
            // are sent. Progress goes to 1000*100/4000 = 25, then to 4000*100/4000 = 100.
            File.WriteAllText(Path.Combine(folder, "rawprogram0.xml"), "<data><program filename=\"boot.img\"/><program filename=\"\"/><program filename=\"system.img\"/></data>");
            // missing.img is never written, so SwDownload's size lookup throws before any image is
            // sent.
            File.WriteAllText(Path.Combine(folder, "rawprogram1.xml"), "<data><program filename=\"missing.img\"/></data>");
            // Two patch elements give the log line "applied 2 patches"; patch1.xml has none.
            File.WriteAllText(Path.Combine(folder, "patch0.xml"), "<patches><patch/><patch/></patches>");
            File.WriteAllText(Path.Combine(folder, "patch1.xml"), "<patches/>");
            // rawprogram2 to rawprogram10 exist only so that eleven raw program files can be
            // picked, one over the limit of ten.
            for (int i = 2; i <= 10; ++i) File.WriteAllText(Path.Combine(folder, "rawprogram" + i + ".xml"), "<data/>");
            // A second folder with files of the same names, for choices that mix folders.
            Directory.CreateDirectory(Path.Combine(folder, "other"));
            File.WriteAllText(Path.Combine(folder, "other", "patch0.xml"), "<patches/>");
            File.WriteAllText(Path.Combine(folder, "other", "rawprogram0.xml"), "<data/>");
            return folder;
        }

        private static string[] DownloadArguments(string programmer, string rawprogram)
        {
            // COM5 matches the port that the download tests write to the device list. The
            // programmer argument is passed as given, for example "false" or "true;path".
            return new[] { "-COM=5", "-SAHARA=" + programmer, "-SEARCHPATH=" + Images, "-RAWPROGRAM=" + rawprogram, "-PATCH=patch0.xml" };
        }

        /// <summary>
        /// Runs the test on a UI thread of its own; the windows it makes are closed at the end.
        /// </summary>
        private static void OnUiThread(Action action)
        {
            // Written on the UI thread and read only after Join, which orders the write before the
            // read.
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
                // Runs after a failure too, on the thread that made the forms. ToList copies the
                // forms first, because disposing them changes OpenForms.
                foreach (Form form in Application.OpenForms.Cast<Form>().ToList()) form.Dispose();
            });
            // Windows Forms and its common dialogs need a single-threaded apartment.
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            thread.Join();
            // Capture keeps the original stack trace when the failure is rethrown on the test
            // thread.
            if (error != null) ExceptionDispatchInfo.Capture(error).Throw();
        }

        /// <summary>
        /// Plays the user at each modal dialog that opens while open runs, one answer a dialog. A
        /// dialog still open when the answers are used up is closed, and the test fails.
        /// </summary>
        private static void AnswerDialogs(Action open, params Action<Form>[] answers)
        {
            int next = 0, waited = 0;
            // A Windows Forms timer ticks on the thread that made it, so it keeps firing inside
            // the modal loop that open blocks in.
            System.Windows.Forms.Timer user = new System.Windows.Forms.Timer() { Interval = 250 };
            user.Tick += (sender, e) =>
            {
                // The last visible modal form is taken as the one on top, so a box opened over a
                // dialog is answered first.
                Form dialog = Application.OpenForms.Cast<Form>().LastOrDefault(form => form.Modal && form.Visible);
                if (dialog == null) return;
                // A dialog still open on the next tick takes the next answer, so each answer must
                // close or replace its dialog. Once the answers run out, the ninth tick with a
                // dialog open, about 2.25 s in, closes it so that open can return.
                if (next < answers.Length) answers[next++](dialog);
                else if (++waited > 8) dialog.Close();
            };
            user.Start();
            open();
            user.Stop();
            // These checks run only after open has returned, so a test with a wrong answer count
            // fails instead of hanging.
            Assert.Equal(answers.Length, next);
            Assert.Equal(0, waited);
        }

        private static void Click(Form form, string button)
        {
            Find<Button>(form, button).PerformClick();
        }

        /// <summary>
        /// Mono's file dialog: the names typed into its file name box, then Open.
        /// </summary>
        private static Action<Form> ChooseFiles(string names)
        {
            return dialog =>
            {
                // The exact-type filter leaves out ComboBox subclasses, and the highest plain box
                // by Top gets the names. Several names are passed quoted and separated by spaces.
                dialog.Controls.OfType<ComboBox>().Where(box => box.GetType() == typeof(ComboBox)).OrderBy(box => box.Top).First().Text = names;
                dialog.Controls.OfType<Button>().Single(button => button.Text == "Open").PerformClick();
            };
        }

        /// <summary>
        /// Mono's folder dialog: the folder chosen, then OK.
        /// </summary>
        private static void ChooseFolder(Form dialog, string folder)
        {
            // GetField gives null when the private field is absent, and GetValue then throws
            // NullReferenceException.
            FolderBrowserDialog owner = (FolderBrowserDialog)dialog.GetType().GetField("owner", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dialog);
            owner.SelectedPath = folder;
            dialog.Controls.OfType<Button>().Single(button => button.Text == "OK").PerformClick();
        }

        /// <summary>
        /// Mono's message box: its text, then OK.
        /// </summary>
        private static string ReadMessageBox(Form box)
        {
            // msgbox_text is private to Mono's message box, so reflection is the only way to read
            // it.
            string text = (string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box);
            box.Controls.OfType<Button>().Single(button => button.Text == "OK").PerformClick();
            return text;
        }

        private static bool PumpUntil(Func<bool> done, int milliseconds = 10000)
        {
            Stopwatch watch = Stopwatch.StartNew();
            // DoEvents lets the form's timers and queued messages run on this thread while
            // waiting. The condition is checked every 20 ms, for up to 10 s by default.
            while (!done() && watch.ElapsedMilliseconds < milliseconds)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
            // done is asked once more, so a condition that turns true at the deadline still
            // counts.
            return done();
        }

        private static T Find<T>(Form form, string name) where T : Control
        {
            // Nested controls are searched too, and Single throws unless exactly one control has
            // the name.
            return (T)form.Controls.Find(name, true).Single();
        }

        private static List<string> Log(frmMain form)
        {
            // Every log item must be a string, or the cast throws.
            return Find<ListBox>(form, "lstLog").Items.Cast<string>().ToList();
        }

        /// <summary>
        /// The main window, shown; its port watch stops when the test ends.
        /// </summary>
        private static frmMain Start(params string[] args)
        {
            frmMain form = new frmMain(args);
            // PortSelectionForm is private in frmMain, so it is read by reflection.
            Form portSelection = (Form)typeof(frmMain).GetField("PortSelectionForm", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
            // frmPortSelection.Dispose disposes its port detector, so disposing the main window in
            // OnUiThread also ends the port watch.
            form.Disposed += (sender, e) => portSelection.Dispose();
            form.Show();
            return form;
        }

        private static List<string> Download(frmMain form, string button)
        {
            Find<Button>(form, button).PerformClick();
            // On a timeout the whole log becomes the failure message. Each download path below,
            // failures included, ends with Finish Download.
            Assert.True(PumpUntil(() => Log(form).Contains("Finish Download")), string.Join("\n", Log(form)));
            return Log(form);
        }

        [Fact]
        public void StartAppliesAndLogsTheArguments()
        {
            DeviceList.Write();
            OnUiThread(() =>
            {
                // COM=abc is not a number, so it gives the single Invalid line. SAHARA and
                // AckRawDataEveryNumPackets each log their flag and then their value. Each list
                // logs a heading, then one line per name.
                frmMain form = Start("-Mode=1", "-COM=abc", "-SAHARA=true;" + Images + "/prog_firehose.mbn", "-SEARCHPATH=" + Images,
                    "-RAWPROGRAM=rawprogram0.xml,rawprogram1.xml", "-PATCH=patch0.xml,patch1.xml", "-AckRawDataEveryNumPackets=true;50",
                    "-MaxPayloadSizeToTargetInBytes=4096", "-DeviceType=NAND", "-Platform=8x94");
                List<string> log = Log(form);

                // The log follows the order of the arguments. The Invalid line is filtered out
                // because its place in the log is not asserted.
                Assert.Equal(new[] { "Mode:1", "SAHARA:True", "SAHARA:" + Images + "/prog_firehose.mbn", "SEARCHPATH:" + Images,
                    "RAWPROGRAM:", "rawprogram0.xml", "rawprogram1.xml", "PATCH:", "patch0.xml", "patch1.xml",
                    "AckRawDataEveryNumPackets:True", "AckRawDataEveryNumPackets:50", "MaxPayloadSizeToTargetInBytes:4096",
                    "DeviceType:NAND", "Platform:8x94" }, log.Where(line => !line.StartsWith("Invalid")));
                string ignored = log.Single(line => line.StartsWith("Invalid"));
                Assert.StartsWith("Invalid com port number:", ignored);
                Assert.EndsWith(", Parameter Ignored.", ignored);

                // Mode 1 shows the button that switches to FireHose.
                Assert.True(Find<Button>(form, "btnSwitchToFireHose").Visible);
                Assert.Equal(Images, Find<TextBox>(form, "txtSearchPath").Text);
                Assert.Equal(Images + "/prog_firehose.mbn", Find<TextBox>(form, "txtProgrammerPath").Text);
                DataGridView pairs = Find<DataGridView>(form, "dgdXMLFileCol");
                Assert.Equal("rawprogram1.xml", pairs.Rows[1].Cells[0].Value);
                Assert.Equal("patch1.xml", pairs.Rows[1].Cells[1].Value);
                // The empty device list leaves no port to watch.
                Assert.Equal("No Port Available", Find<Label>(form, "lblSelectPort").Text);

                StatusStrip status = Find<StatusStrip>(form, "statMain");
                Assert.Equal("Talvavan Image Flash Loader", status.Items["statlblAppName"].Text);
                Assert.Equal("1.0.0.0", status.Items["statlblVersion"].Text);
            });
        }

        [Fact]
        public void MainWindowFollowsThePortGivenWithCom()
        {
            // COM5 is the watched port. COM1 stays listed, so "one port gone" and "no port left"
            // give different labels.
            DeviceList.Write(DeviceList.Port(5, @"USB\QDL\5"), DeviceList.Port(1, @"ACPI\PNP0501\1", "Communications Port"));
            OnUiThread(() =>
            {
                frmMain form = Start("-COM=5", "-SAHARA=false", "-RAWPROGRAM=rawprogram0.xml", "-PATCH=patch0.xml");
                Label port = Find<Label>(form, "lblSelectPort");
                Button download = Find<Button>(form, "btnDownload");
                // The label shows the watched port's description, and download is enabled once
                // that port is present.
                Assert.Equal("Talvavan HS-USB QDLoader 9008 (COM5)", port.Text);
                Assert.True(download.Enabled);

                DeviceList.Write(DeviceList.Port(1, @"ACPI\PNP0501\1", "Communications Port"));
                // The change comes only when the WMI watcher polls the file, so the UI thread is
                // pumped until the label changes. With one port still listed, the label asks for a
                // choice.
                Assert.True(PumpUntil(() => port.Text == "Please Select Port"), port.Text);
                Assert.False(download.Enabled);
                DeviceList.Write();
                // With no port left, the label changes again.
                Assert.True(PumpUntil(() => port.Text == "No Port Available"), port.Text);

                DeviceList.Write(DeviceList.Port(1, @"ACPI\PNP0501\1", "Communications Port"));
                // COM9 is not listed, so the label is checked at once, with no pumping.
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
                // InitSearch and PortDetector_OnChange call the callback without checking for
                // null, so it is set before any port is chosen.
                frmPortSelection dialog = new frmPortSelection();
                dialog.UpdatePortCallbackFunc = (port, description, total) => reported.Add(port + ":" + description + ":" + total);
                // Showing the form runs OnVisibleChanged, which fills lstPort from the device
                // list.
                dialog.Show();
                ListBox ports = Find<ListBox>(dialog, "lstPort");
                Assert.Equal(2, ports.Items.Count);
                // The items follow the device list's order, so index 1 is COM1 with its name as
                // its description.
                Assert.Contains("Communications Port (COM1)", (string)ports.Items[1]);

                Find<Button>(dialog, "btnSelect").PerformClick();
                // With no item selected, Select does nothing.
                Assert.Empty(reported);

                ports.SelectedIndex = 1;
                Find<Button>(dialog, "btnSelect").PerformClick();
                // The first report is checked before any pumping. It carries the port, its
                // description and the total of 2 listed ports.
                Assert.Equal("1:Communications Port (COM1):2", reported.First());
                // DialogResult is set even though the form was shown with Show, not ShowDialog.
                Assert.Equal(DialogResult.OK, dialog.DialogResult);
            });
        }

        [Fact]
        public void DownloadSendsTheProgrammerSettingsAndImages()
        {
            DeviceList.Write(DeviceList.Port(5, @"USB\QDL\5"));
            OnUiThread(() =>
            {
                // "true;path" turns the programmer step on with that file.
                List<string> arguments = DownloadArguments("true;" + Images + "/prog_firehose.mbn", "rawprogram0.xml").ToList();
                arguments.Add("-AckRawDataEveryNumPackets=true;50");
                arguments.Add("-DeviceType=NAND");
                frmMain form = Start(arguments.ToArray());
                List<string> log = Download(form, "btnDownload");

                Assert.Contains("Sahara: sent prog_firehose.mbn (3000 bytes) to COM5", log);
                // SwDownload writes the packet number only while the flag is on, so
                // AckRawDataEveryNumPackets=50 shows that both the flag and the 50 reached it.
                Assert.Contains(log, line => line.Contains("MemoryName=NAND") && line.Contains("AckRawDataEveryNumPackets=50"));
                Assert.Contains("FireHose: sent boot.img (1000 bytes)", log);
                Assert.Contains("FireHose: sent system.img (3000 bytes)", log);
                Assert.Contains("FireHose: patch0.xml applied 2 patches", log);
                Assert.DoesNotContain(log, line => line.StartsWith("Download Fail:"));
                // Progress events reach the bar: 25 after boot.img and 100 after system.img.
                Assert.Equal(100, Find<ProgressBar>(form, "progPercentage").Value);
                // The button is enabled again once the download ends.
                Assert.True(Find<Button>(form, "btnDownload").Enabled);
            });
        }

        [Fact]
        public void DownloadFailsOnAMissingImageOrProgrammer()
        {
            DeviceList.Write(DeviceList.Port(5, @"USB\QDL\5"));
            OnUiThread(() =>
            {
                // With Sahara off, the download goes straight to FireHose, whose size lookup fails
                // on missing.img; the logged error names that file.
                List<string> log = Download(Start(DownloadArguments("false", "rawprogram1.xml")), "btnDownload");
                Assert.Contains(log, line => line.Contains("missing.img"));
                Assert.Contains("Download Fail:FireHose Fail", log);

                // A programmer file that does not exist fails Sahara. No FireHose line follows, so
                // FireHose does not run after a Sahara failure.
                log = Download(Start(DownloadArguments("true;" + Images + "/absent_firehose.mbn", "rawprogram0.xml")), "btnDownload");
                Assert.Contains(log, line => line.Contains("absent_firehose.mbn"));
                Assert.Contains("Download Fail:Sahara Fail", log);
                Assert.DoesNotContain(log, line => line.StartsWith("FireHose:"));

                // "true" without a path turns Sahara on with no file named.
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
                // Mode 1's switch button, with no raw program given.
                List<string> log = Download(form, "btnSwitchToFireHose");

                Assert.Contains("Sahara: sent prog_firehose.mbn (3000 bytes) to COM5", log);
                Assert.DoesNotContain(log, line => line.StartsWith("FireHose") || line.StartsWith("Download Fail:"));
                // SwDownload's Sahara step reports no progress, so the form sets the 100 itself.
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
                frmMain main = null;
                // QPSTIsAttached opens the event of this name, so while the event exists, Start
                // finds the server running and shows its message dialog. Start runs inside
                // AnswerDialogs because that dialog blocks it, so main is set only once the
                // dialogs are done.
                using (EventWaitHandle server = new EventWaitHandle(false, EventResetMode.ManualReset, QC.SwDownloadDLL.SwDownload.ServerEventName))
                {
                    // OK while the server still runs asks again; once it is closed, OK lets the start go on.
                    AnswerDialogs(() => main = Start(),
                        dialog => { messages.Add(Find<Label>(dialog, "lblMessage").Text); Click(dialog, "btnOK"); },
                        dialog => { server.Close(); messages.Add(Find<Label>(dialog, "lblMessage").Text); Click(dialog, "btnOK"); });
                }
                // messages[1] is the second prompt, shown after the first OK while the event was
                // still open.
                Assert.StartsWith("QPST Is running, You need to close the QPST server", messages[1]);
                // The start went on once the event was closed.
                Assert.True(main.Visible);
            });
        }

        [Fact]
        public void AdvanceSettingsOkKeepsTheEditsButNotABadNumberAndCancelDropsThem()
        {
            DeviceList.Write(DeviceList.Port(5, @"USB\QDL\5"));
            OnUiThread(() =>
            {
                frmMain form = Start(DownloadArguments("false", "rawprogram0.xml"));
                AnswerDialogs(() => Click(form, "btnConfiguration"), settings =>
                {
                    // 12x is not a number, so the payload size keeps its earlier value.
                    Find<TextBox>(settings, "txtMaxPayloadSize").Text = "12x";
                    Find<ComboBox>(settings, "cmbDeviceType").Text = "NAND";
                    Find<CheckBox>(settings, "chkAckRawDataEveryNumPackets").Checked = true;
                    Find<TextBox>(settings, "txtPacketNumber").Text = "64";
                    Click(settings, "btnOK");
                });
                AnswerDialogs(() => Click(form, "btnConfiguration"), settings =>
                {
                    // OK kept the device type for the next time the dialog opens.
                    Assert.Equal("NAND", Find<ComboBox>(settings, "cmbDeviceType").Text);
                    Find<TextBox>(settings, "txtPlatform").Text = "9x07";
                    // Cancel drops the platform edit.
                    Click(settings, "btnCancel");
                });
                List<string> log = Download(form, "btnDownload");

                // The bad size is logged as ignored. The configuration sent carries the earlier
                // 49152, NAND, the unchanged platform 8x26 and the packet number 64.
                Assert.Contains("Invalid max payload size to target in bytes:12x, Parameter Ignored.", log);
                Assert.Contains(log, line => line.Contains("MaxPayloadSizeToTargetInBytes=49152 MemoryName=NAND TargetName=8x26 AckRawDataEveryNumPackets=64"));
            });
        }

        [Fact]
        public void DialogCloseBoxHidesTheDialog()
        {
            DeviceList.Write();
            OnUiThread(() =>
            {
                frmMain form = Start();
                Form dialog = null;
                AnswerDialogs(() => Click(form, "btnConfiguration"), settings =>
                {
                    dialog = settings;
                    Control strip = Find<Control>(settings, "menuConfiguration");
                    // A left click 10 pixels from the strip's right end, at half its height; this
                    // is the point clicked as the close box.
                    MouseEventArgs closeBox = new MouseEventArgs(MouseButtons.Left, 1, strip.Width - 10, strip.Height / 2, 0);
                    // OnMouseDown is protected, so it is invoked by reflection to deliver the
                    // click without a real mouse.
                    strip.GetType().GetMethod("OnMouseDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(strip, new object[] { closeBox });
                });
                // Hiding the dialog ended its modal loop, which is why AnswerDialogs returned.
                Assert.False(dialog.Visible);
                // The main window takes clicks again.
                AnswerDialogs(() => Click(form, "btnConfiguration"), settings => Click(settings, "btnCancel"));
            });
        }

        [Fact]
        public void SearchPathBrowseShowsLogsItAndClearsThePairs()
        {
            DeviceList.Write();
            OnUiThread(() =>
            {
                frmMain form = Start("-RAWPROGRAM=rawprogram0.xml", "-PATCH=patch0.xml");
                // Without a search path, raw program files cannot be browsed.
                Assert.False(Find<Button>(form, "btnBrowseImageRawProgram").Enabled);
                AnswerDialogs(() => Click(form, "btnBrowseSearchPath"), dialog => ChooseFolder(dialog, Images));

                Assert.Equal(Images, Find<TextBox>(form, "txtSearchPath").Text);
                Assert.Contains("Image Search Path:" + Images, Log(form));
                Assert.True(Find<Button>(form, "btnBrowseImageRawProgram").Enabled);
                // Choosing a folder clears the pairs that came from the arguments.
                Assert.Equal(0, Find<DataGridView>(form, "dgdXMLFileCol").Rows.Count);
            });
        }

        [Fact]
        public void ProgrammerCheckboxAndBrowse()
        {
            DeviceList.Write();
            OnUiThread(() =>
            {
                // The search path "/" is replaced by the programmer's folder once a programmer is
                // chosen.
                frmMain form = Start("-SEARCHPATH=/");
                CheckBox enable = Find<CheckBox>(form, "chkDownloadProgrammer");
                enable.Checked = false;
                Assert.False(Find<Button>(form, "btnBrowseProgrammer").Enabled);
                enable.Checked = true;
                AnswerDialogs(() => Click(form, "btnBrowseProgrammer"), ChooseFiles(Images + "/prog_firehose.mbn"));

                // The form joins the chosen folder and file name with a backslash, whatever the
                // system's separator.
                Assert.Equal(Images + "\\prog_firehose.mbn", Find<TextBox>(form, "txtProgrammerPath").Text);
                Assert.Contains("Programmer Path:" + Images + "\\prog_firehose.mbn", Log(form));
                Assert.Equal(Images, Find<TextBox>(form, "txtSearchPath").Text);
            });
        }

        [Fact]
        public void LoadXmlTakesPairsFromOneFolderAndKeepsThemOnABadChoice()
        {
            DeviceList.Write();
            OnUiThread(() =>
            {
                frmMain form = Start("-SEARCHPATH=" + Images);
                DataGridView pairs = Find<DataGridView>(form, "dgdXMLFileCol");
                // Each Load XML click opens a raw program dialog and then a patch dialog. Quoted
                // names pick several files at once.
                AnswerDialogs(() => Click(form, "btnBrowseImageRawProgram"), ChooseFiles("\"rawprogram0.xml\" \"rawprogram1.xml\""), ChooseFiles("\"patch0.xml\" \"patch1.xml\""));
                Assert.Equal(2, pairs.Rows.Count);
                Assert.Equal("patch1.xml", pairs.Rows[1].Cells[1].Value);

                // One raw program with two patches: the counts differ.
                AnswerDialogs(() => Click(form, "btnBrowseImageRawProgram"), ChooseFiles("rawprogram0.xml"), ChooseFiles("\"patch0.xml\" \"patch1.xml\""));
                // The patch comes from the other folder, not the one the raw program is in.
                AnswerDialogs(() => Click(form, "btnBrowseImageRawProgram"), ChooseFiles("rawprogram0.xml"), ChooseFiles(Images + "/other/patch0.xml"));
                // Eleven full paths, rawprogram0 to rawprogram10. Only the raw program dialog is
                // answered, because this choice is refused before the patch dialog opens.
                string eleven = string.Join(" ", Enumerable.Range(0, 11).Select(i => "\"" + Images + "/rawprogram" + i + ".xml\""));
                AnswerDialogs(() => Click(form, "btnBrowseImageRawProgram"), ChooseFiles(eleven));

                // All three refused choices keep the earlier two pairs.
                Assert.Equal(2, pairs.Rows.Count);
                List<string> log = Log(form);
                Assert.Contains("Patch file number is not match with raw pargram file, abort selection", log);
                Assert.Contains("Patch file serach directory is not the same as raw pargram file, abort selection", log);
                Assert.Contains("Too many raw pargram file, the max value is 10, abort selection", log);

                // Rawprogram files from another folder move the search path only with their patch files.
                AnswerDialogs(() => Click(form, "btnBrowseImageRawProgram"), ChooseFiles(Images + "/other/rawprogram0.xml"), dialog => dialog.Close());
                // Closing the patch dialog drops the choice, so both the search path and the pairs
                // stay as they were.
                Assert.Equal(Images, Find<TextBox>(form, "txtSearchPath").Text);
                Assert.Equal(2, pairs.Rows.Count);
                AnswerDialogs(() => Click(form, "btnBrowseImageRawProgram"), ChooseFiles(Images + "/other/rawprogram0.xml"), ChooseFiles(Images + "/other/patch0.xml"));
                // Both files from the other folder move the search path there and replace the
                // pairs with one.
                Assert.Equal(Images + "/other", Find<TextBox>(form, "txtSearchPath").Text);
                Assert.Equal(1, pairs.Rows.Count);
            });
        }

        [Fact]
        public void BorderPathDrawsEachOfTwoOppositeSides()
        {
            Rectangle rect = new Rectangle(0, 0, 10, 20);
            GraphicsPath sides = BranenoDrawing.GetBorderPath(rect, BranenoDrawing.BorderPath.BORDER_LEFT_RIGHT);
            // Each side is its own figure: type 0 starts a figure and type 1 draws a line, so no
            // line joins the two sides.
            Assert.Equal(new[] { new PointF(0, 0), new PointF(0, 20), new PointF(10, 0), new PointF(10, 20) }, sides.PathPoints);
            Assert.Equal(new byte[] { 0, 1, 0, 1 }, sides.PathTypes);
            GraphicsPath topAndBottom = BranenoDrawing.GetBorderPath(rect, BranenoDrawing.BorderPath.BORDER_TOP_BOTTOM);
            Assert.Equal(new[] { new PointF(0, 0), new PointF(10, 0), new PointF(0, 20), new PointF(10, 20) }, topAndBottom.PathPoints);
            Assert.Equal(new byte[] { 0, 1, 0, 1 }, topAndBottom.PathTypes);
        }

        [Fact]
        public void HelpTopicAndAboutSayWhatTheyFind()
        {
            DeviceList.Write();
            OnUiThread(() =>
            {
                frmMain form = Start();
                ToolStripMenuItem help = (ToolStripMenuItem)Find<MenuStrip>(form, "menuMain").Items["menuHelp"];
                List<string> messages = new List<string>();
                AnswerDialogs(() => help.DropDownItems["menuTopic"].PerformClick(), box => messages.Add(ReadMessageBox(box)));
                AnswerDialogs(() => help.DropDownItems["menuAbout"].PerformClick(), box => messages.Add(ReadMessageBox(box)));

                // The About box shows the name and the version on two lines.
                Assert.Equal(new[] { "Could not find help file ", "Talvavan Image Flash Loader\nVersion: 1.0.0.0" }, messages);
            });
        }
    }
}
