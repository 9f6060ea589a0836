/*
 * Collects a result map choice through a dialog and hands it to its presenter. Choosing a file
 * fills the group list from the presenter, and choosing a group fills the item list, so data flows
 * from file to group to item. On load the three selections are applied in that order, because the
 * presenter's group and item indices read lists it caches while filling the combos. Add passes the
 * file, item, plot mode and alias to the presenter and reports OK only when the presenter accepts
 * them.
 */
namespace LANNOLOR.ResultPresenter.ResultTocControl
{
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;

    using LANNOLOR.ResultPresenter.ResultDataService.Interface;

    public class DialogAddResultMap : Form
    {
        /// <summary>
        /// Supplies the combo lists and preselected indices, and holds the last choice after the
        /// dialog closes.
        /// </summary>
        private readonly DialogAddResultMapPresenter _presenter;
        /// <summary>
        /// Owns the tooltip and is disposed with the form.
        /// </summary>
        private IContainer components;
        private Button buttonAdd;
        private Button buttonCancel;
        private Button buttonList;
        private ComboBox cbbTsItem;
        private ComboBox cbbTsFile;
        private Label label2;
        private Label label1;
        private ComboBox comboBoxAddTo;
        private Label labelAddto;
        private GroupBox groupBoxPlotType;
        private Label label4;
        private TextBox textBoxAlias;
        private RadioButton radioButtonSingleTs;
        private RadioButton radioButtonAverage;
        private RadioButton radioButtonMinimum;
        private RadioButton radioButtonMaximum;
        private RadioButton radioButtonAnimation;
        private ToolTip toolTip1;
        private ComboBox cbbGroup;
        private Label labelGroup;

        public DialogAddResultMap(DialogAddResultMapPresenter p)
        {
            _presenter = p;
            InitializeComponent();
            // Handlers are attached after InitializeComponent, so the designer's setup of the
            // combos does not start the file, group and item cascade.
            Load += DialogAddResultMap_Load;
            cbbGroup.SelectedIndexChanged += cbbGroup_SelectedIndexChanged;
            cbbTsFile.SelectedIndexChanged += cbbTsFile_SelectedIndexChanged;
        }

        private void cbbGroup_SelectedIndexChanged(object sender, EventArgs e)
        {
            // A negative index means no group is chosen, so the item list is emptied instead of
            // casting a null item.
            if (cbbGroup.SelectedIndex >= 0)
            {
                var group = (NetElementGroup)cbbGroup.SelectedItem;
                // The presenter also keeps this list, which SelectedItemIndex later searches.
                cbbTsItem.DataSource = _presenter.GetTsitemList(group);
            }
            else
            {
                cbbTsItem.DataSource = null;
            }

            cbbTsItem.Text = null;
        }

        private void DialogAddResultMap_Load(object sender, EventArgs e)
        {
            // The preselected file index is looked up in this same filtered list, so the positions
            // match.
            cbbTsFile.DataSource = _presenter.GetTsFileList();
            cbbTsFile.SelectedIndex = _presenter.SelectedFileIndex();
            // The group and item indices depend on lists the presenter caches while the file and
            // group handlers run, so this order must be kept; -1 leaves a combo empty.
            cbbGroup.SelectedIndex = _presenter.SelectedGroupIndex();
            cbbTsItem.SelectedIndex = _presenter.SelectedItemIndex();
            // Animation, which maps to ValueOnAll, is the default plot type.
            radioButtonAnimation.Checked = true;
        }

        private void cbbTsFile_SelectedIndexChanged(object sender, EventArgs e)
        {
            TsFileProperties file = cbbTsFile.SelectedItem as TsFileProperties;
            // With no file selected, the group combo gets no data source and the presenter's
            // cached lists are reset.
            cbbGroup.DataSource = file != null ? _presenter.GetNetGroups(file) : null;
            cbbGroup.Text = null;
            string path = file != null ? file.FilePath : null;
            // Shows the full path on hover; a null path clears the tooltip text.
            toolTip1.SetToolTip(cbbTsFile, path);
        }

        private LayerDataMode GetSelectedType()
        {
            // The first checked button wins; if none of the four visible buttons is checked,
            // ValueOnTimeStep is returned.
            if (radioButtonAnimation.Checked) return LayerDataMode.ValueOnAll;
            if (radioButtonMinimum.Checked) return LayerDataMode.ValueOnMin;
            if (radioButtonMaximum.Checked) return LayerDataMode.ValueOnMax;
            return radioButtonAverage.Checked ? LayerDataMode.ValueOnAverage : LayerDataMode.ValueOnTimeStep;
        }

