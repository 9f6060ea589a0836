/*
 * Edits a TsFileProperties object in place: which data types to load, an optional element
 * selection, and a time window given both as 1-based step indices and as dates. Load fills the
 * controls from the properties and only then sets _loaded, so the change handlers ignore every
 * event raised during setup. Step spinners and date pickers then follow each other through
 * GetPeeringDate and GetPeeringStep, with _synchronizingDate stopping the pickers from writing
 * back into the spinners. OK writes all controls into the object through SaveUi2Data before
 * CheckProperties runs, so a failed check leaves the object changed while the dialog stays open.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using LANNOLOR.ResultPresenter.ResultDataService.Interface;
using LANNOLOR.ResultPresenter.ResultTocControl.Interface;

namespace LANNOLOR.ResultPresenter.ResultTocControl
{
	public partial class TsFilePropertiesDialog : Form
	{
        #region "fields, constructor"

        /// <summary>
        /// False until Load has finished without an exception; both sync handlers return at once
        /// while it is false.
        /// </summary>
        private bool _loaded;
        private bool _synchronizingDate;
        /// <summary>
        /// The caller's object itself; OK and Show in Map (with map selection checked) act on it
        /// directly.
        /// </summary>
        private readonly TsFileProperties _fileProperties;

        public TsFilePropertiesDialog(TsFileProperties fileProperties)
        {
            _fileProperties = fileProperties;
			InitializeComponent();
            numericUpDownBegin.ValueChanged += numericUpDown_ValueChanged;
			numericUpDownEnd.ValueChanged += numericUpDown_ValueChanged;
			dateTimePickerBegin.ValueChanged += dateTimePickerInterval_ValueChanged;
			dateTimePickerEnd.ValueChanged += dateTimePickerInterval_ValueChanged;
			groupBoxElementSelection.Visible = false;
            // When culture format info is available, the pickers use the culture's short date plus
            // long time pattern instead of the fixed designer format, and the gray first/last time
            // labels are hidden.
            if (DateTimeFormatInfo.CurrentInfo != null)
            {
                dateTimePickerBegin.CustomFormat = string.Format("{0} {1}", DateTimeFormatInfo.CurrentInfo.ShortDatePattern,
                    DateTimeFormatInfo.CurrentInfo.LongTimePattern);
                dateTimePickerEnd.CustomFormat = dateTimePickerBegin.CustomFormat;
                labelFirstDT.Visible = false;
                labelLastDT.Visible = false;
            }
        }

        #endregion

        #region "Control events"

        /// <summary>
        /// Date picker changed: clamps it to the file's dates, then moves the step spinners to the
        /// matching steps and narrows each control's bounds to the other one.
        /// </summary>
        void dateTimePickerInterval_ValueChanged(object sender, EventArgs e)
        {
            var fromDateTimePicker = sender as DateTimePicker;
            if (_synchronizingDate || !_loaded || fromDateTimePicker == null) return;
            // check consistency between dateTimePickerBegin.Value and _fileProperties.DateTimes
            if (fromDateTimePicker.Value > _fileProperties.DateTimes.Last()) fromDateTimePicker.Value = _fileProperties.DateTimes.Last();
            if (fromDateTimePicker.Value < _fileProperties.DateTimes.First()) fromDateTimePicker.Value = _fileProperties.DateTimes.First();
            // If begin is now after end, the picker just edited gives way; moving begin past end
            // sets begin to end's value, and moving end before begin sets end to begin's value.
            if (dateTimePickerBegin.Value > dateTimePickerEnd.Value) fromDateTimePicker.Value = (Equals(dateTimePickerBegin, fromDateTimePicker)) ? dateTimePickerEnd.Value : dateTimePickerBegin.Value;
            // Assigning the spinners raises numericUpDown_ValueChanged, which sets both pickers to
            // the dates of these steps.
            numericUpDownBegin.Value = _fileProperties.GetPeeringStep(dateTimePickerBegin.Value);
            numericUpDownEnd.Value = _fileProperties.GetPeeringStep(dateTimePickerEnd.Value);
            dateTimePickerBegin.MaxDate = dateTimePickerEnd.Value;
            dateTimePickerEnd.MinDate = dateTimePickerBegin.Value;
            // With 10 steps, begin at 3 and end at 7, the begin spinner may go up to 7 and the end
            // spinner down to 3, so begin can never pass end.
            numericUpDownBegin.Maximum = numericUpDownEnd.Value;
            numericUpDownEnd.Minimum = numericUpDownBegin.Value;
        }

        /// <summary>
        /// Step spinner changed: moves both date pickers to the dates of the chosen steps.
        /// _synchronizingDate is set first so the picker ValueChanged events raised here return at
        /// once and do not write back into the spinners.
        /// </summary>
        void numericUpDown_ValueChanged(object sender, EventArgs e)
        {
            if (!_loaded) return;
            _synchronizingDate = true;
            // check consistence between _fileProperties.DateTimes (and EndDate) and SpinnerValues
            dateTimePickerBegin.Value = _fileProperties.GetPeeringDate((int)numericUpDownBegin.Value);
            dateTimePickerEnd.Value = _fileProperties.GetPeeringDate((int)numericUpDownEnd.Value);
            dateTimePickerBegin.MaxDate = dateTimePickerEnd.Value;
            dateTimePickerEnd.MinDate = dateTimePickerBegin.Value;
            numericUpDownBegin.Maximum = numericUpDownEnd.Value;
            numericUpDownEnd.Minimum = numericUpDownBegin.Value;
            _synchronizingDate = false;
        }

        /// <summary>
        /// Order matters: the selection and time controls are filled before _loaded is set, so the
        /// value assignments in SetupTimeInfo do not trigger the sync handlers. On an exception
        /// only the message is shown, and _loaded stays false, leaving the sync handlers inactive.
        /// </summary>
        private void TsFilePropertiesDialog_Load(object sender, EventArgs e)
		{
		    try
		    {
		        labelFileName.Text = Path.GetFileName(_fileProperties.FilePath);
		        treeViewDataTypes2use.SetupTypeTree(_fileProperties.DataTypesContained);
		        SetSelectionInfo(_fileProperties);
		        SetupTimeInfo(_fileProperties);
		        chbUseMapSelection.CheckStateChanged +=
		            (s, ee) => cbbSelectionList.Enabled = !chbUseMapSelection.Checked;
		        cbbSelectionList.Enabled = !chbUseMapSelection.Checked;
		        _loaded = true;
		    }
		    catch (Exception ex)
		    {
		        MessageBox.Show(ex.Message);
		    }
		}

        #endregion
        
        #region "Setup Ui"
        /// <summary>
        /// Index 0 of the list is an empty entry meaning no named selection; SaveUi2Data treats
        /// SelectedIndex above 0 as a chosen selection. The map checkbox is ticked only when
        /// element selection is on and no hint ID is stored.
        /// </summary>
        public void SetSelectionInfo(TsFileProperties fileProperties)
        {
            var lst = new List<string>();
            SelectionService.Instance.OnGetSelectionIDs(lst);
            lst.Insert(0, string.Empty);
            cbbSelectionList.DataSource = lst;
            cbbSelectionList.SelectedItem = fileProperties.HintSelectionID;
            chbUseMapSelection.Checked = fileProperties.UseElementSlection && string.IsNullOrEmpty(fileProperties.HintSelectionID);
        }
        
        /// <summary>
        /// DateTimes must hold at least one entry, since First() and DateTimes[maxTimeStep - 1]
        /// need it.
        /// </summary>
        protected void SetupTimeInfo(TsFileProperties fileProperties, bool fullTime = false)
        {
            var maxTimeStep = fileProperties.DateTimes.Count;
            // Bounds are reset to the full range before any value is assigned, so limits narrowed
            // earlier by the sync handlers cannot reject the new values; with 24 dates every
            // spinner spans 1 to 24.
            numericUpDownStep.Minimum = 1;
            numericUpDownStep.Maximum = maxTimeStep;
            numericUpDownBegin.Minimum = 1;
            numericUpDownEnd.Minimum = 1;
            numericUpDownBegin.Maximum = maxTimeStep;
            numericUpDownEnd.Maximum = maxTimeStep;
            // With fullTime the window becomes step 1 to the last step and the pickers are not set
            // here; after load, the spinner change moves them.
            numericUpDownBegin.Value = (fullTime ? 1 : fileProperties.FirstTimeStep);
            numericUpDownEnd.Value = (fullTime ? maxTimeStep : fileProperties.LastTimeStep);
            if (!fullTime)
            {
                dateTimePickerBegin.Value = fileProperties.BeginDate;
                dateTimePickerEnd.Value = fileProperties.EndDate;
            }
            numericUpDownStep.Value = fileProperties.TimeStep;
            dateTimePickerBegin.MinDate = fileProperties.DateTimes.First();
            dateTimePickerEnd.MaxDate = fileProperties.DateTimes.Last();
            var firstDt = fileProperties.DateTimes[0];
	        var lastDt = fileProperties.DateTimes[maxTimeStep - 1];
	        labelFirstDT.Text = string.Format("Start time:\n{0}", firstDt);
	        labelLastDT.Text = string.Format("End time:\n{0}", lastDt);
        }

        #endregion
        
        #region "Button actions"

        /// <summary>
        /// Closes without writing any control back into _fileProperties.
        /// </summary>
        private void buttonCancel_Click(object sender, EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
			Close();
		}

		private void buttonOk_Click(object sender, EventArgs e)
		{
			SaveUi2Data(_fileProperties);
            if (CheckProperties(_fileProperties))
            {
                DialogResult = DialogResult.OK;
                Close();
            }
		}
        
        bool CheckProperties(TsFileProperties fProp)
        {
            var dataTypesContained = fProp.DataTypesContained;
            // The second if is the body of the first: only EqTable and HD files need at least one
            // checked data type in the Hydraulic group; every other type passes.
            if ((fProp.TsType == TsFileType.EqTable) ||(fProp.TsType == TsFileType.HD))
            if (!dataTypesContained.Any(i => i.Value && i.Key.TypeGroup == TsItemSet.Group.Hydraulic))
            {
                MessageBox.Show(this,
                    Properties.Resources.TsFilePropertiesDialog_CheckProperties_select_at_least_one_item_from_Hydraulic,
                    Properties.Resources.TsFilePropertiesDialog_CheckProperties_Error,
                    MessageBoxButtons.OK);
                return false;
            }

            return true;
        }

        void SaveUi2Data(TsFileProperties fProp)
        {
            // A null HintSelectionID stands for the current map selection; otherwise the chosen
            // list entry is used, and the resolved selection is fetched from SelectionService and
            // stored.
            fProp.UseElementSlection = chbUseMapSelection.Checked || cbbSelectionList.SelectedIndex > 0;
            if (fProp.UseElementSlection)
            {
                fProp.UseElementSlection = true;
                fProp.HintSelectionID = chbUseMapSelection.Checked ? null : cbbSelectionList.SelectedItem.ToString();
                var selectionData = new SelectionData(fProp.HintSelectionID, null);
                SelectionService.Instance.OnGetSelection(selectionData);
                fProp.Selection = selectionData.Data;
            }
            // Begin's Minimum and End's Maximum are only ever set in SetupTimeInfo, so they stay
            // at 1 and the step count; with 24 steps, begin 1, end 24 and step 1 give full time.
            fProp.UseFullTime = 
                (numericUpDownStep.Value == numericUpDownStep.Minimum)
                && (numericUpDownEnd.Value == numericUpDownEnd.Maximum)
                && (numericUpDownBegin.Value == numericUpDownBegin.Minimum);
            var dts = fProp.DateTimes;
            fProp.FirstTimeStep = (int)numericUpDownBegin.Value;
            fProp.LastTimeStep = (int)numericUpDownEnd.Value;
            // At the first or last step the date is taken from DateTimes itself rather than from
            // the picker.
            fProp.BeginDate = (fProp.FirstTimeStep == 1) ? dts.First() : dateTimePickerBegin.Value; 
            fProp.EndDate = (fProp.LastTimeStep == dts.Count) ? dts.Last() :dateTimePickerEnd.Value;
            fProp.TimeStep = (int)numericUpDownStep.Value;
            treeViewDataTypes2use.Save2Data(fProp.DataTypesContained);
        }

        private void buttonShowInMap_Click(object sender, EventArgs e)
        {
            var fProps = _fileProperties;
            if (!chbUseMapSelection.Checked)
            {
                // Without map selection, the selection is worked out in a throwaway object with the
                // file's dates, so _fileProperties is left unchanged until OK.
                fProps = new TsFileProperties { DateTimes = _fileProperties.DateTimes };
                SaveUi2Data(fProps);
            }
            // With map selection checked, fProps is _fileProperties and whatever Selection it last
            // stored is shown.
            var selectionData = new SelectionData(null, fProps.Selection);
            SelectionService.Instance.OnShowSelection(selectionData);
        }

        private void buttonFullTime_Click(object sender, EventArgs e)
        {
            // Also resets the step spinner to the stored TimeStep rather than to 1.
            SetupTimeInfo(_fileProperties, true);
        }
        #endregion
	}
}
