using System;
using System.Drawing;
using System.Windows.Forms;
using SOLVIVIA.FendeNix;

namespace SOLVIVIA
{
    /// <summary>
    /// Advance settings of the FireHose download
    /// </summary>
    public class frmConfiguration : BranenoForm
    {
        /// <summary>
        /// Log output, for a number that could not be taken
        /// </summary>
        public event UpdateLogCallback UpdateLogCallbackFunction;

        private System.ComponentModel.IContainer components = null;
        private SOLVIVIA.FendeNix.BranenoMenu menuConfiguration;
        private System.Windows.Forms.Label lblMaxPayloadSize;
        private System.Windows.Forms.TextBox txtMaxPayloadSize;
        private System.Windows.Forms.Label lblDeviceType;
        private System.Windows.Forms.ComboBox cmbDeviceType;
        private System.Windows.Forms.Label lblPlatform;
        private System.Windows.Forms.TextBox txtPlatform;
        private System.Windows.Forms.CheckBox chkAckRawDataEveryNumPackets;
        private System.Windows.Forms.TextBox txtPacketNumber;
        private System.Windows.Forms.CheckBox chkAckRawData;
        private System.Windows.Forms.CheckBox chkSkipWrite;
        private System.Windows.Forms.CheckBox chkAlwaysValidate;
        private System.Windows.Forms.CheckBox chkVerbose;
        private SOLVIVIA.FendeNix.BranenoButton btnOK;
        private SOLVIVIA.FendeNix.BranenoButton btnCancel;

        #region Configuration member
        private uint MaxPayloadSizeToTargetInBytes;
        private string DeviceType;
        private string Platform;
        private bool UseAckRawDataEveryNumPackets;
        private uint PacketNumber;
        private bool UseAckRawDataAttr;
        private bool UseSkipWriteAttr;
        private bool UseAlwaysValidateAttr;
        private bool UseVerboseAttr;
        #endregion

