namespace InstallMaker
{
    partial class frmMain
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMain));
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.mnuBuild = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuTest = new System.Windows.Forms.ToolStripMenuItem();
            this.txtPE = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.btnBrowsePE = new System.Windows.Forms.Button();
            this.btnBrowseDIR = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.txtOutput = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.trvStruct = new System.Windows.Forms.TreeView();
            this.btnRemAll = new System.Windows.Forms.Button();
            this.btnRem = new System.Windows.Forms.Button();
            this.btnAddFile = new System.Windows.Forms.Button();
            this.btnAddDir = new System.Windows.Forms.Button();
            this.OFD = new System.Windows.Forms.OpenFileDialog();
            this.FBD = new System.Windows.Forms.FolderBrowserDialog();
            this.btnRemAssoc = new System.Windows.Forms.Button();
            this.btnRemAllAssoc = new System.Windows.Forms.Button();
            this.btnAddAssoc = new System.Windows.Forms.Button();
            this.lstAssoc = new System.Windows.Forms.ListBox();
            this.label1 = new System.Windows.Forms.Label();
            this.txtProject = new System.Windows.Forms.TextBox();
            this.chkService = new System.Windows.Forms.CheckBox();
            this.menuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuBuild,
            this.mnuTest});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(683, 24);
            this.menuStrip1.TabIndex = 0;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // mnuBuild
            // 
            this.mnuBuild.Enabled = false;
            this.mnuBuild.Name = "mnuBuild";
            this.mnuBuild.Size = new System.Drawing.Size(46, 20);
            this.mnuBuild.Text = "&Build";
            this.mnuBuild.Click += new System.EventHandler(this.mnuBuild_Click);
            // 
            // mnuTest
            // 
            this.mnuTest.Name = "mnuTest";
            this.mnuTest.Size = new System.Drawing.Size(41, 20);
            this.mnuTest.Text = "&Test";
            this.mnuTest.Click += new System.EventHandler(this.mnuTest_Click);
            // 
            // txtPE
            // 
            this.txtPE.Location = new System.Drawing.Point(92, 58);
            this.txtPE.Name = "txtPE";
            this.txtPE.Size = new System.Drawing.Size(506, 20);
            this.txtPE.TabIndex = 1;
            this.txtPE.TextChanged += new System.EventHandler(this.txtPE_TextChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(36, 61);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(50, 13);
            this.label2.TabIndex = 4;
            this.label2.Text = "Main PE:";
            // 
            // btnBrowsePE
            // 
            this.btnBrowsePE.Location = new System.Drawing.Point(604, 58);
            this.btnBrowsePE.Name = "btnBrowsePE";
            this.btnBrowsePE.Size = new System.Drawing.Size(67, 20);
            this.btnBrowsePE.TabIndex = 2;
            this.btnBrowsePE.Text = "&Browse";
            this.btnBrowsePE.UseVisualStyleBackColor = true;
            this.btnBrowsePE.Click += new System.EventHandler(this.btnBrowsePE_Click);
            // 
            // btnBrowseDIR
            // 
            this.btnBrowseDIR.Location = new System.Drawing.Point(604, 84);
            this.btnBrowseDIR.Name = "btnBrowseDIR";
            this.btnBrowseDIR.Size = new System.Drawing.Size(67, 20);
            this.btnBrowseDIR.TabIndex = 4;
            this.btnBrowseDIR.Text = "&Browse";
            this.btnBrowseDIR.UseVisualStyleBackColor = true;
            this.btnBrowseDIR.Click += new System.EventHandler(this.btnBrowseDIR_Click);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(28, 88);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(58, 13);
            this.label3.TabIndex = 7;
            this.label3.Text = "Output Dir:";
            // 
            // txtOutput
            // 
            this.txtOutput.Location = new System.Drawing.Point(92, 84);
            this.txtOutput.Name = "txtOutput";
            this.txtOutput.Size = new System.Drawing.Size(506, 20);
            this.txtOutput.TabIndex = 3;
            this.txtOutput.TextChanged += new System.EventHandler(this.txtOutput_TextChanged);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(12, 141);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(79, 13);
            this.label4.TabIndex = 9;
            this.label4.Text = "Install Dir/Files:";
            // 
            // trvStruct
            // 
            this.trvStruct.Location = new System.Drawing.Point(12, 157);
            this.trvStruct.Name = "trvStruct";
            this.trvStruct.Size = new System.Drawing.Size(392, 277);
            this.trvStruct.TabIndex = 6;
            this.trvStruct.TabStop = false;
            this.trvStruct.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.trvStruct_AfterSelect);
            // 
            // btnRemAll
            // 
            this.btnRemAll.Enabled = false;
            this.btnRemAll.Location = new System.Drawing.Point(321, 440);
            this.btnRemAll.Name = "btnRemAll";
            this.btnRemAll.Size = new System.Drawing.Size(83, 30);
            this.btnRemAll.TabIndex = 10;
            this.btnRemAll.Text = "&Remove All";
            this.btnRemAll.UseVisualStyleBackColor = true;
            this.btnRemAll.Click += new System.EventHandler(this.btnRemAll_Click);
            // 
            // btnRem
            // 
            this.btnRem.Enabled = false;
            this.btnRem.Location = new System.Drawing.Point(248, 440);
            this.btnRem.Name = "btnRem";
            this.btnRem.Size = new System.Drawing.Size(67, 30);
            this.btnRem.TabIndex = 9;
            this.btnRem.Text = "&Remove";
            this.btnRem.UseVisualStyleBackColor = true;
            this.btnRem.Click += new System.EventHandler(this.btnRem_Click);
            // 
            // btnAddFile
            // 
            this.btnAddFile.Location = new System.Drawing.Point(11, 440);
            this.btnAddFile.Name = "btnAddFile";
            this.btnAddFile.Size = new System.Drawing.Size(67, 30);
            this.btnAddFile.TabIndex = 7;
            this.btnAddFile.Text = "&Add File(s)";
            this.btnAddFile.UseVisualStyleBackColor = true;
            this.btnAddFile.Click += new System.EventHandler(this.btnAddFile_Click);
            // 
            // btnAddDir
            // 
            this.btnAddDir.Location = new System.Drawing.Point(84, 440);
            this.btnAddDir.Name = "btnAddDir";
            this.btnAddDir.Size = new System.Drawing.Size(83, 30);
            this.btnAddDir.TabIndex = 8;
            this.btnAddDir.Text = "&Add Directory";
            this.btnAddDir.UseVisualStyleBackColor = true;
            this.btnAddDir.Click += new System.EventHandler(this.btnAddDir_Click);
            // 
            // btnRemAssoc
            // 
            this.btnRemAssoc.Enabled = false;
            this.btnRemAssoc.Location = new System.Drawing.Point(515, 440);
            this.btnRemAssoc.Name = "btnRemAssoc";
            this.btnRemAssoc.Size = new System.Drawing.Size(67, 30);
            this.btnRemAssoc.TabIndex = 12;
            this.btnRemAssoc.Text = "&Remove";
            this.btnRemAssoc.UseVisualStyleBackColor = true;
            this.btnRemAssoc.Click += new System.EventHandler(this.btnRemAssoc_Click);
            // 
            // btnRemAllAssoc
            // 
            this.btnRemAllAssoc.Enabled = false;
            this.btnRemAllAssoc.Location = new System.Drawing.Point(588, 440);
            this.btnRemAllAssoc.Name = "btnRemAllAssoc";
            this.btnRemAllAssoc.Size = new System.Drawing.Size(83, 30);
            this.btnRemAllAssoc.TabIndex = 13;
            this.btnRemAllAssoc.Text = "&Remove All";
            this.btnRemAllAssoc.UseVisualStyleBackColor = true;
            this.btnRemAllAssoc.Click += new System.EventHandler(this.btnRemAllAssoc_Click);
            // 
            // btnAddAssoc
            // 
            this.btnAddAssoc.Location = new System.Drawing.Point(410, 440);
            this.btnAddAssoc.Name = "btnAddAssoc";
            this.btnAddAssoc.Size = new System.Drawing.Size(99, 30);
            this.btnAddAssoc.TabIndex = 11;
            this.btnAddAssoc.Text = "&Add Association";
            this.btnAddAssoc.UseVisualStyleBackColor = true;
            this.btnAddAssoc.Click += new System.EventHandler(this.btnAddAssoc_Click);
            // 
            // lstAssoc
            // 
            this.lstAssoc.FormattingEnabled = true;
            this.lstAssoc.Location = new System.Drawing.Point(410, 157);
            this.lstAssoc.Name = "lstAssoc";
            this.lstAssoc.Size = new System.Drawing.Size(261, 277);
            this.lstAssoc.TabIndex = 14;
            this.lstAssoc.TabStop = false;
            this.lstAssoc.SelectedIndexChanged += new System.EventHandler(this.lstAssoc_SelectedIndexChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 35);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(74, 13);
            this.label1.TabIndex = 16;
            this.label1.Text = "Project Name:";
            // 
            // txtProject
            // 
            this.txtProject.Location = new System.Drawing.Point(92, 32);
            this.txtProject.Name = "txtProject";
            this.txtProject.Size = new System.Drawing.Size(579, 20);
            this.txtProject.TabIndex = 0;
            this.txtProject.TextChanged += new System.EventHandler(this.txtProject_TextChanged);
            // 
            // chkService
            // 
            this.chkService.AutoSize = true;
            this.chkService.Location = new System.Drawing.Point(92, 110);
            this.chkService.Name = "chkService";
            this.chkService.Size = new System.Drawing.Size(106, 17);
            this.chkService.TabIndex = 5;
            this.chkService.Text = "Install as Service";
            this.chkService.UseVisualStyleBackColor = true;
            // 
            // frmMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(683, 483);
            this.Controls.Add(this.chkService);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.txtProject);
            this.Controls.Add(this.lstAssoc);
            this.Controls.Add(this.btnAddAssoc);
            this.Controls.Add(this.btnRemAssoc);
            this.Controls.Add(this.btnRemAllAssoc);
            this.Controls.Add(this.btnAddFile);
            this.Controls.Add(this.btnAddDir);
            this.Controls.Add(this.btnRem);
            this.Controls.Add(this.btnRemAll);
            this.Controls.Add(this.trvStruct);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.btnBrowseDIR);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.txtOutput);
            this.Controls.Add(this.btnBrowsePE);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.txtPE);
            this.Controls.Add(this.menuStrip1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.menuStrip1;
            this.MaximizeBox = false;
            this.Name = "frmMain";
            this.Text = "InstallMaker";
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.TextBox txtPE;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button btnBrowsePE;
        private System.Windows.Forms.Button btnBrowseDIR;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox txtOutput;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TreeView trvStruct;
        private System.Windows.Forms.Button btnRemAll;
        private System.Windows.Forms.Button btnRem;
        private System.Windows.Forms.Button btnAddFile;
        private System.Windows.Forms.Button btnAddDir;
        private System.Windows.Forms.OpenFileDialog OFD;
        private System.Windows.Forms.FolderBrowserDialog FBD;
        private System.Windows.Forms.Button btnRemAssoc;
        private System.Windows.Forms.Button btnRemAllAssoc;
        private System.Windows.Forms.Button btnAddAssoc;
        private System.Windows.Forms.ListBox lstAssoc;
        private System.Windows.Forms.ToolStripMenuItem mnuBuild;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox txtProject;
        private System.Windows.Forms.ToolStripMenuItem mnuTest;
        private System.Windows.Forms.CheckBox chkService;
    }
}
