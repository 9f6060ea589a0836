/*
 * Holds the opened files and an optional preselected file and item, and serves the lists and
 * indices that a file, group and item picker needs. GetNetGroups caches every item the chosen file
 * flags as contained, along with their distinct groups. GetTsitemList then filters that cache by
 * group and caches the result. The index lookups read these caches, so they return -1 until those
 * calls have run. The derived presenter offers only time series and multi-line result files, drops
 * the SystemNode group, and turns the user's choices into a ResultMapLayer.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using LANNOLOR.ResultPresenter.ResultDataService.Interface;
using LANNOLOR.ResultPresenter.ResultTocControl.Interface;

namespace LANNOLOR.ResultPresenter.ResultTocControl
{
    public class TsItemAddPresenter
    {
        /// <summary>
        /// When true, GetNetGroups removes SystemNode from the groups it returns.
        /// </summary>
        protected bool ExcludeSystemItem;
        protected readonly IList<TsFileProperties> TSFilesOpened;
        private readonly TsFileProperties _tsFileSelected;
        private readonly TsItemSet _tsItemSelected;
        /// <summary>
        /// Set by GetTsitemList and searched by SelectedItemIndex.
        /// </summary>
        private IList<TsItemSet> _currentItems;
        /// <summary>
        /// Every item of the current file, set by GetNetGroups; null when no file is chosen.
        /// </summary>
        private IList<TsItemSet> _currentAllItems;
        private IList<NetElementGroup> _currentNetGroups;


        public TsItemAddPresenter(IList<TsFileProperties> tsFilesOpened, TsFileProperties tsFileSelected = null, TsItemSet tsItemSelected = null)
        {
            TSFilesOpened = tsFilesOpened;
            _tsFileSelected = tsFileSelected;
            _tsItemSelected = tsItemSelected;
        }

        /// <summary>
        /// Files are matched by FilePath, not by reference, in the list the dialog shows; returns -1
        /// when nothing was preselected or it is not listed.
        /// </summary>
        public int SelectedFileIndex()
        {
            if (_tsFileSelected != null)
            {
                // Calls the virtual list, so a derived filter is applied and the index matches the
                // list the dialog shows.
                var files = GetTsFileList();
                for (int i = 0; i < files.Count; i++)
                {
                    if (files[i].FilePath == _tsFileSelected.FilePath)
                        return i;
                }
            }
            return -1;
        }

        public int SelectedItemIndex()
        {
            if (_tsItemSelected != null && _currentItems != null)
            {
                for (int i = 0; i < _currentItems.Count; i++)
                {
                    // Items are matched by Id, not by reference.
                    if (_currentItems[i].Id == _tsItemSelected.Id)
                        return i;
                }
            }
            return -1;
        }

        public int SelectedGroupIndex()
        {
            if (_tsItemSelected != null && _currentNetGroups != null)
            {
                // Maps the preselected item's net type to its group; IndexOf gives -1 when that
                // group is absent, for example SystemNode after it is excluded.
                NetElementGroup g = NetElementTypeEx.GetNetGroup(_tsItemSelected.NetType);
                return _currentNetGroups.IndexOf(g);
            }
            return -1;
        }

        public virtual IList<TsFileProperties> GetTsFileList()
        {
            return TSFilesOpened;
        }

        public IList<NetElementGroup> GetNetGroups(TsFileProperties selectedFile)
        {
            // Keeps only keys whose value is true; for example, {A: true, B: false} yields [A].
            _currentAllItems = selectedFile != null
                                   ? selectedFile.DataTypesContained.Where(dt => dt.Value).Select(dt => dt.Key).ToList()
                                   : null;
            // Distinct keeps the order in which groups are first seen; with no file the result is
            // an empty list, not null, so Remove and IndexOf still have a list.
            _currentNetGroups = _currentAllItems != null
                                    ? _currentAllItems.Select(item => item.NetType.GetNetGroup()).Distinct().ToList()
                                    : new List<NetElementGroup>();
            if (ExcludeSystemItem)
            {
                // Distinct leaves at most one SystemNode, so a single Remove drops it.
                _currentNetGroups.Remove(NetElementGroup.SystemNode);
            }
            return _currentNetGroups;
        }

        public IList<TsItemSet> GetTsitemList(NetElementGroup g)
        {
            // Null if GetNetGroups has not yet cached items or no file was chosen.
            _currentItems = _currentAllItems != null ? _currentAllItems.Where(it => it.NetType.GetNetGroup() == g).ToList() : null;
            return _currentItems;
        }
    }

    public class DialogAddResultMapPresenter : TsItemAddPresenter
    {
        private ResultMapLayer _selected;

        public DialogAddResultMapPresenter(
            IList<TsFileProperties> tsFilesOpened,
            TsFileProperties tsFileSelected = null,
            TsItemSet tsItemSelected = null)
            : base(tsFilesOpened, tsFileSelected, tsItemSelected)
        {
            // Map layers never offer the SystemNode group.
            ExcludeSystemItem = true;
        }

        public override IList<TsFileProperties> GetTsFileList()
        {
            // Builds a new filtered list on each call.
            return TSFilesOpened.Where(tsFile => tsFile.TsType == TsFileType.TimeSeries || tsFile.TsType == TsFileType.MultiLineResult).ToList();
        }

        public ResultMapLayer GetSelected()
        {
            // A layer counts as chosen only when both the file and the item are set; the dialog
            // returns OK on this basis.
            if (_selected == null || _selected.File == null || _selected.Type == null)
            {
                return null;
            }

            return _selected;
        }

        public void SetSelected(
            TsFileProperties file,
            TsItemSet type,
            LayerDataMode mode = LayerDataMode.ValueOnAll,
            string alias = null)
        {
            // Each call replaces the previous choice, even when file or type is null.
            _selected = new ResultMapLayer { File = file, Type = type, Mode = mode, Alias = alias };
            if (file != null)
            {
                // SourceId is copied only from a real file, so it stays unset when the file is
                // null.
                _selected.SourceId = file.SourceId;
            }
        }
    }
}
