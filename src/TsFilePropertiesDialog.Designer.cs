namespace LANNOLOR.ResultPresenter.ResultTocControl
{
	partial class TsFilePropertiesDialog
	{
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			this.groupBoxElementSelection = new System.Windows.Forms.GroupBox();
			this.cbbSelectionList = new System.Windows.Forms.ComboBox();
			this.chbUseMapSelection = new System.Windows.Forms.CheckBox();
			this.buttonShowInMap = new System.Windows.Forms.Button();
			this.groupBoxDataType2Use = new System.Windows.Forms.GroupBox();
			this.buttonOk = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.buttonFullTime = new System.Windows.Forms.Button();
			this.label1 = new System.Windows.Forms.Label();
			this.labelFileName = new System.Windows.Forms.Label();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.dateTimePickerEnd = new System.Windows.Forms.DateTimePicker();
			this.dateTimePickerBegin = new System.Windows.Forms.DateTimePicker();
			this.labelLastDT = new System.Windows.Forms.Label();
			this.labelFirstDT = new System.Windows.Forms.Label();
			this.numericUpDownStep = new System.Windows.Forms.NumericUpDown();
			this.numericUpDownEnd = new System.Windows.Forms.NumericUpDown();
			this.numericUpDownBegin = new System.Windows.Forms.NumericUpDown();
			this.label4 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.treeViewDataTypes2use = new Type2UseTreeview();
			this.groupBoxElementSelection.SuspendLayout();
			this.groupBoxDataType2Use.SuspendLayout();
			this.groupBox1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownStep)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownEnd)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownBegin)).BeginInit();
			this.SuspendLayout();
			// 
			// groupBoxElementSelection
			// 
			this.groupBoxElementSelection.Controls.Add(this.cbbSelectionList);
			this.groupBoxElementSelection.Controls.Add(this.chbUseMapSelection);
			this.groupBoxElementSelection.Controls.Add(this.buttonShowInMap);
			this.groupBoxElementSelection.Location = new System.Drawing.Point(433, 120);
			this.groupBoxElementSelection.Name = "groupBoxElementSelection";
			this.groupBoxElementSelection.Size = new System.Drawing.Size(230, 75);
			this.groupBoxElementSelection.TabIndex = 0;
			this.groupBoxElementSelection.TabStop = false;
			this.groupBoxElementSelection.Text = "Elements with Results";
			this.groupBoxElementSelection.Visible = false;
			// 
			// cbbSelectionList
			// 
			this.cbbSelectionList.FormattingEnabled = true;
			this.cbbSelectionList.Location = new System.Drawing.Point(13, 50);
			this.cbbSelectionList.Name = "cbbSelectionList";
			this.cbbSelectionList.Size = new System.Drawing.Size(116, 21);
			this.cbbSelectionList.TabIndex = 3;
			// 
			// chbUseMapSelection
			// 
			this.chbUseMapSelection.AutoSize = true;
			this.chbUseMapSelection.Location = new System.Drawing.Point(13, 27);
			this.chbUseMapSelection.Name = "chbUseMapSelection";
			this.chbUseMapSelection.Size = new System.Drawing.Size(116, 17);
			this.chbUseMapSelection.TabIndex = 2;
			this.chbUseMapSelection.Text = "Use Map Selection";
			this.chbUseMapSelection.UseVisualStyleBackColor = true;
			// 
			// buttonShowInMap
			// 
			this.buttonShowInMap.Location = new System.Drawing.Point(128, 21);
			this.buttonShowInMap.Name = "buttonShowInMap";
			this.buttonShowInMap.Size = new System.Drawing.Size(96, 23);
			this.buttonShowInMap.TabIndex = 1;
			this.buttonShowInMap.Text = "Show in Map";
			this.buttonShowInMap.UseVisualStyleBackColor = true;
			this.buttonShowInMap.Click += new System.EventHandler(this.buttonShowInMap_Click);
			// 
			// groupBoxDataType2Use
			// 
			this.groupBoxDataType2Use.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.groupBoxDataType2Use.Controls.Add(this.treeViewDataTypes2use);
			this.groupBoxDataType2Use.Location = new System.Drawing.Point(12, 190);
			this.groupBoxDataType2Use.Name = "groupBoxDataType2Use";
			this.groupBoxDataType2Use.Size = new System.Drawing.Size(523, 480);
			this.groupBoxDataType2Use.TabIndex = 1;
			this.groupBoxDataType2Use.TabStop = false;
			this.groupBoxDataType2Use.Text = "Date Types to use";
			// 
			// buttonOk
			// 
			this.buttonOk.Location = new System.Drawing.Point(433, 42);
			this.buttonOk.Name = "buttonOk";
			this.buttonOk.Size = new System.Drawing.Size(96, 23);
			this.buttonOk.TabIndex = 2;
			this.buttonOk.Text = "OK";
			this.buttonOk.UseVisualStyleBackColor = true;
			this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
			// 
			// buttonCancel
			// 
			this.buttonCancel.Location = new System.Drawing.Point(433, 67);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(96, 23);
			this.buttonCancel.TabIndex = 3;
			this.buttonCancel.Text = "Cancel";
			this.buttonCancel.UseVisualStyleBackColor = true;
			this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
			// 
			// buttonFullTime
			// 
			this.buttonFullTime.Location = new System.Drawing.Point(433, 92);
			this.buttonFullTime.Name = "buttonFullTime";
			this.buttonFullTime.Size = new System.Drawing.Size(96, 23);
			this.buttonFullTime.TabIndex = 4;
			this.buttonFullTime.Text = "Full Time";
			this.buttonFullTime.UseVisualStyleBackColor = true;
			this.buttonFullTime.Click += new System.EventHandler(this.buttonFullTime_Click);
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(26, 16);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(57, 13);
			this.label1.TabIndex = 5;
			this.label1.Text = "File Name:";
			// 
			// labelFileName
			// 
			this.labelFileName.AutoSize = true;
			this.labelFileName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.labelFileName.Location = new System.Drawing.Point(178, 16);
			this.labelFileName.Name = "labelFileName";
			this.labelFileName.Size = new System.Drawing.Size(41, 13);
			this.labelFileName.TabIndex = 16;
			this.labelFileName.Text = "label5";
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.dateTimePickerEnd);
			this.groupBox1.Controls.Add(this.dateTimePickerBegin);
			this.groupBox1.Controls.Add(this.labelLastDT);
			this.groupBox1.Controls.Add(this.labelFirstDT);
			this.groupBox1.Controls.Add(this.numericUpDownStep);
			this.groupBox1.Controls.Add(this.numericUpDownEnd);
			this.groupBox1.Controls.Add(this.numericUpDownBegin);
			this.groupBox1.Controls.Add(this.label4);
			this.groupBox1.Controls.Add(this.label3);
			this.groupBox1.Controls.Add(this.label2);
			this.groupBox1.Location = new System.Drawing.Point(29, 39);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(389, 129);
			this.groupBox1.TabIndex = 17;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Time period  to load";
			// 
			// dateTimePickerEnd
			// 
			this.dateTimePickerEnd.CustomFormat = "yyyy-MM-dd HH:mm:ss";
			this.dateTimePickerEnd.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this.dateTimePickerEnd.Location = new System.Drawing.Point(191, 53);
			this.dateTimePickerEnd.Name = "dateTimePickerEnd";
			this.dateTimePickerEnd.Size = new System.Drawing.Size(173, 20);
			this.dateTimePickerEnd.TabIndex = 29;
			// 
			// dateTimePickerBegin
			// 
			this.dateTimePickerBegin.CustomFormat = "yyyy-MM-dd HH:mm:ss";
			this.dateTimePickerBegin.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this.dateTimePickerBegin.Location = new System.Drawing.Point(191, 16);
			this.dateTimePickerBegin.Name = "dateTimePickerBegin";
			this.dateTimePickerBegin.Size = new System.Drawing.Size(173, 20);
			this.dateTimePickerBegin.TabIndex = 28;
			// 
			// labelLastDT
			// 
			this.labelLastDT.AutoSize = true;
			this.labelLastDT.ForeColor = System.Drawing.Color.Gray;
			this.labelLastDT.Location = new System.Drawing.Point(17, 68);
			this.labelLastDT.Name = "labelLastDT";
			this.labelLastDT.Size = new System.Drawing.Size(35, 13);
			this.labelLastDT.TabIndex = 26;
			this.labelLastDT.Text = "label6";
			// 
			// labelFirstDT
			// 
			this.labelFirstDT.AutoSize = true;
			this.labelFirstDT.ForeColor = System.Drawing.Color.Gray;
			this.labelFirstDT.Location = new System.Drawing.Point(17, 32);
			this.labelFirstDT.Name = "labelFirstDT";
			this.labelFirstDT.Size = new System.Drawing.Size(35, 13);
			this.labelFirstDT.TabIndex = 25;
			this.labelFirstDT.Text = "label5";
			// 
			// numericUpDownStep
			// 
			this.numericUpDownStep.Location = new System.Drawing.Point(90, 92);
			this.numericUpDownStep.Name = "numericUpDownStep";
			this.numericUpDownStep.Size = new System.Drawing.Size(67, 20);
			this.numericUpDownStep.TabIndex = 24;
			// 
			// numericUpDownEnd
			// 
			this.numericUpDownEnd.Location = new System.Drawing.Point(57, 53);
			this.numericUpDownEnd.Name = "numericUpDownEnd";
			this.numericUpDownEnd.Size = new System.Drawing.Size(100, 20);
			this.numericUpDownEnd.TabIndex = 23;
			// 
			// numericUpDownBegin
			// 
			this.numericUpDownBegin.Location = new System.Drawing.Point(57, 16);
			this.numericUpDownBegin.Name = "numericUpDownBegin";
			this.numericUpDownBegin.Size = new System.Drawing.Size(100, 20);
			this.numericUpDownBegin.TabIndex = 22;
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(17, 94);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(61, 13);
			this.label4.TabIndex = 21;
			this.label4.Text = "Step every:";
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(17, 55);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(29, 13);
			this.label3.TabIndex = 20;
			this.label3.Text = "End:";
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(17, 18);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(37, 13);
			this.label2.TabIndex = 19;
			this.label2.Text = "Begin:";
			// 
			// treeViewDataTypes2use
			// 
			this.treeViewDataTypes2use.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.treeViewDataTypes2use.CheckBoxes = true;
			this.treeViewDataTypes2use.Location = new System.Drawing.Point(6, 19);
			this.treeViewDataTypes2use.Name = "treeViewDataTypes2use";
			this.treeViewDataTypes2use.Size = new System.Drawing.Size(511, 455);
			this.treeViewDataTypes2use.TabIndex = 0;
			// 
			// TsFilePropertiesDialog
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(568, 672);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.labelFileName);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.buttonFullTime);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.buttonOk);
			this.Controls.Add(this.groupBoxDataType2Use);
			this.Controls.Add(this.groupBoxElementSelection);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "TsFilePropertiesDialog";
			this.Text = "Ts file properties ";
			this.Load += new System.EventHandler(this.TsFilePropertiesDialog_Load);
			this.groupBoxElementSelection.ResumeLayout(false);
			this.groupBoxElementSelection.PerformLayout();
			this.groupBoxDataType2Use.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownStep)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownEnd)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownBegin)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		private System.Windows.Forms.GroupBox groupBoxElementSelection;
		private System.Windows.Forms.Button buttonShowInMap;
		private System.Windows.Forms.GroupBox groupBoxDataType2Use;
		private System.Windows.Forms.Button buttonOk;
		private System.Windows.Forms.Button buttonCancel;
		private System.Windows.Forms.Button buttonFullTime;
		private System.Windows.Forms.Label label1;
		private Type2UseTreeview treeViewDataTypes2use;
		private System.Windows.Forms.Label labelFileName;
		private System.Windows.Forms.CheckBox chbUseMapSelection;
		private System.Windows.Forms.ComboBox cbbSelectionList;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Label labelLastDT;
		private System.Windows.Forms.Label labelFirstDT;
		private System.Windows.Forms.NumericUpDown numericUpDownStep;
		private System.Windows.Forms.NumericUpDown numericUpDownEnd;
		private System.Windows.Forms.NumericUpDown numericUpDownBegin;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.DateTimePicker dateTimePickerBegin;
		private System.Windows.Forms.DateTimePicker dateTimePickerEnd;
	}
}
