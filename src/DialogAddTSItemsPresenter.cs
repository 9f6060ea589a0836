using System.Collections.Generic;
using System.Linq;

using LANNOLOR.ResultPresenter.ResultDataService.Interface;

namespace LANNOLOR.ResultPresenter.ResultTocControl
{
    /// <summary>
    /// Narrows from file to group to item as TsItemAddPresenter does, and keeps the time series of
    /// the elements chosen for a new TS plot.
    /// </summary>
    public class DialogAddTSItemsPresenter : TsItemAddPresenter
    {
        public DialogAddTSItemsPresenter(
            IList<TsFileProperties> tsFilesOpened,
            TsFileProperties tsFileSelected = null,
            TsItemSet tsItemSelected = null)
            : base(tsFilesOpened, tsFileSelected, tsItemSelected)
        {
            SelectedTsId = new List<TsDataId>();
        }

        /// <summary>
        /// One time series per chosen element; empty until SetSelected has a file and an item.
        /// </summary>
        public IList<TsDataId> SelectedTsId { get; private set; }

        public void SetSelected(TsFileProperties file, TsItemSet itemSet, IEnumerable<string> elementIds)
        {
            SelectedTsId = file != null && itemSet != null
                ? elementIds.Select(id => new TsDataId { TsFile = file, ItemSet = itemSet, ElementId = id }).ToList()
                : new List<TsDataId>();
        }
    }
}