        private void buttonAdd_Click(object sender, EventArgs e)
        {
            // The as casts pass null when nothing is selected, which GetSelected then rejects.
            _presenter.SetSelected(
                cbbTsFile.SelectedItem as TsFileProperties,
                cbbTsItem.SelectedItem as TsItemSet,
                GetSelectedType(),
                textBoxAlias.Text);
            // When the file or item is missing, the form closes without setting OK.
            if (_presenter.GetSelected() != null)
            {
                DialogResult = DialogResult.OK;
            }

            Close();
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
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
            components = new Container();
            this.buttonAdd = new Button();
            this.buttonCancel = new Button();
            this.buttonList = new Button();
            this.cbbTsItem = new ComboBox();
            this.cbbTsFile = new ComboBox();
            this.label2 = new Label();
            this.label1 = new Label();
            this.comboBoxAddTo = new ComboBox();
            this.labelAddto = new Label();
            this.groupBoxPlotType = new GroupBox();
            this.radioButtonSingleTs = new RadioButton();
            this.radioButtonAverage = new RadioButton();
            this.radioButtonMinimum = new RadioButton();
            this.radioButtonMaximum = new RadioButton();
            this.radioButtonAnimation = new RadioButton();
            this.label4 = new Label();
            this.textBoxAlias = new TextBox();
            this.toolTip1 = new ToolTip(this.components);
            this.cbbGroup = new ComboBox();
            this.labelGroup = new Label();
            this.groupBoxPlotType.SuspendLayout();
            SuspendLayout();
            // 
            // buttonAdd
            // 
            this.buttonAdd.Location = new System.Drawing.Point(100, 384);
            this.buttonAdd.Name = "buttonAdd";
            this.buttonAdd.Size = new System.Drawing.Size(50, 23);
            this.buttonAdd.TabIndex = 15;
            this.buttonAdd.Text = "Add";
            this.buttonAdd.UseVisualStyleBackColor = true;
            this.buttonAdd.Click += this.buttonAdd_Click;
            // 
            // buttonCancel
            // 
            this.buttonCancel.Location = new System.Drawing.Point(173, 384);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(50, 23);
            this.buttonCancel.TabIndex = 14;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += this.buttonCancel_Click;
            // 
            // buttonList
            // 
            this.buttonList.Location = new System.Drawing.Point(100, 384);
            this.buttonList.Name = "buttonList";
            this.buttonList.Size = new System.Drawing.Size(41, 23);
            this.buttonList.TabIndex = 13;
            this.buttonList.Text = "List";
            this.buttonList.UseVisualStyleBackColor = true;
            // 
            // cbbTsItem
            // 
            this.cbbTsItem.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbbTsItem.FormattingEnabled = true;
            this.cbbTsItem.Location = new System.Drawing.Point(24, 127);
            this.cbbTsItem.Name = "cbbTsItem";
            this.cbbTsItem.RightToLeft = RightToLeft.No;
            this.cbbTsItem.Size = new System.Drawing.Size(199, 21);
            this.cbbTsItem.TabIndex = 11;
            // 
            // cbbTsFile
            // 
            this.cbbTsFile.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbbTsFile.FormattingEnabled = true;
            this.cbbTsFile.Location = new System.Drawing.Point(24, 28);
            this.cbbTsFile.Name = "cbbTsFile";
            this.cbbTsFile.RightToLeft = RightToLeft.No;
            this.cbbTsFile.Size = new System.Drawing.Size(199, 21);
            this.cbbTsFile.TabIndex = 10;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(21, 111);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(27, 13);
            this.label2.TabIndex = 9;
            this.label2.Text = "Item";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(21, 12);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(23, 13);
            this.label1.TabIndex = 8;
            this.label1.Text = "File";
            // 
            // comboBoxAddTo
            // 
            this.comboBoxAddTo.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxAddTo.FormattingEnabled = true;
            this.comboBoxAddTo.Location = new System.Drawing.Point(24, 173);
            this.comboBoxAddTo.Name = "comboBoxAddTo";
            this.comboBoxAddTo.RightToLeft = RightToLeft.No;
            this.comboBoxAddTo.Size = new System.Drawing.Size(199, 21);
            this.comboBoxAddTo.TabIndex = 17;
            this.comboBoxAddTo.Visible = false;
            // 
            // labelAddto
            // 
            this.labelAddto.AutoSize = true;
            this.labelAddto.Location = new System.Drawing.Point(21, 157);
            this.labelAddto.Name = "labelAddto";
            this.labelAddto.Size = new System.Drawing.Size(38, 13);
            this.labelAddto.TabIndex = 16;
            this.labelAddto.Text = "Add to";
            this.labelAddto.Visible = false;
            // 
            // groupBoxPlotType
            // 
            this.groupBoxPlotType.Controls.Add(this.radioButtonSingleTs);
            this.groupBoxPlotType.Controls.Add(this.radioButtonAverage);
            this.groupBoxPlotType.Controls.Add(this.radioButtonMinimum);
            this.groupBoxPlotType.Controls.Add(this.radioButtonMaximum);
            this.groupBoxPlotType.Controls.Add(this.radioButtonAnimation);
            this.groupBoxPlotType.Location = new System.Drawing.Point(24, 177);
            this.groupBoxPlotType.Name = "groupBoxPlotType";
            this.groupBoxPlotType.Size = new System.Drawing.Size(200, 129);
            this.groupBoxPlotType.TabIndex = 18;
            this.groupBoxPlotType.TabStop = false;
            this.groupBoxPlotType.Text = "Plot type";
            // 
            // radioButtonSingleTs
            // 
            this.radioButtonSingleTs.AutoSize = true;
            this.radioButtonSingleTs.Location = new System.Drawing.Point(23, 111);
            this.radioButtonSingleTs.Name = "radioButtonSingleTs";
            this.radioButtonSingleTs.Size = new System.Drawing.Size(121, 17);
            this.radioButtonSingleTs.TabIndex = 4;
            this.radioButtonSingleTs.TabStop = true;
            this.radioButtonSingleTs.Text = "Single time step item";
            this.radioButtonSingleTs.UseVisualStyleBackColor = true;
            this.radioButtonSingleTs.Visible = false;
            // 
            // radioButtonAverage
            // 
            this.radioButtonAverage.AutoSize = true;
            this.radioButtonAverage.Location = new System.Drawing.Point(23, 88);
            this.radioButtonAverage.Name = "radioButtonAverage";
            this.radioButtonAverage.Size = new System.Drawing.Size(65, 17);
            this.radioButtonAverage.TabIndex = 3;
            this.radioButtonAverage.TabStop = true;
            this.radioButtonAverage.Text = "Average";
            this.radioButtonAverage.UseVisualStyleBackColor = true;
            // 
            // radioButtonMinimum
            // 
            this.radioButtonMinimum.AutoSize = true;
            this.radioButtonMinimum.Location = new System.Drawing.Point(23, 65);
            this.radioButtonMinimum.Name = "radioButtonMinimum";
            this.radioButtonMinimum.Size = new System.Drawing.Size(66, 17);
            this.radioButtonMinimum.TabIndex = 2;
            this.radioButtonMinimum.TabStop = true;
            this.radioButtonMinimum.Text = "Minimum";
            this.radioButtonMinimum.UseVisualStyleBackColor = true;
            // 
            // radioButtonMaximum
            // 
            this.radioButtonMaximum.AutoSize = true;
            this.radioButtonMaximum.Location = new System.Drawing.Point(23, 42);
            this.radioButtonMaximum.Name = "radioButtonMaximum";
            this.radioButtonMaximum.Size = new System.Drawing.Size(69, 17);
            this.radioButtonMaximum.TabIndex = 1;
            this.radioButtonMaximum.TabStop = true;
            this.radioButtonMaximum.Text = "Maximum";
            this.radioButtonMaximum.UseVisualStyleBackColor = true;
            // 
            // radioButtonAnimation
            // 
            this.radioButtonAnimation.AutoSize = true;
            this.radioButtonAnimation.Location = new System.Drawing.Point(23, 19);
            this.radioButtonAnimation.Name = "radioButtonAnimation";
            this.radioButtonAnimation.Size = new System.Drawing.Size(71, 17);
            this.radioButtonAnimation.TabIndex = 0;
            this.radioButtonAnimation.TabStop = true;
            this.radioButtonAnimation.Text = "Animation";
            this.radioButtonAnimation.UseVisualStyleBackColor = true;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(21, 327);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(29, 13);
            this.label4.TabIndex = 19;
            this.label4.Text = "Alias";
            // 
            // textBoxAlias
            // 
            this.textBoxAlias.Location = new System.Drawing.Point(24, 343);
            this.textBoxAlias.Name = "textBoxAlias";
            this.textBoxAlias.Size = new System.Drawing.Size(200, 20);
            this.textBoxAlias.TabIndex = 20;
            // 
            // cbbGroup
            // 
            this.cbbGroup.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbbGroup.FormattingEnabled = true;
            this.cbbGroup.Location = new System.Drawing.Point(24, 78);
            this.cbbGroup.Name = "cbbGroup";
            this.cbbGroup.RightToLeft = RightToLeft.No;
            this.cbbGroup.Size = new System.Drawing.Size(199, 21);
            this.cbbGroup.TabIndex = 22;
            // 
            // labelGroup
            // 
            this.labelGroup.AutoSize = true;
            this.labelGroup.Location = new System.Drawing.Point(21, 62);
            this.labelGroup.Name = "labelGroup";
            this.labelGroup.Size = new System.Drawing.Size(36, 13);
            this.labelGroup.TabIndex = 21;
            this.labelGroup.Text = "Group";
            // 
            // DialogAddResultMap
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(250, 436);
            this.Controls.Add(this.cbbGroup);
            this.Controls.Add(this.labelGroup);
            this.Controls.Add(this.textBoxAlias);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.groupBoxPlotType);
            this.Controls.Add(this.comboBoxAddTo);
            this.Controls.Add(this.labelAddto);
            this.Controls.Add(this.buttonAdd);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonList);
            this.Controls.Add(this.cbbTsItem);
            this.Controls.Add(this.cbbTsFile);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Name = "DialogAddResultMap";
            this.Text = "Add Item";
            this.groupBoxPlotType.ResumeLayout(false);
            this.groupBoxPlotType.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion
    }
}
