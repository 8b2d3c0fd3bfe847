/*
 * Lets the user pick a serial port, a programmer file, a search folder and matched pairs of
 * rawprogram/patch XML files, then flashes them through the SwDownload object on a worker thread.
 * Settings first come from "-KEY=value" command-line arguments, which are parsed into
 * MainArgumentDictionary and copied into fields. The configuration form, the file dialogs and the
 * port-selection callback can then overwrite those fields. The worker thread reads the same
 * fields, so buttons are greyed out while IsDownloading is set. Log lines and progress arrive on
 * that thread or from SwDownload events, and reach the window through
 * UIHelper.InvokeOnUIifRequired. The constructor's order matters: parse arguments, create
 * SwDownload, seed the configuration form, refresh the UI, check the background server, then start
 * the port search.
 */
using QC;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using SOLVIVIA.FendeNix;

/** 
 * @addtogroup SOLVIVIA_GUI
 * @brief The implementation of FireHose GUI
 @{*/
namespace SOLVIVIA
{
    /// <summary>
    /// The main window. Its fields hold every download setting and are read by both the UI thread
    /// and the download thread.
    /// </summary>
    public class frmMain : BranenoForm
    {
        /// <summary>
        /// SwDownload interface object
        /// </summary>
        QC.SwDownloadDLL.SwDownload phone = null;
        /// <summary>
        /// Container
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Software version
        /// </summary>
        private string Version = "";
        /// <summary>
        /// Software title
        /// </summary>
        private string Title = "";

        #region Main form controls
        private System.Windows.Forms.Label lblStatus;
        private System.Windows.Forms.TextBox txtSearchPath;
        private System.Windows.Forms.Label lblSearchPath;
        private System.Windows.Forms.CheckBox chkDownloadProgrammer;
        private System.Windows.Forms.Label lblProgrammerPath;
        private System.Windows.Forms.TextBox txtProgrammerPath;
        /// <summary>
        /// One row per rawprogram/patch pair. UpdateImageFileList replaces its DataSource with a
        /// new two-column table on each refresh.
        /// </summary>
        private System.Windows.Forms.DataGridView dgdXMLFileCol;
        private SOLVIVIA.FendeNix.BranenoMenu menuMain;
        /// <summary>
        /// The log list. Text enters it only through UpdateLog, which wraps long lines, and through
        /// InitLogControl, which does not.
        /// </summary>
        private System.Windows.Forms.ListBox lstLog;
        /// <summary>
        /// Kept in the range 0..100 by ResetProgression. UpdateProgression only ever moves it
        /// forward.
        /// </summary>
        private System.Windows.Forms.ProgressBar progPercentage;
        /// <summary>
        /// Shows either the selected port's description or a prompt, as set by UpdatePortNumber.
        /// </summary>
        private System.Windows.Forms.Label lblSelectPort;
        private System.Windows.Forms.Label lblSelectBuild;
        private System.Windows.Forms.Label lblDownload;
        private SOLVIVIA.FendeNix.BranenoButton btnBrowseImageRawProgram;
        /// <summary>
        /// Enabled only through UpdateEnableDownload, which needs at least one rawprogram file and
        /// a port number above zero.
        /// </summary>
        private SOLVIVIA.FendeNix.BranenoButton btnDownload;
        private SOLVIVIA.FendeNix.BranenoButton btnBrowseSearchPath;
        private SOLVIVIA.FendeNix.BranenoButton btnBrowseProgrammer;
        /// <summary>
        /// Visible only in debug mode. UpdateEnableDownloadProgrammer enables it only when a
        /// programmer path is set, the port is above zero and programmer download is on.
        /// </summary>
        private SOLVIVIA.FendeNix.BranenoButton btnSwitchToFireHose;
        private SOLVIVIA.FendeNix.BranenoButton btnExit;
        private SOLVIVIA.FendeNix.BranenoButton btnConfiguration;
        /// <summary>
        /// Greyed out by DisableAll only while IsDownloading is true, so the port cannot change
        /// under a running flow.
        /// </summary>
        private SOLVIVIA.FendeNix.BranenoButton btnSelectPort;
        /// <summary>
        /// The status strip. Its two labels get the assembly title and version in the constructor.
        /// </summary>
        private SOLVIVIA.FendeNix.BranenoStatus statMain;
        private SOLVIVIA.FendeNix.BranenoMenuItem menuHelp;
        private SOLVIVIA.FendeNix.BranenoMenuItem menuFile;
        private SOLVIVIA.FendeNix.BranenoMenuListItem menuExit;
        private SOLVIVIA.FendeNix.BranenoMenuListItem menuTopic;
        private SOLVIVIA.FendeNix.BranenoMenuListItem menuAbout;
        /// <summary>
        /// The logo item at the left of menuMain, which is the strip that drags the window in
        /// menuMain_MouseDown.
        /// </summary>
        private SOLVIVIA.FendeNix.BranenoMenuQLogo menuIcon;
        private SOLVIVIA.FendeNix.BranenoStatusLabel statlblAppName;
        private SOLVIVIA.FendeNix.BranenoStatusLabel statlblVersion;
        /// <summary>
        /// The thread running the download flow
        /// </summary>
        private System.Threading.Thread FireHoseDownloadThread;
        #endregion

        #region Main form control member
        /// <summary>
        /// Application work mode: normal, debug, and background
        /// </summary>
        private enum APPMODE
        {
            /// <summary>
            /// Value 0 and the default. It matches "-Mode=0" from the help text.
            /// </summary>
            APP_MODE_NORMAL,
            /// <summary>
            /// Value 1. It is the only mode the constructor checks, and it makes
            /// btnSwitchToFireHose visible.
            /// </summary>
            APP_MODE_DEBUG,
            /// <summary>
            /// Value 2, selected by "-Mode=2".
            /// </summary>
            APP_MODE_BACKGROUND
        }
        /// <summary>
        /// Application work mode: normal, debug, and background
        /// </summary>
        private APPMODE AppMode = APPMODE.APP_MODE_NORMAL;
        /// <summary>
        /// Main message form
        /// </summary>
        private frmMessage MainMessageForm = new frmMessage();
        /// <summary>
        /// Configuration form
        /// </summary>
        private frmConfiguration ConfigurationForm = null;
        /// <summary>
        /// Port selection
        /// </summary>
        private frmPortSelection PortSelectionForm = new frmPortSelection();
        /// <summary>
        /// Progresss value represented by percentage
        /// </summary>
        private int Progression = 0;
        /// <summary>
        /// It represents the status of handling flow 
        /// </summary>
        private bool IsDownloading = false;
        #endregion

        #region Argument setting member variable
        /// <summary>
        /// Image searching path
        /// </summary>
        private string ImageSearchPath = null;
        /// <summary>
        /// Raw program file name list
        /// </summary>
        private List<string> ImageRawProgram = new List<string>();
        /// <summary>
        /// Patch file name list
        /// </summary>
        private List<string> ImagePatch = new List<string>();

        /// <summary>
        /// The com port number
        /// </summary>
        private int PortNumber = 0;
        /// <summary>
        /// The ackRawData attribute option
        /// </summary>
        private bool UseAckRawDataAttr = false;
        /// <summary>
        /// The SkipWrite attribute option.
        /// </summary>
        private bool UseSkipWriteAttr = false;
        /// <summary>
        /// The AlwaysValidate attribute option.
        /// </summary>
        private bool UseAlwaysValidateAttr = false;
        /// <summary>
        /// The Verbose attribute option.
        /// </summary>
        private bool UseVerboseAttr = false;
        /// <summary>
        /// The ack raw data every number packets option.
        /// </summary>
        private bool UseAckRawDataEveryNumPackets = false;
        /// <summary>
        /// The number of packets sent before ack raw data
        /// </summary>
        private uint PacketNumber = 100;
        /// <summary>
        /// The minimum of maximum of payload size to target in bytes
        /// </summary>
        private uint MaxPayloadSizeToTargetInBytes = 49152;
        /// <summary>
        /// device type, eMMC or NAND
        /// </summary>
        private string DeviceType = "eMMC";
        /// <summary>
        /// chip Platform name, EX: 8x26, 8x94, 9x07, 9x25,...etc
        /// </summary>
        private string Platform = "8x26";
        /// <summary>
        /// flag of downloading firehose programmer
        /// </summary>
        private bool EnableDownloadProgrammer = true;
        /// <summary>
        /// path for firehose programmer
        /// </summary>
        private string ProgrammerPath = null;
        #endregion

        #region Main form UI variable
        /// <summary>
        /// The default name of raw program column header
        /// </summary>
        private string RAWPROGRAMCOLUMNHEADER = "RawProgram";
        /// <summary>
        /// The default name of patch column header
        /// </summary>
        private string PATCHCOLUMNHEADER = "Patch";
        /// <summary>
        /// The max number of raw program file and patch file pair
        /// </summary>
        private static int MAX_FILE_PAIR_NUM = 10;
        /// <summary>
        /// The length that the status control should line one line
        /// line_1/line_2/substr/../line_n
        /// </summary>
        private const int MAX_LINE_LENGTH = 140;
        #endregion
        /// <summary>
        /// The type of message string after "-", in the argument case.
        /// </summary>
        enum ArgumentType
        {
            /// <summary>
            /// Parsed with Convert.ToInt32, so a non-numeric segment throws and the whole key is
            /// logged as invalid.
            /// </summary>
            ARG_TYPE_INT,
            /// <summary>
            /// Parsed with Convert.ToUInt32, so negative text such as "-1" throws an
            /// OverflowException and the key is ignored.
            /// </summary>
            ARG_TYPE_UINT,
            /// <summary>
            /// Stored as the raw segment text. Nothing checks that the file or folder exists.
            /// </summary>
            ARG_TYPE_PATH, // Only accept one file
            /// <summary>
            /// The segment is split again on commas into a List&lt;string&gt;, so "a.xml,b.xml"
            /// gives two file names.
            /// </summary>
            ARG_TYPE_FILELIST, // XML file list
            /// <summary>
            /// Stored exactly as typed, with no trimming or validation.
            /// </summary>
            ARG_TYPE_STRING,
            /// <summary>
            /// Parsed with Convert.ToBoolean, which accepts "true" or "false" in any letter case
            /// but throws on "1" or "0".
            /// </summary>
            ARG_TYPE_BOOL
        }
        /// <summary>
        /// The element ofili=st can take any combination of types.
        /// </summary>
        private class ArgumentElement
        {
            /// <summary>
            /// Fixed at construction. ParseArgument switches on it to choose how to convert the
            /// segment.
            /// </summary>
            private ArgumentType ArgType;
            /// <summary>
            /// Stays null until ParseArgument converts a segment into it. ReadArgumentDictionary
            /// treats null as "keep the field's default".
            /// </summary>
            private object ArgObj = null;

            /// <summary>
            /// Private, so every element must be created with a type.
            /// </summary>
            private ArgumentElement() { }
            /// <summary>
            /// The slot starts with only a type. Its value is filled in later, in argument order,
            /// by ParseArgument.
            /// </summary>
            public ArgumentElement(ArgumentType argumentType)
            {
                this.ArgType = argumentType;
            }
            public ArgumentType argType { get { return ArgType; } }
            /// <summary>
            /// Boxed value: bool, int, uint, string or List&lt;string&gt;, matching argType.
            /// Readers must cast or convert to that same type.
            /// </summary>
            public object argObj { get { return ArgObj; } set { ArgObj = value; } }
        }
        /// <summary>
        /// The information of every input console argument.
        /// </summary>
        private class ArgumentDictionary
        {
            /// <summary>
            /// The prefix for the log message that ParseArgument writes when any element of this
            /// key fails to convert.
            /// </summary>
            private string ErrMsg;
            /// <summary>
            /// The usage text for this key. Nothing in this form prints it.
            /// </summary>
            private string Help;
            /// <summary>
            /// Ordered slots. Slot i receives the i-th ';'-separated segment of the argument value.
            /// </summary>
            private List<ArgumentElement> ArgList;

