namespace ScanSync
{
    partial class Form1
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.scannerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.syncScannerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.syncOPNScannerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.clearToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.autoGeneratePONumbersToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openSendFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveSendFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.printSendFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.printScanListToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.viewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.showDetailsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.hideDetailsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.refreshToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.webToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.sendOrdersToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.postSendFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.checkVersionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.settingsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.emailSettingsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.sMTPSettingsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.dgvOrders = new System.Windows.Forms.DataGridView();
            this.dgvScans = new System.Windows.Forms.DataGridView();
            this.rtbDetails = new System.Windows.Forms.RichTextBox();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.menuStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvOrders)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvScans)).BeginInit();
            this.statusStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.scannerToolStripMenuItem,
            this.fileToolStripMenuItem,
            this.viewToolStripMenuItem,
            this.webToolStripMenuItem,
            this.settingsToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(984, 24);
            this.menuStrip1.TabIndex = 0;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // scannerToolStripMenuItem
            // 
            this.scannerToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.syncScannerToolStripMenuItem,
            this.syncOPNScannerToolStripMenuItem,
            this.clearToolStripMenuItem,
            this.autoGeneratePONumbersToolStripMenuItem});
            this.scannerToolStripMenuItem.Name = "scannerToolStripMenuItem";
            this.scannerToolStripMenuItem.Text = "&Scanner";
            // 
            // syncScannerToolStripMenuItem
            // 
            this.syncScannerToolStripMenuItem.Name = "syncScannerToolStripMenuItem";
            this.syncScannerToolStripMenuItem.Text = "Sync Scanner";
            this.syncScannerToolStripMenuItem.Click += new System.EventHandler(this.syncScannerToolStripMenuItem_Click);
            // 
            // syncOPNScannerToolStripMenuItem
            // 
            this.syncOPNScannerToolStripMenuItem.Name = "syncOPNScannerToolStripMenuItem";
            this.syncOPNScannerToolStripMenuItem.Text = "Sync OPN Scanner";
            this.syncOPNScannerToolStripMenuItem.Click += new System.EventHandler(this.syncOPNScannerToolStripMenuItem_Click);
            // 
            // clearToolStripMenuItem
            // 
            this.clearToolStripMenuItem.Name = "clearToolStripMenuItem";
            this.clearToolStripMenuItem.Text = "Clear";
            this.clearToolStripMenuItem.Click += new System.EventHandler(this.clearToolStripMenuItem_Click);
            // 
            // autoGeneratePONumbersToolStripMenuItem
            // 
            this.autoGeneratePONumbersToolStripMenuItem.CheckOnClick = true;
            this.autoGeneratePONumbersToolStripMenuItem.Name = "autoGeneratePONumbersToolStripMenuItem";
            this.autoGeneratePONumbersToolStripMenuItem.Text = "Auto-generate PO Numbers";
            this.autoGeneratePONumbersToolStripMenuItem.CheckedChanged += new System.EventHandler(this.autoGeneratePONumbersToolStripMenuItem_CheckedChanged);
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.openSendFileToolStripMenuItem,
            this.saveSendFileToolStripMenuItem,
            this.printSendFileToolStripMenuItem,
            this.printScanListToolStripMenuItem,
            this.exitToolStripMenuItem});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.fileToolStripMenuItem.Text = "&File";
            // 
            // openSendFileToolStripMenuItem
            // 
            this.openSendFileToolStripMenuItem.Name = "openSendFileToolStripMenuItem";
            this.openSendFileToolStripMenuItem.Text = "Open Send File...";
            this.openSendFileToolStripMenuItem.Click += new System.EventHandler(this.openSendFileToolStripMenuItem_Click);
            // 
            // saveSendFileToolStripMenuItem
            // 
            this.saveSendFileToolStripMenuItem.Name = "saveSendFileToolStripMenuItem";
            this.saveSendFileToolStripMenuItem.Text = "Save Send File...";
            this.saveSendFileToolStripMenuItem.Click += new System.EventHandler(this.saveSendFileToolStripMenuItem_Click);
            // 
            // printSendFileToolStripMenuItem
            // 
            this.printSendFileToolStripMenuItem.Name = "printSendFileToolStripMenuItem";
            this.printSendFileToolStripMenuItem.Text = "Print Send File...";
            this.printSendFileToolStripMenuItem.Click += new System.EventHandler(this.printSendFileToolStripMenuItem_Click);
            // 
            // printScanListToolStripMenuItem
            // 
            this.printScanListToolStripMenuItem.Name = "printScanListToolStripMenuItem";
            this.printScanListToolStripMenuItem.Text = "Print Scan List";
            this.printScanListToolStripMenuItem.Click += new System.EventHandler(this.printScanListToolStripMenuItem_Click);
            // 
            // exitToolStripMenuItem
            // 
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            this.exitToolStripMenuItem.Text = "Exit";
            this.exitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
            // 
            // viewToolStripMenuItem
            // 
            this.viewToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.showDetailsToolStripMenuItem,
            this.hideDetailsToolStripMenuItem,
            this.refreshToolStripMenuItem});
            this.viewToolStripMenuItem.Name = "viewToolStripMenuItem";
            this.viewToolStripMenuItem.Text = "&View";
            // 
            // showDetailsToolStripMenuItem
            // 
            this.showDetailsToolStripMenuItem.Name = "showDetailsToolStripMenuItem";
            this.showDetailsToolStripMenuItem.Text = "Show Details";
            this.showDetailsToolStripMenuItem.Click += new System.EventHandler(this.showDetailsToolStripMenuItem_Click);
            // 
            // hideDetailsToolStripMenuItem
            // 
            this.hideDetailsToolStripMenuItem.Name = "hideDetailsToolStripMenuItem";
            this.hideDetailsToolStripMenuItem.Text = "Hide Details";
            this.hideDetailsToolStripMenuItem.Click += new System.EventHandler(this.hideDetailsToolStripMenuItem_Click);
            // 
            // refreshToolStripMenuItem
            // 
            this.refreshToolStripMenuItem.Name = "refreshToolStripMenuItem";
            this.refreshToolStripMenuItem.Text = "Refresh";
            this.refreshToolStripMenuItem.Click += new System.EventHandler(this.refreshToolStripMenuItem_Click);
            // 
            // webToolStripMenuItem
            // 
            this.webToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.sendOrdersToolStripMenuItem,
            this.postSendFileToolStripMenuItem,
            this.checkVersionToolStripMenuItem});
            this.webToolStripMenuItem.Name = "webToolStripMenuItem";
            this.webToolStripMenuItem.Text = "&Web";
            // 
            // sendOrdersToolStripMenuItem
            // 
            this.sendOrdersToolStripMenuItem.Name = "sendOrdersToolStripMenuItem";
            this.sendOrdersToolStripMenuItem.Text = "Send Orders...";
            this.sendOrdersToolStripMenuItem.Click += new System.EventHandler(this.sendOrdersToolStripMenuItem_Click);
            // 
            // postSendFileToolStripMenuItem
            // 
            this.postSendFileToolStripMenuItem.Name = "postSendFileToolStripMenuItem";
            this.postSendFileToolStripMenuItem.Text = "Post Send File...";
            this.postSendFileToolStripMenuItem.Click += new System.EventHandler(this.postSendFileToolStripMenuItem_Click);
            // 
            // checkVersionToolStripMenuItem
            // 
            this.checkVersionToolStripMenuItem.Name = "checkVersionToolStripMenuItem";
            this.checkVersionToolStripMenuItem.Text = "Check Version";
            this.checkVersionToolStripMenuItem.Click += new System.EventHandler(this.checkVersionToolStripMenuItem_Click);
            // 
            // settingsToolStripMenuItem
            // 
            this.settingsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.emailSettingsToolStripMenuItem,
            this.sMTPSettingsToolStripMenuItem});
            this.settingsToolStripMenuItem.Name = "settingsToolStripMenuItem";
            this.settingsToolStripMenuItem.Text = "Se&ttings";
            // 
            // emailSettingsToolStripMenuItem
            // 
            this.emailSettingsToolStripMenuItem.Name = "emailSettingsToolStripMenuItem";
            this.emailSettingsToolStripMenuItem.Text = "Email Settings...";
            this.emailSettingsToolStripMenuItem.Click += new System.EventHandler(this.emailSettingsToolStripMenuItem_Click);
            // 
            // sMTPSettingsToolStripMenuItem
            // 
            this.sMTPSettingsToolStripMenuItem.Name = "sMTPSettingsToolStripMenuItem";
            this.sMTPSettingsToolStripMenuItem.Text = "SMTP Settings...";
            this.sMTPSettingsToolStripMenuItem.Click += new System.EventHandler(this.sMTPSettingsToolStripMenuItem_Click);
            // 
            // dgvOrders
            // 
            this.dgvOrders.AllowUserToAddRows = false;
            this.dgvOrders.Dock = System.Windows.Forms.DockStyle.Left;
            this.dgvOrders.Name = "dgvOrders";
            this.dgvOrders.ReadOnly = true;
            this.dgvOrders.Size = new System.Drawing.Size(330, 392);
            this.dgvOrders.TabIndex = 1;
            // 
            // dgvScans
            // 
            this.dgvScans.AllowUserToAddRows = false;
            this.dgvScans.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvScans.Name = "dgvScans";
            this.dgvScans.ReadOnly = true;
            this.dgvScans.Size = new System.Drawing.Size(654, 392);
            this.dgvScans.TabIndex = 2;
            // 
            // rtbDetails
            // 
            this.rtbDetails.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.rtbDetails.Name = "rtbDetails";
            this.rtbDetails.ReadOnly = true;
            this.rtbDetails.Size = new System.Drawing.Size(984, 160);
            this.rtbDetails.TabIndex = 3;
            this.rtbDetails.Text = "";
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel1});
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(984, 22);
            this.statusStrip1.TabIndex = 4;
            // 
            // toolStripStatusLabel1
            // 
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            this.toolStripStatusLabel1.Text = "Not synced";
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(984, 598);
            this.Controls.Add(this.dgvScans);
            this.Controls.Add(this.dgvOrders);
            this.Controls.Add(this.rtbDetails);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.menuStrip1);
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "Form1";
            this.Text = "Scan Sync";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Form1_FormClosing);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvOrders)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvScans)).EndInit();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem scannerToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem syncScannerToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem syncOPNScannerToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem clearToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem autoGeneratePONumbersToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem openSendFileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem saveSendFileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem printSendFileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem printScanListToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem viewToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem showDetailsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem hideDetailsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem refreshToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem webToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem sendOrdersToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem postSendFileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem checkVersionToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem settingsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem emailSettingsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem sMTPSettingsToolStripMenuItem;
        private System.Windows.Forms.DataGridView dgvOrders;
        private System.Windows.Forms.DataGridView dgvScans;
        private System.Windows.Forms.RichTextBox rtbDetails;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel1;
    }
}
