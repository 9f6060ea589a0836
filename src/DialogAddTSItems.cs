/*
 * Lets the user choose the time series for a new TS plot through chained file, group and item
 * lists fed by DialogAddTSItemsPresenter. On load, the presenter's preselected indexes are applied
 * in order, and each change rebinds the lists below it. List shows the item's element ids for
 * marking. Add stores the marked ids in the presenter and closes with OK only when at least one is
 * marked. Map instead hands the file and item to the owning TsFileControl for a pick in the map.
 */
namespace LANNOLOR.ResultPresenter.ResultTocControl
{
    using System;
    using System.ComponentModel;
    using System.Linq;
    using System.Windows.Forms;

    using LANNOLOR.ResultPresenter.ResultDataService.Interface;

    /// <summary>
    /// Dialog for choosing the time series of a new TS plot: a file, an element group, an item and
    /// its elements, or a pick in the map. The chosen ids are read back from the presenter after it
    /// closes.
    /// </summary>
    public class DialogAddTSItems : Form
    {
        private readonly DialogAddTSItemsPresenter _presenter;
        private readonly TsFileControl _owner;
        private IContainer components;
        private Button buttonAdd;
        private Button buttonCancel;
        private Button buttonList;
        private Button buttonMap;
        private ComboBox cbbTsItem;
        private ComboBox cbbTsFile;
        private ComboBox cbbGroup;
        private ListBox listBoxElements;
        private Label label1;
        private Label labelGroup;
        private Label label2;
        private Label label3;
        private ToolTip toolTip1;

        public DialogAddTSItems(DialogAddTSItemsPresenter p, TsFileControl owner)
        {
            _presenter = p;
            _owner = owner;
            InitializeComponent();
            toolTip1.SetToolTip(buttonList, Properties.Resources.DlgAddTsItem_Button_TT_SelectFromList);
            toolTip1.SetToolTip(buttonMap, Properties.Resources.DlgAddTsItem_Button_TT_SelectInMap);
            Load += DialogAddTSItems_Load;
            cbbGroup.SelectedIndexChanged += cbbGroup_SelectedIndexChanged;
            cbbTsFile.SelectedIndexChanged += cbbTsFile_SelectedIndexChanged;
            // Any change of item empties the element list, so ids listed for an earlier item can't
            // be added under the new one; List must be pressed again.
            cbbTsItem.SelectedIndexChanged += (sender, e) => listBoxElements.DataSource = null;
        }

        private void DialogAddTSItems_Load(object sender, EventArgs e)
        {
            cbbTsFile.DataSource = _presenter.GetTsFileList();
            // Each index set here fills the next list, as in DialogAddResultMap.
            cbbTsFile.SelectedIndex = _presenter.SelectedFileIndex();
            // Swapping these lines would lose the group and item indexes, since rebinding the list
            // above resets them.
            cbbGroup.SelectedIndex = _presenter.SelectedGroupIndex();
            cbbTsItem.SelectedIndex = _presenter.SelectedItemIndex();
        }

        private void cbbTsFile_SelectedIndexChanged(object sender, EventArgs e)
        {
            TsFileProperties file = cbbTsFile.SelectedItem as TsFileProperties;
            // Rebinding also clears the shown group text. The tooltip gives the full path because
            // the list shows only the file name.
            cbbGroup.DataSource = file != null ? _presenter.GetNetGroups(file) : null;
            cbbGroup.Text = null;
            toolTip1.SetToolTip(cbbTsFile, file != null ? file.FilePath : null);
        }

        private void cbbGroup_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The group entries are NetElementGroup values from the presenter; an index of -1
            // leaves the item list unbound.
            cbbTsItem.DataSource = cbbGroup.SelectedIndex >= 0 ? _presenter.GetTsitemList((NetElementGroup)cbbGroup.SelectedItem) : null;
            cbbTsItem.Text = null;
        }

        private void buttonList_Click(object sender, EventArgs e)
        {
            var itemSet = cbbTsItem.SelectedItem as TsItemSet;
            listBoxElements.DataSource = itemSet != null ? itemSet.ElementIds : null;
            // Clearing after binding means no element starts marked, so Add takes only what the
            // user marks.
            listBoxElements.ClearSelected();
        }

        private void buttonMap_Click(object sender, EventArgs e)
        {
            var itemSet = cbbTsItem.SelectedItem as TsItemSet;
            if (itemSet == null) return;
            // The owner raises the map pick for this file and item. The dialog then closes without
            // setting DialogResult to OK.
            _owner.OnPickTsIdFromMap(cbbTsFile.SelectedItem as TsFileProperties, itemSet);
            Close();
        }