        public frmConfiguration()
        {
            this.InitializeComponent();
        }
        /// <summary>
        /// Keep the settings, in the order of the main form
        /// </summary>
        public void InitializeMember(uint maxPayloadSizeToTargetInBytes, string deviceType, string platform, bool useAckRawDataEveryNumPackets, uint packetNumber, bool useAckRawDataAttr, bool useSkipWriteAttr, bool useAlwaysValidateAttr, bool useVerboseAttr)
        {
            this.MaxPayloadSizeToTargetInBytes = maxPayloadSizeToTargetInBytes;
            this.DeviceType = deviceType;
            this.Platform = platform;
            this.UseAckRawDataEveryNumPackets = useAckRawDataEveryNumPackets;
            this.PacketNumber = packetNumber;
            this.UseAckRawDataAttr = useAckRawDataAttr;
            this.UseSkipWriteAttr = useSkipWriteAttr;
            this.UseAlwaysValidateAttr = useAlwaysValidateAttr;
            this.UseVerboseAttr = useVerboseAttr;
        }
        /// <summary>
        /// Put the kept settings into the controls
        /// </summary>
        public void UpdateConfiguration()
        {
            this.txtMaxPayloadSize.Text = this.MaxPayloadSizeToTargetInBytes.ToString();
            this.cmbDeviceType.Text = this.DeviceType;
            this.txtPlatform.Text = this.Platform;
            this.chkAckRawDataEveryNumPackets.Checked = this.UseAckRawDataEveryNumPackets;
            this.txtPacketNumber.Text = this.PacketNumber.ToString();
            this.chkAckRawData.Checked = this.UseAckRawDataAttr;
            this.chkSkipWrite.Checked = this.UseSkipWriteAttr;
            this.chkAlwaysValidate.Checked = this.UseAlwaysValidateAttr;
            this.chkVerbose.Checked = this.UseVerboseAttr;
        }
        /// <summary>
        /// Hand the kept settings back, in the order of the main form
        /// </summary>
        public void GetMember(ref uint maxPayloadSizeToTargetInBytes, ref string deviceType, ref string platform, ref bool useAckRawDataEveryNumPackets, ref uint packetNumber, ref bool useAckRawDataAttr, ref bool useSkipWriteAttr, ref bool useAlwaysValidateAttr, ref bool useVerboseAttr)
        {
            maxPayloadSizeToTargetInBytes = this.MaxPayloadSizeToTargetInBytes;
            deviceType = this.DeviceType;
            platform = this.Platform;
            useAckRawDataEveryNumPackets = this.UseAckRawDataEveryNumPackets;
            packetNumber = this.PacketNumber;
            useAckRawDataAttr = this.UseAckRawDataAttr;
            useSkipWriteAttr = this.UseSkipWriteAttr;
            useAlwaysValidateAttr = this.UseAlwaysValidateAttr;
            useVerboseAttr = this.UseVerboseAttr;
        }
        /// <summary>
        /// Read a number from a control; one that does not parse is logged and the earlier value stays
        /// </summary>
        private uint ReadNumber(TextBox textBox, string name, uint earlierValue)
        {
            uint value;
            if (uint.TryParse(textBox.Text, out value))
            {
                return value;
            }
            if (this.UpdateLogCallbackFunction != null)
            {
                this.UpdateLogCallbackFunction("Invalid " + name + ":" + textBox.Text + ", Parameter Ignored.");
            }
            return earlierValue;
        }
        /// <summary>
        /// OK keeps the edits; Cancel leaves the kept settings as they are
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            this.MaxPayloadSizeToTargetInBytes = this.ReadNumber(this.txtMaxPayloadSize, "max payload size to target in bytes", this.MaxPayloadSizeToTargetInBytes);
            this.DeviceType = this.cmbDeviceType.Text;
            this.Platform = this.txtPlatform.Text;
            this.UseAckRawDataEveryNumPackets = this.chkAckRawDataEveryNumPackets.Checked;
            this.PacketNumber = this.ReadNumber(this.txtPacketNumber, "ack raw data every number packets", this.PacketNumber);
            this.UseAckRawDataAttr = this.chkAckRawData.Checked;
            this.UseSkipWriteAttr = this.chkSkipWrite.Checked;
            this.UseAlwaysValidateAttr = this.chkAlwaysValidate.Checked;
            this.UseVerboseAttr = this.chkVerbose.Checked;
        }
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Create and lay out the controls of the configuration form
        /// </summary>
        private void InitializeComponent()
        {
            this.menuConfiguration = new SOLVIVIA.FendeNix.BranenoMenu(SOLVIVIA.FendeNix.BranenoMenu.BranenoMenuStyle.BRANENO_MENU_EXIT_ONLY);
            this.lblMaxPayloadSize = new System.Windows.Forms.Label();
            this.txtMaxPayloadSize = new System.Windows.Forms.TextBox();
            this.lblDeviceType = new System.Windows.Forms.Label();
            this.cmbDeviceType = new System.Windows.Forms.ComboBox();
            this.lblPlatform = new System.Windows.Forms.Label();
            this.txtPlatform = new System.Windows.Forms.TextBox();
            this.chkAckRawDataEveryNumPackets = new System.Windows.Forms.CheckBox();
            this.txtPacketNumber = new System.Windows.Forms.TextBox();
            this.chkAckRawData = new System.Windows.Forms.CheckBox();
            this.chkSkipWrite = new System.Windows.Forms.CheckBox();
            this.chkAlwaysValidate = new System.Windows.Forms.CheckBox();
            this.chkVerbose = new System.Windows.Forms.CheckBox();
            this.btnOK = new SOLVIVIA.FendeNix.BranenoButton();
            this.btnCancel = new SOLVIVIA.FendeNix.BranenoButton();
            this.menuConfiguration.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuConfiguration
            // 
            this.menuConfiguration.Location = new System.Drawing.Point(0, 0);
            this.menuConfiguration.Name = "menuConfiguration";
            this.menuConfiguration.Size = new System.Drawing.Size(400, 24);
            this.menuConfiguration.TabIndex = 0;
            this.menuConfiguration.Text = "menuStrip";
            this.menuConfiguration.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            // 
            // lblMaxPayloadSize
            // 
            this.lblMaxPayloadSize.AutoSize = true;
            this.lblMaxPayloadSize.ForeColor = System.Drawing.Color.FromArgb(68, 68, 68);
            this.lblMaxPayloadSize.Location = new System.Drawing.Point(12, 42);
            this.lblMaxPayloadSize.Name = "lblMaxPayloadSize";
            this.lblMaxPayloadSize.Size = new System.Drawing.Size(180, 13);
            this.lblMaxPayloadSize.TabIndex = 1;
            this.lblMaxPayloadSize.Text = "Max Payload Size To Target In Bytes";
            // 
            // txtMaxPayloadSize
            // 
            this.txtMaxPayloadSize.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtMaxPayloadSize.ForeColor = System.Drawing.Color.FromArgb(68, 68, 68);
            this.txtMaxPayloadSize.Location = new System.Drawing.Point(240, 39);
            this.txtMaxPayloadSize.Name = "txtMaxPayloadSize";
            this.txtMaxPayloadSize.Size = new System.Drawing.Size(148, 20);
            this.txtMaxPayloadSize.TabIndex = 2;
            // 
            // lblDeviceType
            // 
            this.lblDeviceType.AutoSize = true;
            this.lblDeviceType.ForeColor = System.Drawing.Color.FromArgb(68, 68, 68);
            this.lblDeviceType.Location = new System.Drawing.Point(12, 72);
            this.lblDeviceType.Name = "lblDeviceType";
            this.lblDeviceType.Size = new System.Drawing.Size(68, 13);
            this.lblDeviceType.TabIndex = 3;
            this.lblDeviceType.Text = "Device Type";
            // 
            // cmbDeviceType
            // 
            this.cmbDeviceType.ForeColor = System.Drawing.Color.FromArgb(68, 68, 68);
            this.cmbDeviceType.Items.AddRange(new object[] {
            "eMMC",
            "NAND"});
            this.cmbDeviceType.Location = new System.Drawing.Point(240, 69);
            this.cmbDeviceType.Name = "cmbDeviceType";
            this.cmbDeviceType.Size = new System.Drawing.Size(148, 21);
            this.cmbDeviceType.TabIndex = 4;
            // 
            // lblPlatform
            // 
            this.lblPlatform.AutoSize = true;
            this.lblPlatform.ForeColor = System.Drawing.Color.FromArgb(68, 68, 68);
            this.lblPlatform.Location = new System.Drawing.Point(12, 102);
            this.lblPlatform.Name = "lblPlatform";
            this.lblPlatform.Size = new System.Drawing.Size(45, 13);
            this.lblPlatform.TabIndex = 5;
            this.lblPlatform.Text = "Platform";
            // 
            // txtPlatform
            // 
            this.txtPlatform.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtPlatform.ForeColor = System.Drawing.Color.FromArgb(68, 68, 68);
            this.txtPlatform.Location = new System.Drawing.Point(240, 99);
            this.txtPlatform.Name = "txtPlatform";
            this.txtPlatform.Size = new System.Drawing.Size(148, 20);
            this.txtPlatform.TabIndex = 6;
            // 
            // chkAckRawDataEveryNumPackets
            // 
            this.chkAckRawDataEveryNumPackets.AutoSize = true;
            this.chkAckRawDataEveryNumPackets.ForeColor = System.Drawing.Color.FromArgb(68, 68, 68);
            this.chkAckRawDataEveryNumPackets.Location = new System.Drawing.Point(12, 131);
            this.chkAckRawDataEveryNumPackets.Name = "chkAckRawDataEveryNumPackets";
            this.chkAckRawDataEveryNumPackets.Size = new System.Drawing.Size(190, 17);
            this.chkAckRawDataEveryNumPackets.TabIndex = 7;
            this.chkAckRawDataEveryNumPackets.Text = "Ack Raw Data Every Num Packets";
            // 
            // txtPacketNumber
            // 
            this.txtPacketNumber.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtPacketNumber.ForeColor = System.Drawing.Color.FromArgb(68, 68, 68);
            this.txtPacketNumber.Location = new System.Drawing.Point(240, 129);
            this.txtPacketNumber.Name = "txtPacketNumber";
            this.txtPacketNumber.Size = new System.Drawing.Size(148, 20);
            this.txtPacketNumber.TabIndex = 8;
            // 
            // chkAckRawData
            // 
            this.chkAckRawData.AutoSize = true;
            this.chkAckRawData.ForeColor = System.Drawing.Color.FromArgb(68, 68, 68);
            this.chkAckRawData.Location = new System.Drawing.Point(12, 161);
            this.chkAckRawData.Name = "chkAckRawData";
            this.chkAckRawData.Size = new System.Drawing.Size(86, 17);
            this.chkAckRawData.TabIndex = 9;
            this.chkAckRawData.Text = "ackRawData";
            // 
            // chkSkipWrite
            // 
            this.chkSkipWrite.AutoSize = true;
            this.chkSkipWrite.ForeColor = System.Drawing.Color.FromArgb(68, 68, 68);
            this.chkSkipWrite.Location = new System.Drawing.Point(12, 186);
            this.chkSkipWrite.Name = "chkSkipWrite";
            this.chkSkipWrite.Size = new System.Drawing.Size(72, 17);
            this.chkSkipWrite.TabIndex = 10;
            this.chkSkipWrite.Text = "SkipWrite";
            // 
            // chkAlwaysValidate
            // 
            this.chkAlwaysValidate.AutoSize = true;
            this.chkAlwaysValidate.ForeColor = System.Drawing.Color.FromArgb(68, 68, 68);
            this.chkAlwaysValidate.Location = new System.Drawing.Point(12, 211);
            this.chkAlwaysValidate.Name = "chkAlwaysValidate";
            this.chkAlwaysValidate.Size = new System.Drawing.Size(98, 17);
            this.chkAlwaysValidate.TabIndex = 11;
            this.chkAlwaysValidate.Text = "AlwaysValidate";
            // 
            // chkVerbose
            // 
            this.chkVerbose.AutoSize = true;
            this.chkVerbose.ForeColor = System.Drawing.Color.FromArgb(68, 68, 68);
            this.chkVerbose.Location = new System.Drawing.Point(12, 236);
            this.chkVerbose.Name = "chkVerbose";
            this.chkVerbose.Size = new System.Drawing.Size(65, 17);
            this.chkVerbose.TabIndex = 12;
            this.chkVerbose.Text = "Verbose";
            // 
            // btnOK
            // 
            this.btnOK.BackColor = System.Drawing.Color.White;
            this.btnOK.ButtonColorType = SOLVIVIA.FendeNix.BranenoButton.BranenoButtonType.QUALBUTTON_BLUE;
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.btnOK.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnOK.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnOK.ForeColor = System.Drawing.Color.White;
            this.btnOK.Location = new System.Drawing.Point(110, 268);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(136, 29);
            this.btnOK.TabIndex = 13;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = false;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.BackColor = System.Drawing.Color.White;
            this.btnCancel.ButtonColorType = SOLVIVIA.FendeNix.BranenoButton.BranenoButtonType.QUALBUTTON_GRAY;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCancel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnCancel.ForeColor = System.Drawing.Color.White;
            this.btnCancel.Location = new System.Drawing.Point(252, 268);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(136, 29);
            this.btnCancel.TabIndex = 14;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = false;
            // 
            // frmConfiguration
            // 
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(400, 310);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.chkVerbose);
            this.Controls.Add(this.chkAlwaysValidate);
            this.Controls.Add(this.chkSkipWrite);
            this.Controls.Add(this.chkAckRawData);
            this.Controls.Add(this.txtPacketNumber);
            this.Controls.Add(this.chkAckRawDataEveryNumPackets);
            this.Controls.Add(this.txtPlatform);
            this.Controls.Add(this.lblPlatform);
            this.Controls.Add(this.cmbDeviceType);
            this.Controls.Add(this.lblDeviceType);
            this.Controls.Add(this.txtMaxPayloadSize);
            this.Controls.Add(this.lblMaxPayloadSize);
            this.Controls.Add(this.menuConfiguration);
            this.MainMenuStrip = this.menuConfiguration;
            this.Name = "frmConfiguration";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Advance Settings";
            this.menuConfiguration.ResumeLayout(false);
            this.menuConfiguration.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
