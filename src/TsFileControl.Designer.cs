namespace LANNOLOR.ResultPresenter.ResultTocControl
{
    partial class TsFileControl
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

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.buttonRefresh = new System.Windows.Forms.Button();
            this.buttonLoad = new System.Windows.Forms.Button();
            this.treeContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.menuDisplaydata = new System.Windows.Forms.ToolStripMenuItem();
            this.menuRemove = new System.Windows.Forms.ToolStripMenuItem();
            this.menuRename = new System.Windows.Forms.ToolStripMenuItem();
            this.menuAddFile = new System.Windows.Forms.ToolStripMenuItem();
            this.menuAddFolder = new System.Windows.Forms.ToolStripMenuItem();
            this.menuNewResultMap = new System.Windows.Forms.ToolStripMenuItem();
            this.menuNewTSPlot = new System.Windows.Forms.ToolStripMenuItem();
            this.menuProperties = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemBrowseForFile = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemRepairDataSource = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemCompare = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.menuMoveTop = new System.Windows.Forms.ToolStripMenuItem();
            this.menuMoveUp = new System.Windows.Forms.ToolStripMenuItem();
            this.menuMoveDown = new System.Windows.Forms.ToolStripMenuItem();
            this.menuMoveBottom = new System.Windows.Forms.ToolStripMenuItem();
            this.treeViewTsFile = new TsFileTree();
            this.treeContextMenuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonRefresh
            // 
            this.buttonRefresh.Location = new System.Drawing.Point(86, 9);
            this.buttonRefresh.Name = "buttonRefresh";
            this.buttonRefresh.Size = new System.Drawing.Size(57, 21);
            this.buttonRefresh.TabIndex = 6;
            this.buttonRefresh.Text = "Refresh";
            this.buttonRefresh.UseVisualStyleBackColor = true;
            this.buttonRefresh.Click += new System.EventHandler(this.buttonRefresh_Click);
            // 
            // buttonLoad
            // 
            this.buttonLoad.Location = new System.Drawing.Point(3, 9);
            this.buttonLoad.Name = "buttonLoad";
            this.buttonLoad.Size = new System.Drawing.Size(77, 21);
            this.buttonLoad.TabIndex = 5;
            this.buttonLoad.Text = "Add file...";
            this.buttonLoad.UseVisualStyleBackColor = true;
            // 
            // treeContextMenuStrip
            // 
            this.treeContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuDisplaydata,
            this.menuRemove,
            this.menuRename,
            this.menuAddFile,
            this.menuAddFolder,
            this.menuNewResultMap,
            this.menuNewTSPlot,
            this.menuProperties,
            this.menuItemBrowseForFile,
            this.menuItemRepairDataSource,
            this.menuItemCompare,
            this.toolStripSeparator1,
            this.menuMoveTop,
            this.menuMoveUp,
            this.menuMoveDown,
            this.menuMoveBottom});
            this.treeContextMenuStrip.Name = "innerContextMenuStrip";
            this.treeContextMenuStrip.Size = new System.Drawing.Size(176, 340);
            this.treeContextMenuStrip.Opening += new System.ComponentModel.CancelEventHandler(this.treeContextMenuStrip_Opening);
            // 
            // menuDisplaydata
            // 
            this.menuDisplaydata.Name = "menuDisplaydata";
            this.menuDisplaydata.Size = new System.Drawing.Size(175, 22);
            this.menuDisplaydata.Text = "Display data";
            this.menuDisplaydata.Click += new System.EventHandler(this.menuDisplaydata_Click);
            // 
            // menuRemove
            // 
            this.menuRemove.Name = "menuRemove";
            this.menuRemove.Size = new System.Drawing.Size(175, 22);
            this.menuRemove.Text = "Remove";
            // 
            // menuRename
            // 
            this.menuRename.Name = "menuRename";
            this.menuRename.Size = new System.Drawing.Size(175, 22);
            this.menuRename.Text = "Rename";
            this.menuRename.Click += new System.EventHandler(this.menuRename_Click);
            // 
            // menuAddFile
            // 
            this.menuAddFile.Name = "menuAddFile";
            this.menuAddFile.Size = new System.Drawing.Size(175, 22);
            this.menuAddFile.Text = "Add file";
            // 
            // menuAddFolder
            // 
            this.menuAddFolder.Name = "menuAddFolder";
            this.menuAddFolder.Size = new System.Drawing.Size(175, 22);
            this.menuAddFolder.Text = "Add Folder";
            // 
            // menuNewResultMap
            // 
            this.menuNewResultMap.Name = "menuNewResultMap";
            this.menuNewResultMap.Size = new System.Drawing.Size(175, 22);
            this.menuNewResultMap.Text = "New Result-Map";
            this.menuNewResultMap.Click += new System.EventHandler(this.menuNewResultMap_Click);
            // 
            // menuNewTSPlot
            // 
            this.menuNewTSPlot.Name = "menuNewTSPlot";
            this.menuNewTSPlot.Size = new System.Drawing.Size(175, 22);
            this.menuNewTSPlot.Text = "New TS-Plot";
            this.menuNewTSPlot.Click += new System.EventHandler(this.menuNewTSPlot_Click);
            // 
            // menuProperties
            // 
            this.menuProperties.Name = "menuProperties";
            this.menuProperties.Size = new System.Drawing.Size(175, 22);
            this.menuProperties.Text = "Properties";
            this.menuProperties.Click += new System.EventHandler(this.menuProperties_Click);
            // 
            // menuItemBrowseForFile
            // 
            this.menuItemBrowseForFile.Name = "menuItemBrowseForFile";
            this.menuItemBrowseForFile.Size = new System.Drawing.Size(175, 22);
            this.menuItemBrowseForFile.Text = "Browse for file";
            this.menuItemBrowseForFile.Click += new System.EventHandler(this.menuItemBrowseForFile_Click);
            // 
            // menuItemRepairDataSource
            // 
            this.menuItemRepairDataSource.Name = "menuItemRepairDataSource";
            this.menuItemRepairDataSource.Size = new System.Drawing.Size(175, 22);
            this.menuItemRepairDataSource.Text = "Repair Data-Source";
            this.menuItemRepairDataSource.Click += new System.EventHandler(this.menuItemRepairDataSource_Click);
            // 
            // menuItemCompare
            // 
            this.menuItemCompare.Name = "menuItemCompare";
            this.menuItemCompare.Size = new System.Drawing.Size(175, 22);
            this.menuItemCompare.Text = "Compare with";
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(172, 6);
            // 
            // menuMoveTop
            // 
            this.menuMoveTop.Name = "menuMoveTop";
            this.menuMoveTop.Size = new System.Drawing.Size(175, 22);
            this.menuMoveTop.Text = "Move to top";
            // 
            // menuMoveUp
            // 
            this.menuMoveUp.Name = "menuMoveUp";
            this.menuMoveUp.Size = new System.Drawing.Size(175, 22);
            this.menuMoveUp.Text = "Move Up";
            // 
            // menuMoveDown
            // 
            this.menuMoveDown.Name = "menuMoveDown";
            this.menuMoveDown.Size = new System.Drawing.Size(175, 22);
            this.menuMoveDown.Text = "Move Down";
            // 
            // menuMoveBottom
            // 
            this.menuMoveBottom.Name = "menuMoveBottom";
            this.menuMoveBottom.Size = new System.Drawing.Size(175, 22);
            this.menuMoveBottom.Text = "Move to bottom";
            // 
            // treeViewTsFile
            // 
            this.treeViewTsFile.AllowDrop = true;
            this.treeViewTsFile.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.treeViewTsFile.ContextMenuStrip = this.treeContextMenuStrip;
            this.treeViewTsFile.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.treeViewTsFile.HitedNode = null;
            this.treeViewTsFile.ImageIndex = 0;
            this.treeViewTsFile.LabelEdit = true;
            this.treeViewTsFile.Location = new System.Drawing.Point(3, 38);
            this.treeViewTsFile.Name = "treeViewTsFile";
            this.treeViewTsFile.SelectedImageIndex = 0;
            this.treeViewTsFile.ShowNodeToolTips = true;
            this.treeViewTsFile.Size = new System.Drawing.Size(310, 489);
            this.treeViewTsFile.TabIndex = 7;
            this.treeViewTsFile.DragOver += new System.Windows.Forms.DragEventHandler(this.treeViewTsFile_DragOver);
            this.treeViewTsFile.DragLeave += new System.EventHandler(this.treeViewTsFile_DragLeave);
            // 
            // TsFileControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.treeViewTsFile);
            this.Controls.Add(this.buttonRefresh);
            this.Controls.Add(this.buttonLoad);
            this.Name = "TsFileControl";
            this.Size = new System.Drawing.Size(316, 530);
            this.treeContextMenuStrip.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Button buttonRefresh;
        private System.Windows.Forms.Button buttonLoad;
        private TsFileTree treeViewTsFile;
        private System.Windows.Forms.ContextMenuStrip treeContextMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem menuAddFile;
        private System.Windows.Forms.ToolStripMenuItem menuAddFolder;
        private System.Windows.Forms.ToolStripMenuItem menuMoveTop;
        private System.Windows.Forms.ToolStripMenuItem menuMoveBottom;
        private System.Windows.Forms.ToolStripMenuItem menuDisplaydata;
        private System.Windows.Forms.ToolStripMenuItem menuRemove;
        private System.Windows.Forms.ToolStripMenuItem menuProperties;
        private System.Windows.Forms.ToolStripMenuItem menuItemBrowseForFile;
        private System.Windows.Forms.ToolStripMenuItem menuItemRepairDataSource;
        private System.Windows.Forms.ToolStripMenuItem menuNewResultMap;
        private System.Windows.Forms.ToolStripMenuItem menuNewTSPlot;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem menuRename;
        private System.Windows.Forms.ToolStripMenuItem menuMoveUp;
        private System.Windows.Forms.ToolStripMenuItem menuMoveDown;
        private System.Windows.Forms.ToolStripMenuItem menuItemCompare;
    }
}
