using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace LANNOLOR.ResultPresenter.ResultDataService.Interface
{
    /// <summary>
    /// The settings of one loaded result file: its steps, the period and step the user chose, and
    /// the data types in use. Steps are 1-based.
    /// </summary>
    public class TsFileProperties
    {
        public TsFileProperties()
        {
            DataTypesContained = new Dictionary<TsItemSet, bool>();
            DateTimes = new List<DateTime>();
            TimeStep = 1;
            UseFullTime = true;
        }

        public string FilePath { get; set; }

        public TsFileType TsType { get; set; }

        /// <summary>
        /// The key the results server holds the file's dataset under.
        /// </summary>
        public string SourceId
        {
            get { return FilePath; }
        }

        /// <summary>
        /// Every step of the file.
        /// </summary>
        public IList<DateTime> DateTimes { get; set; }

        public int FirstTimeStep { get; set; }

        public int LastTimeStep { get; set; }

        public DateTime BeginDate { get; set; }

        public DateTime EndDate { get; set; }

        /// <summary>
        /// Every n-th step is used.
        /// </summary>
        public int TimeStep { get; set; }

        public bool UseFullTime { get; set; }

        public bool IsFromBeginToEnd
        {
            get { return FirstTimeStep == 1 && LastTimeStep == DateTimes.Count; }
        }

        /// <summary>
        /// The file's item sets; true when used.
        /// </summary>
        public IDictionary<TsItemSet, bool> DataTypesContained { get; set; }

        public bool UseElementSlection { get; set; }

        public string HintSelectionID { get; set; }

        public IList<string> Selection { get; set; }

        public TsFileProperties GetClone()
        {
            var clone = (TsFileProperties)MemberwiseClone();
            clone.DateTimes = new List<DateTime>(DateTimes);
            clone.DataTypesContained = new Dictionary<TsItemSet, bool>(DataTypesContained);
            if (Selection != null)
                clone.Selection = new List<string>(Selection);
            return clone;
        }

        /// <summary>
        /// Takes the steps and item sets of the reopened file in source, keeping the used flag of
        /// the item sets it had before, then fits the chosen steps to DateTimes and sets the dates.
        /// A null source leaves steps and item sets as they are.
        /// </summary>
        public void Initilize(TsFileProperties source)
        {
            if (source != null)
            {
                TsType = source.TsType;
                DateTimes = source.DateTimes;
                var dataTypes = new Dictionary<TsItemSet, bool>();
                foreach (var dataType in source.DataTypesContained)
                {
                    var old = DataTypesContained.Keys.FirstOrDefault(k => k.Equal2D(dataType.Key));
                    dataTypes.Add(dataType.Key, old != null ? DataTypesContained[old] : dataType.Value);
                }
                DataTypesContained = dataTypes;
            }

            var count = DateTimes.Count;
            if (count == 0) return;
            if (UseFullTime || FirstTimeStep < 1 || FirstTimeStep > count)
                FirstTimeStep = 1;
            if (UseFullTime || LastTimeStep < FirstTimeStep || LastTimeStep > count)
                LastTimeStep = count;
            if (TimeStep < 1)
                TimeStep = 1;
            BeginDate = DateTimes[FirstTimeStep - 1];
            EndDate = DateTimes[LastTimeStep - 1];
        }

        /// <summary>
        /// The step whose date is nearest the given one.
        /// </summary>
        public int GetPeeringStep(DateTime dateTime)
        {
            var step = 1;
            for (var i = 1; i < DateTimes.Count; i++)
            {
                if (Math.Abs((DateTimes[i] - dateTime).Ticks) < Math.Abs((DateTimes[step - 1] - dateTime).Ticks))
                    step = i + 1;
            }
            return step;
        }

        public DateTime GetPeeringDate(int step)
        {
            return DateTimes[Math.Max(1, Math.Min(step, DateTimes.Count)) - 1];
        }

        public override string ToString()
        {
            return Path.GetFileName(FilePath);
        }
    }
}
