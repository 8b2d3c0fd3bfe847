using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using RALNOZA.QUATETRA;
using SOLVIVIA.FendeNix;

namespace SOLVIVIA
{
    /// <summary>
    /// Lists the detected ports and watches the selected one
    /// </summary>
    public class frmPortSelection : BranenoForm
    {
        /// <summary>
        /// Told each time the watched port comes or goes; it may be called from the detector's thread
        /// </summary>
        public UpdatePortCallback UpdatePortCallbackFunc = null;

        private System.ComponentModel.IContainer components = null;
        private SOLVIVIA.FendeNix.BranenoMenu menuPortSelection;
        private System.Windows.Forms.ListBox lstPort;
        private SOLVIVIA.FendeNix.BranenoButton btnSelect;
        /// <summary>
        /// Port detector, watching one port as panel 0
        /// </summary>
        private UsbToSerialPortDetector PortDetector = new UsbToSerialPortDetector();
        /// <summary>
        /// Port numbers in the order of the list control
        /// </summary>
        private List<int> ListedPortNumber = new List<int>();

        public frmPortSelection()
        {
            this.InitializeComponent();
            this.PortDetector.SetDetectionInstance = DetectionInstance.DETECT_INST_PORT_NO;
            this.PortDetector.SetEventMode = DetectionEventMode.DETECT_MODE_TIMER;
            this.PortDetector.OnChange += new ActivePositionsChangedGlobal(this.PortDetector_OnChange);
        }
        /// <summary>
        /// Watch the given port instead of the earlier one
        /// </summary>
        /// <param name="port">com port number, 0 for none</param>
        public void InitSearch(int port)
        {
            this.PortDetector.Stop();
            this.PortDetector.ExpectedListOfPorts = new Dictionary<int, int[]>() { { 0, new int[] { port } } };
            List<string> descriptions = new List<string>();
            List<int> ports = this.ListPorts(descriptions);
            if (!ports.Contains(port))
            {
                this.UpdatePortCallbackFunc(0, "", ports.Count);
            }
            this.PortDetector.Start();
        }
        /// <summary>
        /// The detected port numbers, their descriptions added to the given list at the same index
        /// </summary>
        private List<int> ListPorts(List<string> descriptions)
        {
            List<int> ports = new List<int>();
            this.PortDetector.GetAllDiagnosticPort(ref descriptions, ref ports);
            return ports;
        }
        /// <summary>
        /// The connected port is reported with its description, a lost one as port 0
        /// </summary>
        private void PortDetector_OnChange(int panel, bool connected, int portno)
        {
            List<string> descriptions = new List<string>();
            List<int> ports = this.ListPorts(descriptions);
            int index = ports.IndexOf(portno);
            if (connected && index >= 0)
            {
                this.UpdatePortCallbackFunc(portno, descriptions[index], ports.Count);
            }
            else if (!connected)
            {
                this.UpdatePortCallbackFunc(0, "", ports.Count);
            }
        }
        /// <summary>
        /// List the ports each time the dialog opens
        /// </summary>
        protected override void OnVisibleChanged(EventArgs e)
        {
            if (this.Visible)
            {
                List<string> descriptions = new List<string>();
                this.ListedPortNumber = this.ListPorts(descriptions);
                this.lstPort.Items.Clear();
                for (int i = 0; i < this.ListedPortNumber.Count; ++i)
                {
                    this.lstPort.Items.Add("COM" + this.ListedPortNumber[i].ToString() + "    " + descriptions[i]);
                }
            }
            base.OnVisibleChanged(e);
        }
        /// <summary>
        /// Watch the chosen port and close; nothing happens while none is chosen
        /// </summary>
        private void btnSelect_Click(object sender, EventArgs e)
        {
            if (this.lstPort.SelectedIndex >= 0)
            {
                this.InitSearch(this.ListedPortNumber[this.lstPort.SelectedIndex]);
                this.DialogResult = DialogResult.OK;
            }
        }
        /// <summary>
        /// Clean up any resources being used, the detector included.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                this.PortDetector.Dispose();
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Create and lay out the controls of the port selection form
        /// </summary>
        private void InitializeComponent()
        {
            this.menuPortSelection = new SOLVIVIA.FendeNix.BranenoMenu(SOLVIVIA.FendeNix.BranenoMenu.BranenoMenuStyle.BRANENO_MENU_EXIT_ONLY);
            this.lstPort = new System.Windows.Forms.ListBox();
            this.btnSelect = new SOLVIVIA.FendeNix.BranenoButton();
            this.menuPortSelection.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuPortSelection
            // 
            this.menuPortSelection.Location = new System.Drawing.Point(0, 0);
            this.menuPortSelection.Name = "menuPortSelection";
            this.menuPortSelection.Size = new System.Drawing.Size(440, 24);
            this.menuPortSelection.TabIndex = 0;
            this.menuPortSelection.Text = "menuStrip";
            this.menuPortSelection.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            // 
            // lstPort
            // 
            this.lstPort.BackColor = System.Drawing.Color.White;
            this.lstPort.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lstPort.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lstPort.ForeColor = System.Drawing.Color.FromArgb(68, 68, 68);
            this.lstPort.Location = new System.Drawing.Point(12, 36);
            this.lstPort.Name = "lstPort";
            this.lstPort.Size = new System.Drawing.Size(416, 158);
            this.lstPort.TabIndex = 1;
            // 
            // btnSelect
            // 
            this.btnSelect.BackColor = System.Drawing.Color.White;
            this.btnSelect.ButtonColorType = SOLVIVIA.FendeNix.BranenoButton.BranenoButtonType.QUALBUTTON_BLUE;
            this.btnSelect.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.btnSelect.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSelect.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnSelect.ForeColor = System.Drawing.Color.White;
            this.btnSelect.Location = new System.Drawing.Point(292, 206);
            this.btnSelect.Name = "btnSelect";
            this.btnSelect.Size = new System.Drawing.Size(136, 29);
            this.btnSelect.TabIndex = 2;
            this.btnSelect.Text = "Select";
            this.btnSelect.UseVisualStyleBackColor = false;
            this.btnSelect.Click += new System.EventHandler(this.btnSelect_Click);
            // 
            // frmPortSelection
            // 
            this.AcceptButton = this.btnSelect;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(440, 247);
            this.Controls.Add(this.btnSelect);
            this.Controls.Add(this.lstPort);
            this.Controls.Add(this.menuPortSelection);
            this.MainMenuStrip = this.menuPortSelection;
            this.Name = "frmPortSelection";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Select Port";
            this.menuPortSelection.ResumeLayout(false);
            this.menuPortSelection.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
