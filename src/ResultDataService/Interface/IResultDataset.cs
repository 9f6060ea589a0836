using System;
using System.Collections.Generic;

namespace LANNOLOR.ResultPresenter.ResultDataService.Interface
{
    /// <summary>
    /// One result file as the results server holds it.
    /// </summary>
    public interface IResultDataset
    {
        string FilePath { get; }

        IList<TsItemSet> GetTsItemSet();

        /// <summary>
        /// all: every step of the file; otherwise the steps left by the filter.
        /// </summary>
        IList<DateTime> GetDateTimes(bool all);

        /// <summary>
        /// DateTime.MaxValue as begin means from the first step; a step interval of 0 means every
        /// step.
        /// </summary>
        void SetTsFilter(DateTime begin, DateTime end, int stepInterval, IList<TsItemSet> itemSets);
    }

    /// <summary>
    /// One time series: an element's values of an item set in a file.
    /// </summary>
    public class TsDataId
    {
        public TsFileProperties TsFile { get; set; }

        public TsItemSet ItemSet { get; set; }

        public string ElementId { get; set; }
    }
}