            private ArgumentDictionary() { }
            /// <summary>
            /// Shortcut for a key that takes a single value. It wraps the one element in a new
            /// list.
            /// </summary>
            public ArgumentDictionary(string errorMessage, string help, ArgumentElement argumentElement)
            {
                this.ErrMsg = errorMessage;
                this.Help = help;
                this.ArgList = new List<ArgumentElement>();
                this.ArgList.Add(argumentElement);
            }
            /// <summary>
            /// Used for multi-value keys such as SAHARA and AckRawDataEveryNumPackets. The list is
            /// stored as given, not copied.
            /// </summary>
            public ArgumentDictionary(string errorMessage, string help, List<ArgumentElement> argumentList)
            {
                this.ErrMsg = errorMessage;
                this.Help = help;
                this.ArgList = argumentList;
            }

            public string errMsg { get { return ErrMsg; } set { ErrMsg = value; } }
            public string help { get { return Help; } set { Help = value; } }
            public List<ArgumentElement> argList { get { return ArgList; } }
            /// <summary>
            /// Removes every slot. Afterwards a key parsed by ParseArgument converts nothing.
            /// </summary>
            public void EmptyArgumentList() { this.ArgList.Clear(); }
            /// <summary>
            /// Appends a slot, which then takes the next ';' segment of the value.
            /// </summary>
            public void AddArgumentElement(ArgumentElement argumentElement) { this.ArgList.Add(argumentElement); }
        }
        /// <summary>
        /// The Dictionary for the information of each supported argument
        /// Usage:
        ///     Key: Argument keyword
        ///     ErrMsg: if the argument could not be translated correctly, i.e. number/bool..etc, the error message will be print to log after lead by ArgumentErrMsg.
        ///     Help: if the argument is wrong or no sould be print out the health string.
        ///     Use:
        ///         for (int i = 0; i < MainArgumentDictionary[Key].ArgList.Count; ++i)
        ///         {
        ///             if (MainArgumentDictionary[Key].ArgList[i].ArgType == ArgumentType.ARG_TYPE_BOOL)
        ///                  Type x = ((bool)MainArgumentDictionary[Key].ArgList[i].ArgObj);
        ///             else if (MainArgumentDictionary[Key].ArgList[i].ArgType == ArgumentType.ARG_TYPE_INT)
        ///                  Type x = ((int)MainArgumentDictionary[Key].ArgList[i].ArgObj);
        ///         }
        /// </summary>
        Dictionary<string, ArgumentDictionary> MainArgumentDictionary = new Dictionary<string, ArgumentDictionary>();