        private void buttonAdd_Click(object sender, EventArgs e)
        {
            // Element ids are strings, so the marked entries cast directly; with no file or item,
            // the presenter stores an empty list.
            _presenter.SetSelected(
                cbbTsFile.SelectedItem as TsFileProperties,
                cbbTsItem.SelectedItem as TsItemSet,
                listBoxElements.SelectedItems.Cast<string>());
            // The dialog stays open until at least one element is chosen.
            if (_presenter.SelectedTsId.Count > 0)
            {
                // OK is set only here, so it tells the caller that SelectedTsId holds at least one
                // id.
                DialogResult = DialogResult.OK;
                Close();
            }
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// components holds the tooltip and is disposed with the form.
        /// </summary>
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
            this.buttonMap = new Button();
            this.cbbTsItem = new ComboBox();
            this.cbbTsFile = new ComboBox();
            this.cbbGroup = new ComboBox();
            this.listBoxElements = new ListBox();
            this.label1 = new Label();
            this.labelGroup = new Label();
            this.label2 = new Label();
            this.label3 = new Label();
            this.toolTip1 = new ToolTip(this.components);
            SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(21, 12);
            this.label1.Name = "label1";
            this.label1.Text = "File";
            // 
            // cbbTsFile
            // 
            this.cbbTsFile.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbbTsFile.Location = new System.Drawing.Point(24, 28);
            this.cbbTsFile.Name = "cbbTsFile";
            this.cbbTsFile.Size = new System.Drawing.Size(199, 21);
            this.cbbTsFile.TabIndex = 0;
            // 
            // labelGroup
            // 
            this.labelGroup.AutoSize = true;
            this.labelGroup.Location = new System.Drawing.Point(21, 62);
            this.labelGroup.Name = "labelGroup";
            this.labelGroup.Text = "Group";
            // 
            // cbbGroup
            // 
            this.cbbGroup.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbbGroup.Location = new System.Drawing.Point(24, 78);
            this.cbbGroup.Name = "cbbGroup";
            this.cbbGroup.Size = new System.Drawing.Size(199, 21);
            this.cbbGroup.TabIndex = 1;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(21, 111);
            this.label2.Name = "label2";
            this.label2.Text = "Item";
            // 
            // cbbTsItem
            // 
            this.cbbTsItem.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbbTsItem.Location = new System.Drawing.Point(24, 127);
            this.cbbTsItem.Name = "cbbTsItem";
            this.cbbTsItem.Size = new System.Drawing.Size(199, 21);
            this.cbbTsItem.TabIndex = 2;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(21, 160);
            this.label3.Name = "label3";
            this.label3.Text = "Elements";
            // 
            // buttonList
            // 
            this.buttonList.Location = new System.Drawing.Point(100, 155);
            this.buttonList.Name = "buttonList";
            this.buttonList.Size = new System.Drawing.Size(50, 23);
            this.buttonList.TabIndex = 3;
            this.buttonList.Text = "List";
            this.buttonList.UseVisualStyleBackColor = true;
            this.buttonList.Click += this.buttonList_Click;
            // 
            // buttonMap
            // 
            this.buttonMap.Location = new System.Drawing.Point(173, 155);
            this.buttonMap.Name = "buttonMap";
            this.buttonMap.Size = new System.Drawing.Size(50, 23);
            this.buttonMap.TabIndex = 4;
            this.buttonMap.Text = "Map";
            this.buttonMap.UseVisualStyleBackColor = true;
            this.buttonMap.Click += this.buttonMap_Click;
            // 
            // listBoxElements
            // 
            this.listBoxElements.Location = new System.Drawing.Point(24, 184);
            this.listBoxElements.Name = "listBoxElements";
            this.listBoxElements.SelectionMode = SelectionMode.MultiExtended;
            this.listBoxElements.Size = new System.Drawing.Size(199, 160);
            this.listBoxElements.TabIndex = 5;
            // 
            // buttonAdd
            // 
            this.buttonAdd.Location = new System.Drawing.Point(100, 360);
            this.buttonAdd.Name = "buttonAdd";
            this.buttonAdd.Size = new System.Drawing.Size(50, 23);
            this.buttonAdd.TabIndex = 6;
            this.buttonAdd.Text = "Add";
            this.buttonAdd.UseVisualStyleBackColor = true;
            this.buttonAdd.Click += this.buttonAdd_Click;
            // 
            // buttonCancel
            // 
            this.buttonCancel.Location = new System.Drawing.Point(173, 360);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(50, 23);
            this.buttonCancel.TabIndex = 7;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += this.buttonCancel_Click;
            // 
            // DialogAddTSItems
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(250, 400);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.cbbTsFile);
            this.Controls.Add(this.labelGroup);
            this.Controls.Add(this.cbbGroup);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.cbbTsItem);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.buttonList);
            this.Controls.Add(this.buttonMap);
            this.Controls.Add(this.listBoxElements);
            this.Controls.Add(this.buttonAdd);
            this.Controls.Add(this.buttonCancel);
            this.Name = "DialogAddTSItems";
            this.Text = "Add TS Item";
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion
    }
}
