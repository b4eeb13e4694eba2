namespace L3DDateiOrg {
    partial class Form1 {

        /// <summary>
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Button bWatch;
        private System.Windows.Forms.DataGridView dataGridView1;
        private System.Windows.Forms.Button bPath;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.CheckedListBox cExtensions;
        private System.Windows.Forms.CheckBox checkAsk;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.LinkLabel linkLabel1;
        private System.Windows.Forms.Label lVersion;
        private System.Windows.Forms.Button bHelp;
        private System.Windows.Forms.TextBox tBackUp;
        private System.Windows.Forms.TextBox tLoksimPath;
        private System.Windows.Forms.CheckBox checkDependencies;
        private System.Windows.Forms.Button bAddFile;
        private System.Windows.Forms.DataGridViewTextBoxColumn von;
        private System.Windows.Forms.DataGridViewTextBoxColumn Nach;

        /// <summary>
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Windows Form-Designer generierter Code

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
            this.bWatch = new System.Windows.Forms.Button();
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.von = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Nach = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.label1 = new System.Windows.Forms.Label();
            this.bPath = new System.Windows.Forms.Button();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.bAddFile = new System.Windows.Forms.Button();
            this.checkDependencies = new System.Windows.Forms.CheckBox();
            this.tBackUp = new System.Windows.Forms.TextBox();
            this.tLoksimPath = new System.Windows.Forms.TextBox();
            this.bHelp = new System.Windows.Forms.Button();
            this.lVersion = new System.Windows.Forms.Label();
            this.linkLabel1 = new System.Windows.Forms.LinkLabel();
            this.label3 = new System.Windows.Forms.Label();
            this.button1 = new System.Windows.Forms.Button();
            this.checkAsk = new System.Windows.Forms.CheckBox();
            this.label2 = new System.Windows.Forms.Label();
            this.cExtensions = new System.Windows.Forms.CheckedListBox();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.tableLayoutPanel1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // bWatch
            // 
            this.bWatch.Location = new System.Drawing.Point(3, 3);
            this.bWatch.Name = "bWatch";
            this.bWatch.Size = new System.Drawing.Size(103, 23);
            this.bWatch.TabIndex = 0;
            this.bWatch.Text = "Überwachen";
            this.bWatch.UseVisualStyleBackColor = true;
            this.bWatch.Click += new System.EventHandler(this.bWatch_Click);
            // 
            // dataGridView1
            // 
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.von,
            this.Nach});
            this.dataGridView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridView1.Location = new System.Drawing.Point(223, 3);
            this.dataGridView1.MultiSelect = false;
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.ReadOnly = true;
            this.dataGridView1.Size = new System.Drawing.Size(572, 453);
            this.dataGridView1.TabIndex = 0;
            this.dataGridView1.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView1_CellValueChanged);
            this.dataGridView1.RowsRemoved += new System.Windows.Forms.DataGridViewRowsRemovedEventHandler(this.dataGridView1_RowsRemoved);
            // 
            // von
            // 
            this.von.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.von.HeaderText = "Von";
            this.von.Name = "von";
            this.von.ReadOnly = true;
            // 
            // Nach
            // 
            this.Nach.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.Nach.HeaderText = "Nach";
            this.Nach.Name = "Nach";
            this.Nach.ReadOnly = true;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(3, 68);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(93, 13);
            this.label1.TabIndex = 2;
            this.label1.Text = "Loksim Datenpfad";
            // 
            // bPath
            // 
            this.bPath.Location = new System.Drawing.Point(122, 63);
            this.bPath.Name = "bPath";
            this.bPath.Size = new System.Drawing.Size(89, 23);
            this.bPath.TabIndex = 3;
            this.bPath.Text = "Durchsuchen";
            this.bPath.UseVisualStyleBackColor = true;
            this.bPath.Click += new System.EventHandler(this.bPath_Click);
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 220F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.Controls.Add(this.dataGridView1, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.panel1, 0, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(798, 459);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // panel1
            // 
            this.panel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.panel1.Controls.Add(this.bAddFile);
            this.panel1.Controls.Add(this.checkDependencies);
            this.panel1.Controls.Add(this.tBackUp);
            this.panel1.Controls.Add(this.tLoksimPath);
            this.panel1.Controls.Add(this.bHelp);
            this.panel1.Controls.Add(this.lVersion);
            this.panel1.Controls.Add(this.linkLabel1);
            this.panel1.Controls.Add(this.label3);
            this.panel1.Controls.Add(this.button1);
            this.panel1.Controls.Add(this.checkAsk);
            this.panel1.Controls.Add(this.label2);
            this.panel1.Controls.Add(this.cExtensions);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.bWatch);
            this.panel1.Controls.Add(this.bPath);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(3, 3);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(214, 453);
            this.panel1.TabIndex = 1;
            // 
            // bAddFile
            // 
            this.bAddFile.Enabled = false;
            this.bAddFile.Location = new System.Drawing.Point(112, 3);
            this.bAddFile.Name = "bAddFile";
            this.bAddFile.Size = new System.Drawing.Size(99, 23);
            this.bAddFile.TabIndex = 18;
            this.bAddFile.Text = "Datei hinzufügen";
            this.bAddFile.UseVisualStyleBackColor = true;
            this.bAddFile.Click += new System.EventHandler(this.bAddFile_Click);
            // 
            // checkDependencies
            // 
            this.checkDependencies.AutoSize = true;
            this.checkDependencies.Location = new System.Drawing.Point(8, 39);
            this.checkDependencies.Name = "checkDependencies";
            this.checkDependencies.Size = new System.Drawing.Size(164, 17);
            this.checkDependencies.TabIndex = 17;
            this.checkDependencies.Text = "Abhängigkeiten nur anzeigen";
            this.checkDependencies.UseVisualStyleBackColor = true;
            this.checkDependencies.CheckedChanged += new System.EventHandler(this.checkDependencies_CheckedChanged);
            // 
            // tBackUp
            // 
            this.tBackUp.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.tBackUp.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.FileSystemDirectories;
            this.tBackUp.Location = new System.Drawing.Point(6, 158);
            this.tBackUp.Name = "tBackUp";
            this.tBackUp.Size = new System.Drawing.Size(205, 20);
            this.tBackUp.TabIndex = 16;
            this.tBackUp.TextChanged += new System.EventHandler(this.tBackUp_TextChanged);
            // 
            // tLoksimPath
            // 
            this.tLoksimPath.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.tLoksimPath.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.FileSystemDirectories;
            this.tLoksimPath.Location = new System.Drawing.Point(6, 92);
            this.tLoksimPath.Name = "tLoksimPath";
            this.tLoksimPath.Size = new System.Drawing.Size(205, 20);
            this.tLoksimPath.TabIndex = 15;
            this.tLoksimPath.Leave += new System.EventHandler(this.tLoksimPath_Leave);
            // 
            // bHelp
            // 
            this.bHelp.Location = new System.Drawing.Point(136, 407);
            this.bHelp.Name = "bHelp";
            this.bHelp.Size = new System.Drawing.Size(75, 23);
            this.bHelp.TabIndex = 12;
            this.bHelp.Text = "Hilfe";
            this.bHelp.UseVisualStyleBackColor = true;
            this.bHelp.Click += new System.EventHandler(this.bHelp_Click);
            // 
            // lVersion
            // 
            this.lVersion.AutoSize = true;
            this.lVersion.Location = new System.Drawing.Point(9, 417);
            this.lVersion.Name = "lVersion";
            this.lVersion.Size = new System.Drawing.Size(35, 13);
            this.lVersion.TabIndex = 11;
            this.lVersion.Text = "label4";
            // 
            // linkLabel1
            // 
            this.linkLabel1.AutoSize = true;
            this.linkLabel1.Location = new System.Drawing.Point(9, 433);
            this.linkLabel1.Name = "linkLabel1";
            this.linkLabel1.Size = new System.Drawing.Size(161, 13);
            this.linkLabel1.TabIndex = 10;
            this.linkLabel1.TabStop = true;
            this.linkLabel1.Text = "http://www.train-tools.example";
            this.linkLabel1.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel1_LinkClicked);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(3, 134);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(85, 13);
            this.label3.TabIndex = 8;
            this.label3.Text = "Sicherungs Pfad";
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(122, 129);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(89, 23);
            this.button1.TabIndex = 9;
            this.button1.Text = "Durchsuchen";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // checkAsk
            // 
            this.checkAsk.AutoSize = true;
            this.checkAsk.Location = new System.Drawing.Point(3, 189);
            this.checkAsk.Name = "checkAsk";
            this.checkAsk.Size = new System.Drawing.Size(173, 17);
            this.checkAsk.TabIndex = 6;
            this.checkAsk.Text = "bei Veränderungen nachfragen";
            this.checkAsk.UseVisualStyleBackColor = true;
            this.checkAsk.CheckedChanged += new System.EventHandler(this.checkAsk_CheckedChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(3, 220);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(80, 13);
            this.label2.TabIndex = 5;
            this.label2.Text = "Dateiendungen";
            // 
            // cExtensions
            // 
            this.cExtensions.FormattingEnabled = true;
            this.cExtensions.Location = new System.Drawing.Point(3, 236);
            this.cExtensions.Name = "cExtensions";
            this.cExtensions.Size = new System.Drawing.Size(120, 154);
            this.cExtensions.TabIndex = 4;
            this.cExtensions.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.cExtensions_ItemCheck);
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(798, 459);
            this.Controls.Add(this.tableLayoutPanel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "Form1";
            this.Text = "L3D Datei Organisation";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Form1_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