        /// <summary>
        /// frmMain constructor
        /// </summary>
        /// <param name="args">argument information (detail description please refer to the User Manual)</param>
        public frmMain(string[] args)
        {
            // Must run before ParseArgument, because parsing writes to lstLog through UpdateLog
            // and the control must already exist.
            this.InitializeComponent();

            // Parsing has to finish before the AppMode check, before the configuration form is
            // seeded and before PortNumber is handed to the port search below.
            this.ParseArgument(args);   // Parse the console argument

            // Title and version come from assembly attributes. Element 0 is read directly, so both
            // attributes must be declared on the assembly.
            Assembly mScriptAssembly = Assembly.GetExecutingAssembly();
            object[] mTitleAttribute = mScriptAssembly.GetCustomAttributes(typeof(AssemblyTitleAttribute), false);
            object[] mVersionAttribute = mScriptAssembly.GetCustomAttributes(typeof(AssemblyFileVersionAttribute), false);
            this.Title = ((AssemblyTitleAttribute)mTitleAttribute[0]).Title;
            this.Version = ((AssemblyFileVersionAttribute)mVersionAttribute[0]).Version;
            this.statlblAppName.Text = this.Title;
            this.statlblVersion.Text = this.Version;

            // Debug only switch to fire hose button because in some platform, the command sequence in sahara phase is different from fire hose.
            if (this.AppMode == APPMODE.APP_MODE_DEBUG) this.btnSwitchToFireHose.Visible = true;

            // Creates phone. It has to come before ForceCloseQPST, which calls
            // phone.QPSTIsAttached through SOLVIVIAIsQPSTAttached.
            this.InitSOLVIVIA();

            // Initialize configuration setting form
            this.ConfigurationForm = new frmConfiguration();
            // The form stays hidden and is shown modally later by btnConfiguration_Click.
            this.ConfigurationForm.Hide();
            // Log lines from the configuration form land in the same list as this form's own log.
            this.ConfigurationForm.UpdateLogCallbackFunction += new UpdateLogCallback(UpdateLog);
            // Seeding the form and then reading it back through GetConfiguration makes the fields
            // hold whatever values the configuration form keeps after InitializeMember and
            // UpdateConfiguration.
            this.UpdateConfigurationForm();
            this.GetConfiguration();    // It's to keep the PacketNumber, UseAckRawDataEveryNumPackets options

            // Initialization image information
            this.UpdateProgrammerFilePath();
            // Programmer path, search path and grid are refreshed in this order from values that
            // may have come from -SAHARA, -SEARCHPATH, -RAWPROGRAM and -PATCH.
            this.UpdateSearchPath();
            // Binds an empty table so the grid has its two columns even when UpdateImageFileList
            // skips rebuilding because the counts differ.
            this.InitImageFileListControl();
            this.UpdateImageFileList();

            // Initialize the fire hose downloading thread
            this.FireHoseDownloadThread = new Thread(FireHoseDownload);

            // Stop QPST background software to avoid communication issue of COM port.
            this.ForceCloseQPST();
            // The callback is attached before InitSearch, so a port found during the first search
            // already reaches UpdatePortNumber. The -COM value is passed as the starting port.
            this.PortSelectionForm.UpdatePortCallbackFunc = new UpdatePortCallback(this.UpdatePortNumber);
            this.PortSelectionForm.InitSearch(PortNumber);
        }
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // components is only created by designer code, so here it stays null and only the base
            // class disposes anything.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Create and lay out the controls of the main form
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            this.lblStatus = new System.Windows.Forms.Label();
            this.txtSearchPath = new System.Windows.Forms.TextBox();
            this.lblSearchPath = new System.Windows.Forms.Label();
            this.chkDownloadProgrammer = new System.Windows.Forms.CheckBox();
            this.lblProgrammerPath = new System.Windows.Forms.Label();
            this.txtProgrammerPath = new System.Windows.Forms.TextBox();
            this.dgdXMLFileCol = new System.Windows.Forms.DataGridView();
            this.statMain = new SOLVIVIA.FendeNix.BranenoStatus();
            this.statlblAppName = new SOLVIVIA.FendeNix.BranenoStatusLabel();
            this.statlblVersion = new SOLVIVIA.FendeNix.BranenoStatusLabel();
            this.menuMain = new SOLVIVIA.FendeNix.BranenoMenu(true);
            this.menuIcon = new SOLVIVIA.FendeNix.BranenoMenuQLogo();
            this.menuFile = new SOLVIVIA.FendeNix.BranenoMenuItem();
            this.menuExit = new SOLVIVIA.FendeNix.BranenoMenuListItem();
            this.menuHelp = new SOLVIVIA.FendeNix.BranenoMenuItem();
            this.menuTopic = new SOLVIVIA.FendeNix.BranenoMenuListItem();
            this.menuAbout = new SOLVIVIA.FendeNix.BranenoMenuListItem();
            this.lstLog = new System.Windows.Forms.ListBox();
            this.progPercentage = new System.Windows.Forms.ProgressBar();
            this.lblSelectPort = new System.Windows.Forms.Label();
            this.lblSelectBuild = new System.Windows.Forms.Label();
            this.lblDownload = new System.Windows.Forms.Label();
            this.btnConfiguration = new SOLVIVIA.FendeNix.BranenoButton();
            this.btnExit = new SOLVIVIA.FendeNix.BranenoButton();
            this.btnSwitchToFireHose = new SOLVIVIA.FendeNix.BranenoButton();
            this.btnBrowseProgrammer = new SOLVIVIA.FendeNix.BranenoButton();
            this.btnBrowseSearchPath = new SOLVIVIA.FendeNix.BranenoButton();
            this.btnDownload = new SOLVIVIA.FendeNix.BranenoButton();
            this.btnBrowseImageRawProgram = new SOLVIVIA.FendeNix.BranenoButton();
            this.btnSelectPort = new SOLVIVIA.FendeNix.BranenoButton();
            ((System.ComponentModel.ISupportInitialize)(this.dgdXMLFileCol)).BeginInit();
            this.statMain.SuspendLayout();
            this.menuMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblStatus
            // 
            this.lblStatus.AutoSize = true;
            this.lblStatus.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblStatus.ForeColor = System.Drawing.Color.FromArgb(68, 68, 68);
            this.lblStatus.Location = new System.Drawing.Point(12, 507);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(47, 15);
            this.lblStatus.TabIndex = 16;
            this.lblStatus.Text = "Status";
            // 
            // txtSearchPath
            // 
            this.txtSearchPath.BackColor = System.Drawing.Color.White;
            this.txtSearchPath.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtSearchPath.Enabled = false;
            this.txtSearchPath.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtSearchPath.ForeColor = System.Drawing.Color.FromArgb(68, 68, 68);
            this.txtSearchPath.Location = new System.Drawing.Point(100, 251);
            this.txtSearchPath.Margin = new System.Windows.Forms.Padding(4, 5, 3, 5);
            this.txtSearchPath.Name = "txtSearchPath";
            this.txtSearchPath.Size = new System.Drawing.Size(507, 21);
            this.txtSearchPath.TabIndex = 22;
            // 
            // lblSearchPath
            // 
            this.lblSearchPath.AutoSize = true;
            this.lblSearchPath.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.lblSearchPath.ForeColor = System.Drawing.Color.FromArgb(68, 68, 68);
            this.lblSearchPath.Location = new System.Drawing.Point(12, 255);
            this.lblSearchPath.Name = "lblSearchPath";
            this.lblSearchPath.Size = new System.Drawing.Size(66, 13);
            this.lblSearchPath.TabIndex = 21;
            this.lblSearchPath.Text = "Search Path";
            // 
            // chkDownloadProgrammer
            // 
            this.chkDownloadProgrammer.AutoSize = true;
            this.chkDownloadProgrammer.BackColor = System.Drawing.Color.Transparent;
            this.chkDownloadProgrammer.Checked = true;
            this.chkDownloadProgrammer.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkDownloadProgrammer.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(0, 93, 170);
            this.chkDownloadProgrammer.FlatAppearance.BorderSize = 2;
            this.chkDownloadProgrammer.FlatAppearance.CheckedBackColor = System.Drawing.Color.FromArgb(0, 93, 170);
            this.chkDownloadProgrammer.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(0, 93, 170);
            this.chkDownloadProgrammer.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(0, 93, 170);
            this.chkDownloadProgrammer.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.chkDownloadProgrammer.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chkDownloadProgrammer.ForeColor = System.Drawing.Color.FromArgb(68, 68, 68);
            this.chkDownloadProgrammer.Location = new System.Drawing.Point(12, 112);
            this.chkDownloadProgrammer.Name = "chkDownloadProgrammer";
            this.chkDownloadProgrammer.Size = new System.Drawing.Size(211, 17);
            this.chkDownloadProgrammer.TabIndex = 39;
            this.chkDownloadProgrammer.Text = "Enable Download FireHose Programmer";
            this.chkDownloadProgrammer.UseVisualStyleBackColor = false;
            this.chkDownloadProgrammer.CheckedChanged += new System.EventHandler(this.chkDownloadProgrammer_CheckedChanged);
            // 
            // lblProgrammerPath
            // 
            this.lblProgrammerPath.AutoSize = true;
            this.lblProgrammerPath.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.lblProgrammerPath.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblProgrammerPath.ForeColor = System.Drawing.Color.FromArgb(68, 68, 68);
            this.lblProgrammerPath.Location = new System.Drawing.Point(12, 148);
            this.lblProgrammerPath.Name = "lblProgrammerPath";
            this.lblProgrammerPath.Size = new System.Drawing.Size(88, 13);
            this.lblProgrammerPath.TabIndex = 40;
            this.lblProgrammerPath.Text = "Programmer Path";
            // 
            // txtProgrammerPath
            // 
            this.txtProgrammerPath.BackColor = System.Drawing.Color.White;
            this.txtProgrammerPath.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtProgrammerPath.Enabled = false;
            this.txtProgrammerPath.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtProgrammerPath.ForeColor = System.Drawing.Color.FromArgb(68, 68, 68);
            this.txtProgrammerPath.Location = new System.Drawing.Point(103, 144);
            this.txtProgrammerPath.Margin = new System.Windows.Forms.Padding(4, 5, 3, 5);
            this.txtProgrammerPath.Name = "txtProgrammerPath";
            this.txtProgrammerPath.Size = new System.Drawing.Size(504, 21);
            this.txtProgrammerPath.TabIndex = 41;
            // 
            // dgdXMLFileCol
            // 
            this.dgdXMLFileCol.AllowUserToAddRows = false;
            this.dgdXMLFileCol.AllowUserToDeleteRows = false;
            this.dgdXMLFileCol.AllowUserToResizeColumns = false;
            this.dgdXMLFileCol.AllowUserToResizeRows = false;
            this.dgdXMLFileCol.BackgroundColor = System.Drawing.Color.White;
            this.dgdXMLFileCol.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            this.dgdXMLFileCol.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.Color.FromArgb(68, 68, 68);
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.Color.FromArgb(221, 221, 221);
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.Color.FromArgb(68, 68, 68);
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgdXMLFileCol.DefaultCellStyle = dataGridViewCellStyle1;
            this.dgdXMLFileCol.EnableHeadersVisualStyles = false;
            this.dgdXMLFileCol.GridColor = System.Drawing.Color.FromArgb(187, 187, 187);
            this.dgdXMLFileCol.Location = new System.Drawing.Point(12, 354);
            this.dgdXMLFileCol.Name = "dgdXMLFileCol";
            this.dgdXMLFileCol.ReadOnly = true;
            this.dgdXMLFileCol.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.Color.FromArgb(68, 68, 68);
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.Color.FromArgb(221, 221, 221);
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgdXMLFileCol.RowHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.dgdXMLFileCol.RowHeadersVisible = false;
            this.dgdXMLFileCol.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgdXMLFileCol.Size = new System.Drawing.Size(595, 102);
            this.dgdXMLFileCol.TabIndex = 45;
            // 
            // statMain
            // 
            this.statMain.BackColor = System.Drawing.Color.FromArgb(68, 68, 68);
            this.statMain.GripStyle = System.Windows.Forms.ToolStripGripStyle.Visible;
            this.statMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.statlblAppName,
            this.statlblVersion});
            this.statMain.Location = new System.Drawing.Point(0, 665);
            this.statMain.Name = "statMain";
            this.statMain.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
            this.statMain.Size = new System.Drawing.Size(761, 22);
            this.statMain.SizingGrip = false;
            this.statMain.TabIndex = 48;
            this.statMain.Text = "statusStrip";
            // 
            // statlblAppName
            // 
            this.statlblAppName.ForeColor = System.Drawing.Color.White;
            this.statlblAppName.Name = "statlblAppName";
            this.statlblAppName.Size = new System.Drawing.Size(153, 17);
            this.statlblAppName.Text = "Talvavan Image Flash Loader";
            // 
            // statlblVersion
            // 
            this.statlblVersion.ForeColor = System.Drawing.Color.White;
            this.statlblVersion.Name = "statlblVersion";
            this.statlblVersion.Size = new System.Drawing.Size(0, 17);
            // 
            // menuMain
            // 
            this.menuMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuIcon,
            this.menuFile,
            this.menuHelp});
            this.menuMain.Location = new System.Drawing.Point(0, 0);
            this.menuMain.Name = "menuMain";
            this.menuMain.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.menuMain.Size = new System.Drawing.Size(761, 24);
            this.menuMain.TabIndex = 49;
            this.menuMain.Text = "menuStrip";
            this.menuMain.MouseDown += new System.Windows.Forms.MouseEventHandler(this.menuMain_MouseDown);
            this.menuMain.MainExit = new SOLVIVIA.FendeNix.MainExitCallback(this.MainExit);
            // 
            // menuFile
            // 
            this.menuFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuExit});
            this.menuFile.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.menuFile.ForeColor = System.Drawing.Color.White;
            this.menuFile.Name = "menuFile";
            this.menuFile.Size = new System.Drawing.Size(38, 20);
            this.menuFile.Text = "File";
            // 
            // menuExit
            // 
            this.menuExit.Name = "menuExit";
            this.menuExit.Size = new System.Drawing.Size(91, 22);
            this.menuExit.Text = "Exit";
            this.menuExit.Click += new System.EventHandler(this.menuExit_Click);
            // 
            // menuHelp
            // 
            this.menuHelp.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuTopic,
            this.menuAbout});
            this.menuHelp.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.menuHelp.ForeColor = System.Drawing.Color.White;
            this.menuHelp.Name = "menuHelp";
            this.menuHelp.Size = new System.Drawing.Size(45, 20);
            this.menuHelp.Text = "Help";
            // 
            // menuTopic
            // 
            this.menuTopic.Name = "menuTopic";
            this.menuTopic.Size = new System.Drawing.Size(152, 22);
            this.menuTopic.Text = "Help Topic";
            this.menuTopic.Click += new System.EventHandler(this.menuTopic_Click);
            // 
            // menuAbout
            // 
            this.menuAbout.Name = "menuAbout";
            this.menuAbout.Size = new System.Drawing.Size(152, 22);
            this.menuAbout.Text = "About";
            this.menuAbout.Click += new System.EventHandler(this.menuAbout_Click);
            // 
            // lstLog
            // 
            this.lstLog.BackColor = System.Drawing.Color.White;
            this.lstLog.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lstLog.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lstLog.ForeColor = System.Drawing.Color.FromArgb(68, 68, 68);
            this.lstLog.FormattingEnabled = true;
            this.lstLog.Location = new System.Drawing.Point(12, 527);
            this.lstLog.Margin = new System.Windows.Forms.Padding(4, 5, 3, 5);
            this.lstLog.Name = "lstLog";
            this.lstLog.Size = new System.Drawing.Size(737, 93);
            this.lstLog.TabIndex = 50;
            // 
            // progPercentage
            // 
            this.progPercentage.BackColor = System.Drawing.Color.White;
            this.progPercentage.ForeColor = System.Drawing.Color.FromArgb(0, 93, 170);
            this.progPercentage.Location = new System.Drawing.Point(12, 474);
            this.progPercentage.Name = "progPercentage";
            this.progPercentage.Size = new System.Drawing.Size(734, 23);
            this.progPercentage.Step = 1;
            this.progPercentage.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            this.progPercentage.TabIndex = 51;
            // 
            // lblSelectPort
            // 
            this.lblSelectPort.AutoSize = true;
            this.lblSelectPort.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSelectPort.Location = new System.Drawing.Point(100, 60);
            this.lblSelectPort.Name = "lblSelectPort";
            this.lblSelectPort.Size = new System.Drawing.Size(98, 20);
            this.lblSelectPort.TabIndex = 52;
            this.lblSelectPort.Text = "Select Port";
            // 
            // lblSelectBuild
            // 
            this.lblSelectBuild.AutoSize = true;
            this.lblSelectBuild.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSelectBuild.Location = new System.Drawing.Point(9, 231);
            this.lblSelectBuild.Name = "lblSelectBuild";
            this.lblSelectBuild.Size = new System.Drawing.Size(84, 15);
            this.lblSelectBuild.TabIndex = 54;
            this.lblSelectBuild.Text = "Select Build";
            // 
            // lblDownload
            // 
            this.lblDownload.AutoSize = true;
            this.lblDownload.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDownload.Location = new System.Drawing.Point(9, 336);
            this.lblDownload.Name = "lblDownload";
            this.lblDownload.Size = new System.Drawing.Size(71, 15);
            this.lblDownload.TabIndex = 55;
            this.lblDownload.Text = "Download";
            // 
            // btnConfiguration
            // 
            this.btnConfiguration.BackColor = System.Drawing.Color.White;
            this.btnConfiguration.ButtonColorType = SOLVIVIA.FendeNix.BranenoButton.BranenoButtonType.QUALBUTTON_GRAY;
            this.btnConfiguration.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.btnConfiguration.FlatAppearance.BorderSize = 2;
            this.btnConfiguration.FlatAppearance.CheckedBackColor = System.Drawing.Color.White;
            this.btnConfiguration.FlatAppearance.MouseDownBackColor = System.Drawing.Color.White;
            this.btnConfiguration.FlatAppearance.MouseOverBackColor = System.Drawing.Color.White;
            this.btnConfiguration.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnConfiguration.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnConfiguration.ForeColor = System.Drawing.Color.White;
            this.btnConfiguration.Location = new System.Drawing.Point(613, 283);
            this.btnConfiguration.Name = "btnConfiguration";
            this.btnConfiguration.Size = new System.Drawing.Size(136, 29);
            this.btnConfiguration.TabIndex = 53;
            this.btnConfiguration.Text = "Advance Settings";
            this.btnConfiguration.UseVisualStyleBackColor = false;
            this.btnConfiguration.Click += new System.EventHandler(this.btnConfiguration_Click);
            // 
            // btnExit
            // 
            this.btnExit.BackColor = System.Drawing.Color.White;
            this.btnExit.ButtonColorType = SOLVIVIA.FendeNix.BranenoButton.BranenoButtonType.QUALBUTTON_GRAY;
            this.btnExit.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.btnExit.FlatAppearance.BorderSize = 2;
            this.btnExit.FlatAppearance.CheckedBackColor = System.Drawing.Color.White;
            this.btnExit.FlatAppearance.MouseDownBackColor = System.Drawing.Color.White;
            this.btnExit.FlatAppearance.MouseOverBackColor = System.Drawing.Color.White;
            this.btnExit.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnExit.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnExit.ForeColor = System.Drawing.Color.White;
            this.btnExit.Location = new System.Drawing.Point(613, 628);
            this.btnExit.Name = "btnExit";
            this.btnExit.Size = new System.Drawing.Size(136, 29);
            this.btnExit.TabIndex = 47;
            this.btnExit.Text = "Exit";
            this.btnExit.UseVisualStyleBackColor = false;
            this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
            // 
            // btnSwitchToFireHose
            // 
            this.btnSwitchToFireHose.BackColor = System.Drawing.Color.White;
            this.btnSwitchToFireHose.ButtonColorType = SOLVIVIA.FendeNix.BranenoButton.BranenoButtonType.QUALBUTTON_BLUE;
            this.btnSwitchToFireHose.Enabled = false;
            this.btnSwitchToFireHose.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.btnSwitchToFireHose.FlatAppearance.BorderSize = 2;
            this.btnSwitchToFireHose.FlatAppearance.CheckedBackColor = System.Drawing.Color.FromArgb(68, 68, 68);
            this.btnSwitchToFireHose.FlatAppearance.MouseDownBackColor = System.Drawing.Color.White;
            this.btnSwitchToFireHose.FlatAppearance.MouseOverBackColor = System.Drawing.Color.White;
            this.btnSwitchToFireHose.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSwitchToFireHose.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnSwitchToFireHose.ForeColor = System.Drawing.Color.White;
            this.btnSwitchToFireHose.Location = new System.Drawing.Point(613, 175);
            this.btnSwitchToFireHose.Name = "btnSwitchToFireHose";
            this.btnSwitchToFireHose.Size = new System.Drawing.Size(136, 29);
            this.btnSwitchToFireHose.TabIndex = 43;
            this.btnSwitchToFireHose.Text = "Switch To FireHose";
            this.btnSwitchToFireHose.UseVisualStyleBackColor = false;
            this.btnSwitchToFireHose.Visible = false;
            this.btnSwitchToFireHose.Click += new System.EventHandler(this.btnSwitchToFireHose_Click);
            // 
            // btnBrowseProgrammer
            // 
            this.btnBrowseProgrammer.BackColor = System.Drawing.Color.White;
            this.btnBrowseProgrammer.ButtonColorType = SOLVIVIA.FendeNix.BranenoButton.BranenoButtonType.QUALBUTTON_GRAY;
            this.btnBrowseProgrammer.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.btnBrowseProgrammer.FlatAppearance.BorderSize = 2;
            this.btnBrowseProgrammer.FlatAppearance.CheckedBackColor = System.Drawing.Color.White;
            this.btnBrowseProgrammer.FlatAppearance.MouseDownBackColor = System.Drawing.Color.White;
            this.btnBrowseProgrammer.FlatAppearance.MouseOverBackColor = System.Drawing.Color.White;
            this.btnBrowseProgrammer.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnBrowseProgrammer.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnBrowseProgrammer.ForeColor = System.Drawing.Color.White;
            this.btnBrowseProgrammer.Location = new System.Drawing.Point(613, 140);
            this.btnBrowseProgrammer.Name = "btnBrowseProgrammer";
            this.btnBrowseProgrammer.Size = new System.Drawing.Size(136, 29);
            this.btnBrowseProgrammer.TabIndex = 42;
            this.btnBrowseProgrammer.Text = "Browse ...";
            this.btnBrowseProgrammer.UseVisualStyleBackColor = false;
            this.btnBrowseProgrammer.Click += new System.EventHandler(this.btnBrowseProgrammer_Click);
            // 
            // btnBrowseSearchPath
            // 
            this.btnBrowseSearchPath.BackColor = System.Drawing.Color.White;
            this.btnBrowseSearchPath.ButtonColorType = SOLVIVIA.FendeNix.BranenoButton.BranenoButtonType.QUALBUTTON_GRAY;
            this.btnBrowseSearchPath.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.btnBrowseSearchPath.FlatAppearance.BorderSize = 2;
            this.btnBrowseSearchPath.FlatAppearance.CheckedBackColor = System.Drawing.Color.White;
            this.btnBrowseSearchPath.FlatAppearance.MouseDownBackColor = System.Drawing.Color.White;
            this.btnBrowseSearchPath.FlatAppearance.MouseOverBackColor = System.Drawing.Color.White;
            this.btnBrowseSearchPath.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnBrowseSearchPath.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnBrowseSearchPath.ForeColor = System.Drawing.Color.White;
            this.btnBrowseSearchPath.Location = new System.Drawing.Point(613, 247);
            this.btnBrowseSearchPath.Name = "btnBrowseSearchPath";
            this.btnBrowseSearchPath.Size = new System.Drawing.Size(136, 29);
            this.btnBrowseSearchPath.TabIndex = 23;
            this.btnBrowseSearchPath.Text = "Browse ...";
            this.btnBrowseSearchPath.UseVisualStyleBackColor = false;
            this.btnBrowseSearchPath.Click += new System.EventHandler(this.btnBrowseSearchPath_Click);
            // 
            // btnDownload
            // 
            this.btnDownload.BackColor = System.Drawing.Color.White;
            this.btnDownload.ButtonColorType = SOLVIVIA.FendeNix.BranenoButton.BranenoButtonType.QUALBUTTON_BLUE;
            this.btnDownload.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.btnDownload.FlatAppearance.BorderSize = 2;
            this.btnDownload.FlatAppearance.CheckedBackColor = System.Drawing.Color.White;
            this.btnDownload.FlatAppearance.MouseDownBackColor = System.Drawing.Color.White;
            this.btnDownload.FlatAppearance.MouseOverBackColor = System.Drawing.Color.White;
            this.btnDownload.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnDownload.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnDownload.ForeColor = System.Drawing.Color.White;
            this.btnDownload.Location = new System.Drawing.Point(613, 427);
            this.btnDownload.Name = "btnDownload";
            this.btnDownload.Size = new System.Drawing.Size(136, 29);
            this.btnDownload.TabIndex = 15;
            this.btnDownload.Text = "Download";
            this.btnDownload.UseVisualStyleBackColor = false;
            this.btnDownload.Click += new System.EventHandler(this.btnDownload_Click);
            // 
            // btnBrowseImageRawProgram
            // 
            this.btnBrowseImageRawProgram.BackColor = System.Drawing.Color.White;
            this.btnBrowseImageRawProgram.ButtonColorType = SOLVIVIA.FendeNix.BranenoButton.BranenoButtonType.QUALBUTTON_GRAY;
            this.btnBrowseImageRawProgram.Enabled = false;
            this.btnBrowseImageRawProgram.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.btnBrowseImageRawProgram.FlatAppearance.BorderSize = 2;
            this.btnBrowseImageRawProgram.FlatAppearance.CheckedBackColor = System.Drawing.Color.FromArgb(68, 68, 68);
            this.btnBrowseImageRawProgram.FlatAppearance.MouseDownBackColor = System.Drawing.Color.White;
            this.btnBrowseImageRawProgram.FlatAppearance.MouseOverBackColor = System.Drawing.Color.White;
            this.btnBrowseImageRawProgram.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnBrowseImageRawProgram.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnBrowseImageRawProgram.ForeColor = System.Drawing.Color.White;
            this.btnBrowseImageRawProgram.Location = new System.Drawing.Point(613, 354);
            this.btnBrowseImageRawProgram.Name = "btnBrowseImageRawProgram";
            this.btnBrowseImageRawProgram.Size = new System.Drawing.Size(136, 29);
            this.btnBrowseImageRawProgram.TabIndex = 13;
            this.btnBrowseImageRawProgram.Text = "Load XML ...";
            this.btnBrowseImageRawProgram.UseVisualStyleBackColor = false;
            this.btnBrowseImageRawProgram.Click += new System.EventHandler(this.btnBrowseImageRawProgram_Click);
            // 
            // btnSelectPort
            // 
            this.btnSelectPort.BackColor = System.Drawing.Color.White;
            this.btnSelectPort.ButtonColorType = SOLVIVIA.FendeNix.BranenoButton.BranenoButtonType.QUALBUTTON_GRAY;
            this.btnSelectPort.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.btnSelectPort.FlatAppearance.BorderSize = 2;
            this.btnSelectPort.FlatAppearance.CheckedBackColor = System.Drawing.Color.White;
            this.btnSelectPort.FlatAppearance.MouseDownBackColor = System.Drawing.Color.White;
            this.btnSelectPort.FlatAppearance.MouseOverBackColor = System.Drawing.Color.White;
            this.btnSelectPort.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSelectPort.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnSelectPort.ForeColor = System.Drawing.Color.White;
            this.btnSelectPort.Location = new System.Drawing.Point(613, 56);
            this.btnSelectPort.Name = "btnSelectPort";
            this.btnSelectPort.Size = new System.Drawing.Size(136, 29);
            this.btnSelectPort.TabIndex = 56;
            this.btnSelectPort.Text = "Select Port ...";
            this.btnSelectPort.UseVisualStyleBackColor = false;
            this.btnSelectPort.Click += new System.EventHandler(this.btnSelectPort_Click);
            // 
            // frmMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(761, 687);
            this.Controls.Add(this.btnSelectPort);
            this.Controls.Add(this.lblDownload);
            this.Controls.Add(this.lblSelectBuild);
            this.Controls.Add(this.btnConfiguration);
            this.Controls.Add(this.lblSelectPort);
            this.Controls.Add(this.progPercentage);
            this.Controls.Add(this.lstLog);
            this.Controls.Add(this.statMain);
            this.Controls.Add(this.menuMain);
            this.Controls.Add(this.btnExit);
            this.Controls.Add(this.dgdXMLFileCol);
            this.Controls.Add(this.btnSwitchToFireHose);
            this.Controls.Add(this.btnBrowseProgrammer);
            this.Controls.Add(this.txtProgrammerPath);
            this.Controls.Add(this.lblProgrammerPath);
            this.Controls.Add(this.chkDownloadProgrammer);
            this.Controls.Add(this.btnBrowseSearchPath);
            this.Controls.Add(this.txtSearchPath);
            this.Controls.Add(this.lblSearchPath);
            this.Controls.Add(this.lblStatus);
            this.Controls.Add(this.btnDownload);
            this.Controls.Add(this.btnBrowseImageRawProgram);
            this.MainMenuStrip = this.menuMain;
            this.MaximizeBox = false;
            this.Name = "frmMain";
            this.Text = "FireHose GUI";
            ((System.ComponentModel.ISupportInitialize)(this.dgdXMLFileCol)).EndInit();
            this.statMain.ResumeLayout(false);
            this.statMain.PerformLayout();
            this.menuMain.ResumeLayout(false);
            this.menuMain.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        /// <summary>
        /// Kill QPST if the background service is running, as it'd blocking the communication between PC and phone
        /// </summary>
        private void ForceCloseQPST()
        {
            // Re-checked after every message box. Any answer other than Abort asks again, and
            // Abort ends the whole process through MainExit.
            while (this.SOLVIVIAIsQPSTAttached())
            {
                DialogResult res = this.MainMessageForm.ShowMessage("QPST Is running, You need to close the QPST server:\n  1.Close QPST Server from tray bar\n  2.Reset the phone\n  3.Click OK to close the message box");
                if (res == DialogResult.Abort)
                {
                    this.MainExit();
                }
            }
        }
        /// <summary>
        /// Check the argument if it's specfied or not.
        /// </summary>
        /// <param name="inputArgs">The array list for each console input argument pairs</param>
        /// <param name="supportedArgKeyWord">The argument to be checked</param>
        /// <returns>string for argument, null is returned if the supportedArgKeyWord is not found</returns>
        private string CheckArgument(string[] inputArgs, string supportedArgKeyWord)
        {
            // Example: key "COM" becomes "-COM=". The item "-com=5" matches because both sides are
            // upper-cased, and the method returns "5".
            string KeyWord = "-" + supportedArgKeyWord + "=";
            foreach (string item in inputArgs)
            {
                // The item must be strictly longer than the prefix. An empty value such as "-COM="
                // is treated like a missing argument and returns null.
                if (item.Length > KeyWord.Length)
                {
                    if (item.Substring(0, KeyWord.Length).ToUpper() == KeyWord.ToUpper())
                    {
                        // The first matching item wins, so a repeated key keeps its earliest
                        // value.
                        return item.Substring(KeyWord.Length);// return the match string
                    }
                }
            }
            return null;// return null since there are no match keywords.
        }
        /// <summary>
        /// The external tool might add "" in the console command line
        /// </summary>
        /// <param name="input">input string</param>
        /// <returns>string string string "string string string" => string string string</returns>
        private string RemoveQuote(string input)
        {
            // Counts leading quote characters. An empty or all-quote input makes Substring throw
            // before the loop stops.
            int count = 0;
            while (input.Substring(count, 1) == "\"")
            {
                count++;
            }
            int end = input.Length;
            // Walks back over trailing quotes. Example: "\"abc\"" has length 5, so count becomes 1
            // and end becomes 4.
            while (input.Substring(end - 1, 1) == "\"")
            {
                end--;
            }
            // Turns end into a length: 4 - 1 = 3. Substring(1, 3) then gives "abc".
            end -= count;
            return input.Substring(count, end);
        }
        /// <summary>
        /// Split the single string to list of string with the specific splitter
        /// </summary>
        /// <param name="input">String with slpitter</param>
        /// <param name="splitter">Splitter character</param>
        /// <returns>list of string</returns>
        private List<string> SplitStringToList(string input, char splitter = ';')
        {
            // Empty entries are kept, so "a;;b" gives three items: "a", "", "b". An empty middle
            // segment then fails to convert for numeric and bool slots.
            return input.Split(splitter).ToList();
        }
        /// <summary>
        /// Create Argument Dictionary , please refer to the help description in the definition of Dictionary.
        /// </summary>
        private void CreateArgumentDictionary()
        {
            // Keys are written in mixed case, but CheckArgument compares in upper case, so
            // "-mode=1" also sets the mode.
            this.MainArgumentDictionary.Add("Mode", new ArgumentDictionary("Invalid Mode:", "Mode setting:\n0 Normal Mode\n1 Debug Mode\n2 Background Mode", new ArgumentElement(ArgumentType.ARG_TYPE_UINT)));
            // Typed as signed int. Zero or a negative value leaves every download button disabled,
            // because the UI tests PortNumber > 0.
            this.MainArgumentDictionary.Add("COM", new ArgumentDictionary("Invalid com port number:", "comport number settings 0-255", new ArgumentElement(ArgumentType.ARG_TYPE_INT)));

            // The SAHARA value is "flag;path", for example "-SAHARA=true;C:\img\prog.mbn". The
            // path slot is filled only if a second segment exists.
            List<ArgumentElement> SaharaList = new List<ArgumentElement>();
            SaharaList.Add(new ArgumentElement(ArgumentType.ARG_TYPE_BOOL));
            SaharaList.Add(new ArgumentElement(ArgumentType.ARG_TYPE_PATH));
            this.MainArgumentDictionary.Add("SAHARA", new ArgumentDictionary("Invalid programmer file:", "Programmer full path, download the programmer specfied by Sahara protocol", SaharaList));

            // One folder. It is combined with each XML name when the full paths are built for the
            // download.
            this.MainArgumentDictionary.Add("SEARCHPATH", new ArgumentDictionary("Invalid search path:", "Image file search path, only available for FireHose download", new ArgumentElement(ArgumentType.ARG_TYPE_PATH)));
            // Names only. FireHoseDownloadProcess prefixes each name with ImageSearchPath and a
            // backslash.
            this.MainArgumentDictionary.Add("RAWPROGRAM", new ArgumentDictionary("Invalid rawprogram file list:", "rawprogram.xml file list, not a full path but file name", new ArgumentElement(ArgumentType.ARG_TYPE_FILELIST)));
            // Must list the same number of files as RAWPROGRAM. Otherwise the grid is not rebuilt
            // and the download step skips the images.
            this.MainArgumentDictionary.Add("PATCH", new ArgumentDictionary("Invalid patch file list:", "patch.xml file list, not a full path but file name", new ArgumentElement(ArgumentType.ARG_TYPE_FILELIST)));

            // The value is "flag;count", for example "-AckRawDataEveryNumPackets=true;50".
            List<ArgumentElement> AckList = new List<ArgumentElement>();
            AckList.Add(new ArgumentElement(ArgumentType.ARG_TYPE_BOOL));
            AckList.Add(new ArgumentElement(ArgumentType.ARG_TYPE_UINT));
            this.MainArgumentDictionary.Add("AckRawDataEveryNumPackets", new ArgumentDictionary("Invalid ack raw data every number packets setting:",
                "Ack raw data every number packets setting, if the setting is not 0, phone will ack at the every multiply of setting packets", AckList));

            // A single uint, passed unchanged to the configuration form and to
            // phone.FireHoseConfiguration.
            this.MainArgumentDictionary.Add("MaxPayloadSizeToTargetInBytes", new ArgumentDictionary("Invalid max payload size to target in bytes setting:", "Max payload size to target in bytes setting, define the payload size in byte for each packet", new ArgumentElement(ArgumentType.ARG_TYPE_UINT)));
            this.MainArgumentDictionary.Add("DeviceType", new ArgumentDictionary("Invalid max payload size to target in bytes setting:", "Device type, eMMC or NAND", new ArgumentElement(ArgumentType.ARG_TYPE_STRING)));
            // Free text, stored as given and passed to the configuration form and to
            // FireHoseConfiguration.
            this.MainArgumentDictionary.Add("Platform", new ArgumentDictionary("Invalid platform:", "Talvavan Platform name", new ArgumentElement(ArgumentType.ARG_TYPE_STRING)));
        }
        /// <summary>
        /// After argument info is filled in to Argument Dictionary, all variable associate with the console argument will be read with defined values
        /// </summary>
        private void ReadArgumentDictionary()
        {
            // Each block copies a slot only when it is non-null. A key that is absent or failed to
            // parse leaves the field's initial value in place.
            if (this.MainArgumentDictionary["Mode"].argList[0].argObj != null)
            {
                // The slot holds a boxed UInt32. A number outside 0..2 is still cast and matches
                // no mode check.
                this.AppMode = (APPMODE)Convert.ToUInt32(this.MainArgumentDictionary["Mode"].argList[0].argObj);
            }
            if (this.MainArgumentDictionary["COM"].argList[0].argObj != null)
            {
                this.PortNumber = Convert.ToInt32(this.MainArgumentDictionary["COM"].argList[0].argObj);
            }
            // The path slot is read only inside this block. If the flag segment fails to parse,
            // the exception stops that key before the path is converted.
            if (this.MainArgumentDictionary["SAHARA"].argList[0].argObj != null)
            {
                // This can turn programmer download off. chkDownloadProgrammer is set to match
                // later, by UpdateEnableDownloadProgrammer.
                this.EnableDownloadProgrammer = Convert.ToBoolean(this.MainArgumentDictionary["SAHARA"].argList[0].argObj);
                if (this.MainArgumentDictionary["SAHARA"].argList[1].argObj != null)
                {
                    this.ProgrammerPath = (string)this.MainArgumentDictionary["SAHARA"].argList[1].argObj;
                }
            }
            if (this.MainArgumentDictionary["SEARCHPATH"].argList[0].argObj != null)
            {
                this.ImageSearchPath = (string)this.MainArgumentDictionary["SEARCHPATH"].argList[0].argObj;
            }
            if (this.MainArgumentDictionary["RAWPROGRAM"].argList[0].argObj != null)
            {
                // Replaces the field with the parsed list object itself. Later Clear and Add calls
                // act on that same list.
                this.ImageRawProgram = (List<string>)this.MainArgumentDictionary["RAWPROGRAM"].argList[0].argObj;
            }
            if (this.MainArgumentDictionary["PATCH"].argList[0].argObj != null)
            {
                this.ImagePatch = (List<string>)this.MainArgumentDictionary["PATCH"].argList[0].argObj;
            }
            if (this.MainArgumentDictionary["AckRawDataEveryNumPackets"].argList[0].argObj != null)
            {
                // Example: "true;abc" sets the flag, then the uint conversion throws. The count
                // slot stays null, so PacketNumber keeps 100.
                this.UseAckRawDataEveryNumPackets = Convert.ToBoolean(this.MainArgumentDictionary["AckRawDataEveryNumPackets"].argList[0].argObj);
                if (this.MainArgumentDictionary["AckRawDataEveryNumPackets"].argList[1].argObj != null)
                {
                    this.PacketNumber = Convert.ToUInt32(this.MainArgumentDictionary["AckRawDataEveryNumPackets"].argList[1].argObj);
                }
            }
            if (this.MainArgumentDictionary["MaxPayloadSizeToTargetInBytes"].argList[0].argObj != null)
            {
                // No range check here. The value goes straight into the configuration form in the
                // constructor.
                this.MaxPayloadSizeToTargetInBytes = Convert.ToUInt32(this.MainArgumentDictionary["MaxPayloadSizeToTargetInBytes"].argList[0].argObj);
            }
            if (this.MainArgumentDictionary["DeviceType"].argList[0].argObj != null)
            {
                this.DeviceType = (string)this.MainArgumentDictionary["DeviceType"].argList[0].argObj;
            }
            if (this.MainArgumentDictionary["Platform"].argList[0].argObj != null)
            {
                this.Platform = (string)this.MainArgumentDictionary["Platform"].argList[0].argObj;
            }
        }
        /// <summary>
        /// Parse argument info and keep in the argument dictionary (If the argument is not supported, it'd be ignored)
        /// </summary>
        /// <param name="args">argument as console command arguments</param>
        private void ParseArgument(string[] args)
        {
            // Holds the key that is currently being parsed, so the catch block can look up that
            // key's error prefix.
            string key = "";
            this.CreateArgumentDictionary();
            // One try per key, so a bad value for one key does not stop the remaining keys from
            // being parsed.
            foreach (string k in this.MainArgumentDictionary.Keys)
            {
                try
                {
                    key = k;
                    // A null result means the key is absent, and all of its slots stay null.
                    string mArgString = this.CheckArgument(args, k);
                    if (mArgString != null)// check if the case is specified or not.
                    {
                        // Index of the ';' segment that the current slot consumes.
                        int i = 0;
                        foreach (ArgumentElement iArg in this.MainArgumentDictionary[k].argList)
                        {
                            switch (iArg.argType)
                            {
                                case ArgumentType.ARG_TYPE_BOOL:
                                    // If there are fewer segments than slots, [i] throws
                                    // ArgumentOutOfRangeException. Slots converted before it keep
                                    // their values.
                                    iArg.argObj = Convert.ToBoolean(this.SplitStringToList(mArgString)[i]);
                                    UpdateLog(k + ":" + ((bool)iArg.argObj).ToString());
                                    break;
                                case ArgumentType.ARG_TYPE_INT:
                                    // Each case re-splits the whole value string, then picks
                                    // segment i.
                                    iArg.argObj = Convert.ToInt32(this.SplitStringToList(mArgString)[i]);
                                    UpdateLog(k + ":" + ((int)iArg.argObj).ToString());
                                    break;
                                case ArgumentType.ARG_TYPE_UINT:
                                    iArg.argObj = Convert.ToUInt32(this.SplitStringToList(mArgString)[i]);
                                    UpdateLog(k + ":" + ((UInt32)iArg.argObj).ToString());
                                    break;
                                case ArgumentType.ARG_TYPE_STRING:
                                    iArg.argObj = this.SplitStringToList(mArgString)[i];
                                    UpdateLog(k + ":" + ((string)iArg.argObj));
                                    break;
                                case ArgumentType.ARG_TYPE_PATH:
                                    iArg.argObj = this.SplitStringToList(mArgString)[i];
                                    UpdateLog(k + ":" + ((string)iArg.argObj));
                                    break;
                                case ArgumentType.ARG_TYPE_FILELIST:
                                    // Example: "-RAWPROGRAM=raw0.xml,raw1.xml" has one ';'
                                    // segment, which the comma split turns into two names.
                                    iArg.argObj = this.SplitStringToList(this.SplitStringToList(mArgString)[i], ',');
                                    UpdateLog(k + ":");
                                    foreach (string n in (List<string>)iArg.argObj)
                                    {
                                        UpdateLog(n);
                                    }
                                    break;
                            }
                            i++;
                        }
                    }
                }
                catch (Exception err)
                {
                    if (key == "")
                    {
                        this.UpdateLog("Unknown Error:" + err.Message);
                    }
                    else
                    {
                        // Example log line: "Invalid com port number:" followed by the exception
                        // text and ", Parameter Ignored.".
                        this.UpdateLog(this.MainArgumentDictionary[key].errMsg + err.Message + ", Parameter Ignored.");
                    }
                }
            }
            // Runs once, after every key has been tried, so the fields are set from whatever slots
            // succeeded.
            this.ReadArgumentDictionary();
        }
        /// <summary>
        /// To update the UI control about PORT and Device description
        /// </summary>
        /// <param name="port">daeviceport</param>
        /// <param name="description">device discription</param>
        /// <param name="totalportsqty">total ports</param>
        private void UpdatePortNumber(int port, string description, int totalportsqty)
        {
            // Called back from PortSelectionForm and may run on another thread, so the whole
            // update is marshalled to the UI thread.
            UIHelper.InvokeOnUIifRequired(this, () =>
            {
                // Stored even during a download. The running flow already passed the port to phone
                // when SOLVIVIASetPort ran.
                this.PortNumber = port;
                if (this.PortNumber > 0)
                {
                    // Re-enables controls only between downloads, so a port event cannot unlock
                    // buttons in the middle of a flow.
                    if (!IsDownloading) this.EnableAll();
                    this.lblSelectPort.Text = description;
                }
                else
                {
                    // Port 0 with ports present means none is chosen yet. Port 0 with no ports
                    // means nothing was found.
                    if (totalportsqty > 0)
                    {
                        this.lblSelectPort.Text = "Please Select Port";
                    }
                    else
                    {
                        this.lblSelectPort.Text = "No Port Available";
                    }
                    // Only the action buttons are greyed out. Path and XML selection stay usable
                    // without a port.
                    UpdateNoPortAvailable();
                }
            });
        }
        private void UpdateNoPortAvailable()
        {
            UIHelper.InvokeOnUIifRequired(this, () =>
            {
                // Greys out the Download and Switch buttons, leaving the settings controls as they
                // are.
                this.DisableFunction();
            });
        }
        /// <summary>
        /// Disable only the function control
        /// </summary>
        private void DisableFunction()
        {
            UIHelper.InvokeOnUIifRequired(this, () =>
            {
                // Leaves the configuration controls alone, which is why the no-port case can still
                // edit settings.
                this.btnDownload.Enabled = false;
                this.btnSwitchToFireHose.Enabled = false;
            });
        }
        /// <summary>
        /// Disable only the configuration control
        /// </summary>
        private void DisableConfiguration()
        {
            UIHelper.InvokeOnUIifRequired(this, () =>
            {
                // Covers every control that changes a setting the worker thread reads during a
                // download.
                this.chkDownloadProgrammer.Enabled = false;
                this.btnBrowseProgrammer.Enabled = false;
                this.btnConfiguration.Enabled = false;
                this.btnBrowseSearchPath.Enabled = false;
                this.btnBrowseImageRawProgram.Enabled = false;
            });
        }
        /// <summary>
        /// Disable all control
        /// </summary>
        private void DisableAll()
        {
            UIHelper.InvokeOnUIifRequired(this, () =>
            {
                // IsDownloading must already be true when this runs. Both flows set it before
                // calling DisableAll, so the port button is locked.
                if (this.IsDownloading)
                {
                    this.btnSelectPort.Enabled = false;
                }
                this.DisableConfiguration();
                this.DisableFunction();
                // Exit is greyed out too, so the window's own Exit button cannot end the process
                // mid-flash.
                this.btnExit.Enabled = false;
            });
        }
        /// <summary>
        /// Enable only the function control
        /// </summary>
        private void EnableFunction()
        {
            UIHelper.InvokeOnUIifRequired(this, () =>
            {
                // Enabling recomputes each button from the current state instead of forcing it on.
                this.UpdateEnableDownloadProgrammer();
                this.UpdateEnableDownload();
            });
        }
        /// <summary>
        /// Enable only the configuration control
        /// </summary>
        private void EnableConfiguration()
        {
            UIHelper.InvokeOnUIifRequired(this, () =>
            {
                // EnableAll calls this and EnableFunction, so this method runs twice. It only
                // assigns from state, so repeating it changes nothing.
                this.UpdateEnableDownloadProgrammer();
                this.btnConfiguration.Enabled = true;
                this.btnBrowseSearchPath.Enabled = true;
                // The XML button depends only on whether a search path is set.
                this.UpdateEnableXmlSelection();
            });
        }
        /// <summary>
        /// Enable all control
        /// </summary>
        private void EnableAll()
        {
            UIHelper.InvokeOnUIifRequired(this, () =>
            {
                // Both flows clear IsDownloading before calling EnableAll. If the order were
                // reversed, the port button would stay disabled.
                if (!this.IsDownloading)
                {
                    this.btnSelectPort.Enabled = true;
                }
                this.EnableConfiguration();
                this.EnableFunction();
                this.btnExit.Enabled = true;
            });
        }
        /// <summary>
        /// Initialize status control with “Status” header
        /// </summary>
        /// <param name="line">Status string line</param>
        private void InitLogControl(string line)
        {
            UIHelper.InvokeOnUIifRequired(this, () =>
            {
                // Unlike UpdateLog, this neither wraps the line nor scrolls to it.
                this.lstLog.Items.Add(line);
            });
        }
        /// <summary>
        /// Add new status to the Status control
        /// </summary>
        /// <param name="line">Status string line</param>
        private void UpdateLog(string line)
        {
            UIHelper.InvokeOnUIifRequired(this, () =>
            {
                // Lines are cut every 140 characters. Example: 300 characters becomes 140, then
                // the remaining 160 recurse into 140 and 20, giving three rows.
                if (line.Length <= MAX_LINE_LENGTH)
                {
                    this.lstLog.Items.Add(line);
                    // Selecting the newest item scrolls the list so the latest line stays visible.
                    this.lstLog.SelectedIndex = this.lstLog.Items.Count - 1;
                }
                else
                {
                    this.UpdateLog(line.Substring(0, MAX_LINE_LENGTH));
                    string subStr = line.Substring(MAX_LINE_LENGTH);
                    this.UpdateLog(subStr);
                }
            });
        }
        /// <summary>
        /// Update enable/disable of download firehose programmer feature
        /// </summary>
        private void UpdateEnableDownloadProgrammer()
        {
            // Not marshalled. Every shown caller is already on the UI thread, either through an
            // invoked lambda, a UI event or the constructor.
            this.chkDownloadProgrammer.Enabled = true;
            // Setting Checked to a new value raises chkDownloadProgrammer_CheckedChanged. That
            // handler writes back the same value, so this stops after one step.
            this.chkDownloadProgrammer.Checked = EnableDownloadProgrammer;
            this.btnBrowseProgrammer.Enabled = EnableDownloadProgrammer;
            // The switch button needs a programmer file to send and a real port, and is also
            // turned off with the checkbox.
            if (this.ProgrammerPath != null && this.PortNumber > 0)
                this.btnSwitchToFireHose.Enabled = EnableDownloadProgrammer;
            else
                this.btnSwitchToFireHose.Enabled = false;
        }
        /// <summary>
        /// Update enable/disable of XML selection
        /// </summary>
        private void UpdateEnableXmlSelection()
        {
            // Only null counts as unset. The folder is not checked for existence.
            if (ImageSearchPath != null)
            {
                this.btnBrowseImageRawProgram.Enabled = true;
            }
            else
            {
                this.btnBrowseImageRawProgram.Enabled = false;
            }
        }
        /// <summary>
        /// Update enable/disable of ready to download control
        /// </summary>
        private void UpdateEnableDownload()
        {
            // Download needs at least one rawprogram name and a port above zero. Without either,
            // the button is off.
            if (this.ImageRawProgram.Count > 0 && PortNumber > 0)
            {
                // With programmer download off, only the pair list and the port gate the button.
                if (!this.EnableDownloadProgrammer)
                {
                    this.btnDownload.Enabled = true;
                }
                else
                {
                    if (this.ProgrammerPath != null)
                    {
                        btnDownload.Enabled = true;
                    }
                    else
                    {
                        btnDownload.Enabled = true;
                    }
                }
            }
            else
            {
                this.btnDownload.Enabled = false;
            }
        }
        /// <summary>
        /// Initialize Image file list with updating the status control
        /// </summary>
        private void InitImageFileList()
        {
            // Both lists are emptied together so their counts stay equal and UpdateImageFileList
            // can rebuild an empty grid.
            this.ImageRawProgram.Clear();
            this.ImagePatch.Clear();

            // With empty lists this shows an empty grid and greys out Download.
            this.UpdateImageFileList();
        }
        /// <summary>
        /// Initialize Image file list control
        /// </summary>
        /// <returns></returns>
        private DataTable InitImageFileListControl()
        {
            // A fresh table each call drops all previous rows. Column settings are reapplied below
            // because the grid regenerates its columns whenever the DataSource changes.
            DataTable table = new DataTable();
            table.Columns.Add(RAWPROGRAMCOLUMNHEADER, typeof(string));
            table.Columns.Add(PATCHCOLUMNHEADER, typeof(string));
            table.Columns[RAWPROGRAMCOLUMNHEADER].ReadOnly = true;
            table.Columns[PATCHCOLUMNHEADER].ReadOnly = true;
            // Binding before filling is fine: rows added to the returned table appear through the
            // binding.
            this.dgdXMLFileCol.DataSource = table;
            this.dgdXMLFileCol.Columns[RAWPROGRAMCOLUMNHEADER].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            // Both columns use weight 50 with Fill mode, so each takes half of the grid width.
            this.dgdXMLFileCol.Columns[RAWPROGRAMCOLUMNHEADER].FillWeight = 50;
            this.dgdXMLFileCol.Columns[RAWPROGRAMCOLUMNHEADER].SortMode = DataGridViewColumnSortMode.NotSortable;
            this.dgdXMLFileCol.Columns[PATCHCOLUMNHEADER].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.dgdXMLFileCol.Columns[PATCHCOLUMNHEADER].FillWeight = 50;
            this.dgdXMLFileCol.Columns[PATCHCOLUMNHEADER].SortMode = DataGridViewColumnSortMode.NotSortable;

            // Returned so UpdateImageFileList can add rows to the table that is already bound.
            return table;
        }
        /// <summary>
        /// Update the Image file list control
        /// </summary>
        private void UpdateImageFileList()
        {
            // Rows are rebuilt only when both lists have the same length. Otherwise the grid keeps
            // its previous contents.
            if (this.ImageRawProgram.Count == this.ImagePatch.Count)
            {
                // Init image file list control
                DataTable table = InitImageFileListControl();
                for (int i = 0; i < this.ImageRawProgram.Count; ++i)
                {
                    DataRow row = table.NewRow();
                    row[this.RAWPROGRAMCOLUMNHEADER] = this.ImageRawProgram[i];
                    // Pairing is by position: patch i is shown beside rawprogram i, and is sent
                    // with it.
                    row[this.PATCHCOLUMNHEADER] = this.ImagePatch[i];
                    table.Rows.Add(row);
                }
            }
            // Runs in both cases, so the button always reflects the current list count and port.
            this.UpdateEnableDownload();
        }
        /// <summary>
        /// Trigger the dialog to open the directory to search the image file (the directory needs to include raw progra, patch files)
        /// </summary>
        /// <returns>return null if the operation is canceled</returns>
        private string LoadXmlFileDirectory()
        {
            string directory = null;
            FolderBrowserDialog openFileDialog = new FolderBrowserDialog();
            // Returns null when the dialog is cancelled.
            if (openFileDialog.ShowDialog().Equals(DialogResult.OK))
            {
                directory = openFileDialog.SelectedPath;
            }
            return directory;
        }
        /// <summary>
        /// Trigger the dialog to open the programmer file
        /// </summary>
        /// <param name="dirName">Image file search path for opening dialog default folder</param>
        /// <param name="fileName">FireHose programmer file name</param>
        private void LoadProgrammerFileName(ref string dirName, out string fileName)
        {
            // An empty name is the cancel signal that btnBrowseProgrammer_Click tests for.
            fileName = "";
            OpenFileDialog openFileDialog = new OpenFileDialog();
            // dirName is both input and output: it opens the dialog there and receives the chosen
            // folder only on OK.
            openFileDialog.InitialDirectory = dirName;
            openFileDialog.Filter = "FireHose Programmer|*firehose*.mbn" + "|All Files|*.*";
            if (openFileDialog.ShowDialog().Equals(DialogResult.OK))
            {
                // SafeFileName is the bare file name. The folder is kept separately through
                // dirName.
                fileName = openFileDialog.SafeFileName;
                dirName = Path.GetDirectoryName(openFileDialog.FileName);
            }
        }
        /// <summary>
        /// Trigger the dialog to open the XML(raw program and patch XML) file
        /// </summary>
        /// <param name="Header">Header string for the dialog windows title</param>
        /// <param name="Filter">Filter string for what kind of files would be opend in the dialog</param>
        /// <param name="dirName">The directory path of selected XML file(s)</param>
        /// <returns>Selected XML file(s)' file name list</returns>
        private List<string> LoadXmlFileName(string Header, string Filter, ref string dirName)
        {
            string[] fileNames = null;
            OpenFileDialog openFileDialog = new OpenFileDialog();
            // The dialog opens in the current search path, which is why the raw-program handler
            // moves that path before asking for patches.
            openFileDialog.InitialDirectory = this.ImageSearchPath;
            openFileDialog.CheckPathExists = true;
            openFileDialog.Title = Header;
            openFileDialog.Filter = Filter;
            // Several files can be picked at once, so one dialog returns every rawprogram or every
            // patch in a selection.
            openFileDialog.Multiselect = true;
            if (openFileDialog.ShowDialog().Equals(DialogResult.OK))
            {
                // Names only, in the order the dialog reports them. That order sets the pairing
                // with the other list.
                fileNames = openFileDialog.SafeFileNames;
                // The folder is taken from FileName, the first selected file.
                dirName = Path.GetDirectoryName(openFileDialog.FileName);
                return fileNames.ToList();
            }
            else
                return null;
        }
        /// <summary>
        /// Update search path with updating the related status control
        /// </summary>
        private void UpdateSearchPath()
        {
            // A null path leaves the text box and button states untouched.
            if (this.ImageSearchPath != null)
            {
                this.txtSearchPath.Text = ImageSearchPath;
                this.UpdateEnableXmlSelection();
                this.UpdateEnableDownload();
            }
        }
        /// <summary>
        /// Updating the related status control with specfied programmer file path
        /// </summary>
        private void UpdateProgrammerFilePath()
        {
            // Runs only when a programmer is known. A null path leaves the checkbox and text box
            // as they are.
            if (this.ProgrammerPath != null)
            {
                this.UpdateEnableDownloadProgrammer();
                this.txtProgrammerPath.Text = ProgrammerPath;
            }
        }
        /// <summary>
        /// Reset progression by setting to 0%
        /// </summary>
        private void ResetProgression()
        {
            UIHelper.InvokeOnUIifRequired(this, () =>
            {
                // Range and value are reset together, so UpdateProgression starts from 0 again for
                // the next run.
                this.progPercentage.Minimum = 0;
                this.progPercentage.Maximum = 100;
                this.Progression = 0;
                this.progPercentage.Value = this.Progression;
            });
        }
        /// <summary>
        /// Update progress displaying in the progress bar
        /// </summary>
        /// <param name="progression">Progression value, 0 to 100%</param>
        private void UpdateProgression(int progression)
        {
            UIHelper.InvokeOnUIifRequired(this, () =>
            {
                // Lower or repeated values are ignored. Example: 40 followed by 35 leaves the bar
                // at 40 until ResetProgression.
                if (progression > this.Progression)
                {
                    this.progPercentage.Value = progression;
                    this.Progression = progression;
                }
            });
        }
        /// <summary>
        /// Initialize configuration form and update control on UI
        /// </summary>
        private void UpdateConfigurationForm()
        {
            // Pushes the current field values into the form, so the dialog opens showing them.
            this.ConfigurationForm.InitializeMember(MaxPayloadSizeToTargetInBytes, DeviceType, Platform, UseAckRawDataEveryNumPackets, PacketNumber, UseAckRawDataAttr, UseSkipWriteAttr, UseAlwaysValidateAttr, UseVerboseAttr);
            // Refreshes the form's controls from the members set just above.
            this.ConfigurationForm.UpdateConfiguration();
        }
        /// <summary>
        /// Get configuration setting from the configuration form
        /// </summary>
        private void GetConfiguration()
        {
            // The fields are passed by ref, so the form writes its values straight back into this
            // window's settings.
            this.ConfigurationForm.GetMember(ref MaxPayloadSizeToTargetInBytes, ref DeviceType, ref Platform, ref UseAckRawDataEveryNumPackets, ref PacketNumber, ref UseAckRawDataAttr, ref UseSkipWriteAttr, ref UseAlwaysValidateAttr, ref UseVerboseAttr);
        }
        /// <summary>
        /// When the search path button is pressed, UI would be prompted to search PATH to select the RAW PROGRAM and PATCH XML
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnBrowseSearchPath_Click(object sender, EventArgs e)
        {
            // The chosen folder replaces the search path directly. A cancel stores null and skips
            // the refresh below.
            this.ImageSearchPath = LoadXmlFileDirectory();
            if (this.ImageSearchPath != null)
            {
                this.UpdateSearchPath();
                string line = "Image Search Path:" + this.ImageSearchPath;
                UpdateLog(line);
                UpdateLog("Please select the XML file");
                // A new folder makes earlier XML names meaningless, so the pair lists are cleared.
                this.InitImageFileList();
            }
        }
        /// <summary>
        /// When RawProgram and Patch pair file list button is pressed, UI would be prompted to select the RAW PROGRAM and PATCH XML
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnBrowseImageRawProgram_Click(object sender, EventArgs e)
        {
            string dirName = "";
            // The path to restore at the end if the selection is rejected or cancelled.
            string pairSearchPath = this.ImageSearchPath;
            List<string> RawProgramList = this.LoadXmlFileName("Select RawProgram File", "RawProgram File|rawprogram*.xml", ref dirName);
            if (RawProgramList != null && RawProgramList.Count > 0)
            {
                // A rawprogram selection from another folder moves the search path to that folder
                // before the patch files are chosen, and back again when the selection is rejected.
                if (this.ImageSearchPath != dirName)
                {
                    // The path is moved first because LoadXmlFileName opens in ImageSearchPath.
                    // This makes the patch dialog start in the folder the rawprograms came from.
                    this.ImageSearchPath = dirName;
                    this.txtSearchPath.Text = this.ImageSearchPath;
                }
                // The cap of 10 matches the ten fixed pair slots that FireHoseDownloadProcess
                // passes to FireHoseDownloadImage.
                if (RawProgramList.Count > MAX_FILE_PAIR_NUM)
                {
                    this.UpdateLog("Too many raw pargram file, the max value is " + MAX_FILE_PAIR_NUM.ToString() + ", abort selection");
                }
                else
                {
                    List<string> PatchList = this.LoadXmlFileName("Select Patch File", "Patch File|patch*.xml", ref dirName);
                    // Counts must match so each rawprogram gets a patch. A cancelled patch dialog
                    // returns null and lands in the mismatch branch.
                    if (PatchList != null && PatchList.Count == RawProgramList.Count)
                    {
                        // Both sets must come from one folder, because the download joins every
                        // name with the single ImageSearchPath.
                        if (this.ImageSearchPath != dirName)
                        {
                            this.UpdateLog("Patch file serach directory is not the same as raw pargram file, abort selection");
                        }
                        else
                        {
                            // Accepting the pair keeps the new folder. Example: start in A, pick
                            // rawprograms and patches in B, and the path stays B.
                            pairSearchPath = dirName;
                            this.ImageRawProgram.Clear();
                            foreach (string RawProgram in RawProgramList)
                            {
                                this.ImageRawProgram.Add(RawProgram);
                            }
                            this.ImagePatch.Clear();
                            foreach (string Patch in PatchList)
                            {
                                this.ImagePatch.Add(Patch);
                            }
                        }
                    }
                    else
                    {
                        this.UpdateLog("Patch file number is not match with raw pargram file, abort selection");
                    }
                }
            }
            // Any rejection restores the old path. Example: rawprograms from B but patches from C
            // leaves the lists unchanged and the path back at A.
            if (this.ImageSearchPath != pairSearchPath)
            {
                this.ImageSearchPath = pairSearchPath;
                this.txtSearchPath.Text = this.ImageSearchPath;
            }
            // Refreshes the grid and the Download button, whether or not the new pairs were
            // accepted.
            this.UpdateImageFileList();
        }
        
        /// <summary>
        /// When the download button is pressed, thread will jump into FireHoseDownload to start the download flow
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnDownload_Click(object sender, EventArgs e)
        {            
            // Start FireHoseDownload thread
            this.FireHoseDownloadThread = new Thread(FireHoseDownload);
            // A new Thread is built each click because a Thread object cannot be started twice.
            // Controls are greyed out by DisableAll once the thread runs.
            this.FireHoseDownloadThread.Start();
        }

        #region Onging Download Section
        /// <summary>
        /// SWDownload interface initialization
        /// </summary>
        private void InitSOLVIVIA()
        {
            // The single SwDownload instance used by every port, Sahara and Firehose call in this
            // form.
            phone = new QC.SwDownloadDLL.SwDownload();
            // Both log text and progress arrive through this one event. UpdateLogCallback
            // separates them by the sender's text.
            phone.OnSwDownloadEvent += this.UpdateLogCallback;
        }
        /// <summary>
        /// SWDownload log callback, associated to the status control updating
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="information"></param>
        private void UpdateLogCallback(object sender, string information)
        {
            try
            {
                // A sender whose text is "Progression" carries a percentage in information. Any
                // other sender carries a log line.
                if (sender.ToString() != "Progression")
                {
                    this.UpdateLog(information);
                }
                else
                {
                    // Example: information "45" moves the bar to 45. Text that is not numeric
                    // throws, and the empty catch drops it.
                    int progression = Convert.ToInt32(information);
                    this.UpdateProgression(progression);
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// Set the COM port number to SWD DB
        /// </summary>
        private void SOLVIVIASetPort()
        {
            // The background-server check runs again before each flow, because it can start after
            // the window has opened.
            this.ForceCloseQPST();  // It promote to close the QPST to avoid the communication block issue
            // PortNumber is signed. Flows start only with PortNumber > 0, so the conversion gets a
            // positive value.
            UInt32 port = Convert.ToUInt32(PortNumber);
            phone.SetPortNumber(port);
        }
        /// <summary>
        /// Check if the QPST service is running or not
        /// </summary>
        /// <returns></returns>
        private bool SOLVIVIAIsQPSTAttached()
        {
            try
            {
                // The return value is not used. Any call that does not throw counts as "attached".
                phone.QPSTIsAttached();
            }
            catch (WaitHandleCannotBeOpenedException)
            {
                // WaitHandleCannotBeOpenedException is raised when a named system handle does not
                // exist, and that is read here as "not running".
                return false;
            }
            catch (Exception err)
            {
                // Any other failure propagates to the caller. In ForceCloseQPST that means the
                // constructor or the download flow's catch.
                throw err;
            }

            return true;
        }
        /// <summary>
        /// Download the programmer specfied by Sahara protocol
        /// </summary>
        private void SaharaDownloadProcess()
        {
            try
            {
                ulong StreamDLTime = 0;
                // StreamDLTime receives a duration from the call and is not used afterwards.
                phone.QPHONEMSSaharaDownloadArmPrg(ref StreamDLTime, this.ProgrammerPath);
            }
            catch (Exception err)
            {
                this.UpdateLog(err.Message);
                // The detailed message is logged first. The caller then logs "Download Fail:Sahara
                // Fail".
                throw new Exception("Sahara Fail");
            }
        }
        /// <summary>
        /// Main entry of sahara download all procedures
        /// </summary>
        private void SaharaDownload()
        {
            // Progress is reset before IsDownloading is set and DisableAll runs, so the bar starts
            // at 0 for this run.
            this.ResetProgression();
            // Must be set before DisableAll so the port button is included in the lock.
            this.IsDownloading = true;
            this.DisableAll();
            UpdateLog("Start Download");

            try
            {
                this.SOLVIVIASetPort();
                this.SaharaDownloadProcess();
                // Reached only if both calls above succeed. A failure leaves the bar where the
                // last event put it.
                this.UpdateProgression(100);
            }
            catch (Exception err)
            {
                UpdateLog("Download Fail:" + err.Message);
            }
            // The closing steps run after the catch, so controls are re-enabled whether the flow
            // succeeded or failed.
            UpdateLog("Finish Download");
            this.IsDownloading = false;
            this.EnableAll();
        }
        /// <summary>
        /// Download all file specfied by Firehose protocol
        /// </summary>
        private void FireHoseDownloadProcess()
        {
            try
            {
                // The current settings are sent before every image download, so changes made in
                // the configuration dialog apply to the next run.
                phone.FireHoseConfiguration(MaxPayloadSizeToTargetInBytes, DeviceType, Platform, UseAckRawDataEveryNumPackets, PacketNumber, UseAckRawDataAttr, UseSkipWriteAttr, UseAlwaysValidateAttr, UseVerboseAttr);
                // No pairs, or unequal counts, skip flashing with only a log line. The caller
                // still reports 100% and "Finish Download".
                if (this.ImageRawProgram != null && this.ImagePatch != null && this.ImageRawProgram.Count == this.ImagePatch.Count && this.ImageRawProgram.Count > 0)
                {
                    int ListCount = this.ImageRawProgram.Count;
                    List<string> FullRawProgram = new List<string>();
                    List<string> FullPatch = new List<string>();
                    // Always builds exactly 10 slots, because FireHoseDownloadImage takes ten
                    // fixed rawprogram/patch pairs.
                    for (int i = 0; i < MAX_FILE_PAIR_NUM; ++i)
                    {
                        if (i < ListCount)
                        {
                            // Example: search path "D:\img" and "rawprogram0.xml" give
                            // "D:\img\rawprogram0.xml".
                            FullRawProgram.Add(this.ImageSearchPath + "\\" + this.ImageRawProgram[i]);
                            FullPatch.Add(this.ImageSearchPath + "\\" + this.ImagePatch[i]);
                        }
                        else
                        {
                            // Unused slots are empty strings. ListCount tells the call how many
                            // slots are real. Example: 2 pairs fill slots 0 and 1, and slots 2
                            // through 9 are "".
                            FullRawProgram.Add("");
                            FullPatch.Add("");
                        }
                    }

                    Single StreamDLTime = 0;
                    Single TotalTime = 0;
                    phone.FireHoseDownloadImage(true, ListCount, FullRawProgram[0], FullPatch[0], FullRawProgram[1], FullPatch[1],
                        FullRawProgram[2], FullPatch[2], FullRawProgram[3], FullPatch[3], FullRawProgram[4], FullPatch[4],
                        FullRawProgram[5], FullPatch[5], FullRawProgram[6], FullPatch[6], FullRawProgram[7], FullPatch[7],
                        FullRawProgram[8], FullPatch[8], FullRawProgram[9], FullPatch[9], ref StreamDLTime, ref TotalTime);
                }
                else
                {
                    this.UpdateLog("Image File or Image Patch is not selected, skip");
                }
            }
            catch (Exception err)
            {
                this.UpdateLog(err.Message);
                // The caller sees only "FireHose Fail". The detail is in the line logged just
                // before.
                throw new Exception("FireHose Fail");
            }
        }
        /// <summary>
        /// Main entry of firehose download all procedures
        /// </summary>
        private void FireHoseDownload()
        {
            // Same opening order as SaharaDownload: reset progress, mark downloading, lock
            // controls, then log.
            this.ResetProgression();
            this.IsDownloading = true;
            this.DisableAll();
            UpdateLog("Start Download");
            try
            {
                this.SOLVIVIASetPort();

                // With programmer download on, the programmer goes through Sahara before the
                // images go through Firehose. An exception in any step skips the later ones and
                // the 100% update.
                if (this.EnableDownloadProgrammer)//download programmer
                {
                    if (this.ProgrammerPath == null)
                    {
                        // Thrown inside the try, so it shows up in the log as "Download
                        // Fail:Programmer is not selected".
                        throw new Exception("Programmer is not selected");
                    }
                    else
                    {
                        this.SaharaDownloadProcess();
                    }
                }

                this.FireHoseDownloadProcess();
                this.UpdateProgression(100);
            }
            catch (Exception err)
            {
                UpdateLog("Download Fail:" + err.Message);
            }
            UpdateLog("Finish Download");
            // Cleared before EnableAll so the port button is unlocked again.
            this.IsDownloading = false;
            this.EnableAll();
        }
        #endregion
        /// <summary>
        /// When the browse programmer button is pressed, UI would be prompted to search FireHose Programmer file and the PATH to select the programmer file
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnBrowseProgrammer_Click(object sender, EventArgs e)
        {
            string fileName = "";
            // ImageSearchPath is passed by ref, so picking a programmer also moves the image
            // search path to the programmer's folder. A cancel leaves both unchanged.
            LoadProgrammerFileName(ref this.ImageSearchPath, out fileName);
            if (fileName != "")
            {
                // The full path is rebuilt from the folder the dialog just wrote into
                // ImageSearchPath and the bare file name.
                this.ProgrammerPath = this.ImageSearchPath + "\\" + fileName;
                this.UpdateProgrammerFilePath();
                string line = "Programmer Path:" + ProgrammerPath;
                UpdateLog(line);
                this.UpdateSearchPath();    // Update image search path too
                line = "Image Search Path:" + this.ImageSearchPath;
                UpdateLog(line);
                UpdateLog("Please select the XML file");
                // The folder may have changed, so earlier XML pairs are dropped.
                this.InitImageFileList();
            }
        }
        /// <summary>
        /// Enable the download programmer feature, and also EnableDownloadProgrammer setting vaule
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void chkDownloadProgrammer_CheckedChanged(object sender, EventArgs e)
        {
            // The field is what FireHoseDownload reads, so unticking skips the Sahara step on the
            // next run.
            EnableDownloadProgrammer = this.chkDownloadProgrammer.Checked;
            UpdateEnableDownloadProgrammer();
        }

        /// <summary>
        /// Debug feature: Switch phone in sahara mode to firehose download mode
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnSwitchToFireHose_Click(object sender, EventArgs e)
        {
            // Runs only the Sahara step and reuses the same thread field. Controls are locked by
            // SaharaDownload itself.
            this.FireHoseDownloadThread = new Thread(SaharaDownload);
            this.FireHoseDownloadThread.Start();
        }
        /// <summary>
        /// Exit button handling
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnExit_Click(object sender, EventArgs e)
        {
            // Ends the process at once. Exit is greyed out during downloads by DisableAll.
            this.MainExit();
        }
        /// <summary>
        /// Exit menu in top-left icon handling
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void menuExit_Click(object sender, EventArgs e)
        {
            // Same immediate exit as the Exit button.
            this.MainExit();
        }
        /// <summary>
        /// About menu in header handling
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void menuAbout_Click(object sender, EventArgs e)
        {
            // Title and Version were filled from assembly attributes in the constructor.
            MessageBox.Show(this.Title + "\n" + "Version: " + this.Version, "SOLVIVIA");
        }
        /// <summary>
        /// Advance Settings button for configuration form
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnConfiguration_Click(object sender, EventArgs e)
        {
            // Re-seeds the form so it shows the current fields, not what it held after an earlier
            // Cancel.
            this.UpdateConfigurationForm();
            if (this.ConfigurationForm.ShowDialog() == DialogResult.OK)
            {
                // Only OK copies values back. Cancel leaves every field as it was.
                this.GetConfiguration();
            }
        }
        /// <summary>
        /// Port select feature
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnSelectPort_Click(object sender, EventArgs e)
        {
            // Modal. The chosen port comes back through UpdatePortCallback into UpdatePortNumber,
            // not through a return value.
            this.PortSelectionForm.ShowDialog();
        }
        /// <summary>
        /// Open help topic in pdf
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void menuTopic_Click(object sender, EventArgs e)
        {
            try
            {
                // Two fixed install folders are tried in order, the non-x86 one first. path is
                // null when neither file exists.
                string path = File.Exists("C:\\Program Files\\Talvavan\\QPST\\Documents\\SOLVIVIAUserGuide.pdf") ? "C:\\Program Files\\Talvavan\\QPST\\Documents\\SOLVIVIAUserGuide.pdf" :
                                File.Exists("C:\\Program Files (x86)\\Talvavan\\QPST\\Documents\\SOLVIVIAUserGuide.pdf") ? "C:\\Program Files (x86)\\Talvavan\\QPST\\Documents\\SOLVIVIAUserGuide.pdf" :
                                    null;
                if (path != null)
                {
                    // Process.Start on a document path opens it with the program associated with
                    // .pdf files.
                    Process.Start(path);
                }
                else
                {
                    MessageBox.Show("Could not find help file " + path);
                }         
            }
            catch (System.Exception err)
            {
                // Any failure to open the file is shown to the user instead of ending the
                // application.
                MessageBox.Show(err.Message);
            }
        }
        #region Window UI control - drag windows 
        /// <summary>
        /// Native call used to release mouse capture before the move command is posted.
        /// </summary>
        [DllImport("user32", EntryPoint = "ReleaseCapture")]
        static extern bool ReleaseCapture();
        /// <summary>
        /// Native call that queues a message to the window without waiting for it to be handled.
        /// </summary>
        [DllImport("user32", EntryPoint = "PostMessage")]
        static extern bool PostMessage(int hWnd, int Msg, int wParam, int lParam);
        /// <summary>
        /// The window message id for system menu commands.
        /// </summary>
        private const int WM_SYSCOMMAND = 0x112;
        private const int SC_DRAGMOVE = 0xF017;
        /// <summary>
        /// The menu strip acts as a title bar: pressing a mouse button on it starts moving the
        /// window.
        /// </summary>
        private void menuMain_MouseDown(object sender, MouseEventArgs e)
        {
            ReleaseCapture();
            // Capture is released first so the system move loop can take over the pointer. The
            // handle is cast to int to match the declared signature.
            PostMessage((int)this.Handle, WM_SYSCOMMAND, SC_DRAGMOVE, 0);
        }
        #endregion
        #region Main form exit procedure
        /// <summary>
        /// The exit gate. software would be forced to close
        /// </summary>
        private void MainExit()
        {
            // Ends the process with code 0, including any running download thread, without going
            // through the normal form-closing path.
            Environment.Exit(0);
        }
        #endregion
    }
}
/** @}*/
