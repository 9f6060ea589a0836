using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using LANNOLOR.ResultPresenter.ResultDataService;
using LANNOLOR.ResultPresenter.ResultDataService.Interface;
using LANNOLOR.ResultPresenter.ResultTocControl.Interface;
using LANNOLOR.Services;

namespace LANNOLOR.ResultPresenter.ResultTocControl
{
    /// <summary>
    /// Handle the ResultDataSerive by add result file into ResultDataSerive 
    /// </summary>
    class ResultDataAcessor
    {
        /// <summary>
        /// _tsDataServer is used to store all result data
        /// </summary>
        private static ResultsServer _tsDataServer;
        private static ResultDataAcessor _instance;

        private readonly IDictionary<string, IResultDataset> _cachedDs;

        /// <summary>
        /// The Instance
        /// </summary>
        public static ResultDataAcessor Instance
        {
            get
            {
                // Lazy creation without locking; the first call creates the instance.
                return _instance ?? (_instance = new ResultDataAcessor());
            }
        }

        private ResultDataAcessor()
        {
            // The server is static and is only created and registered with the service locator
            // once.
            if (_tsDataServer == null)
            {
                _tsDataServer = new ResultsServer(new ResultDatasetContainer());
                //--- Register Time series Service in Service Locator
                LANNOLOR.Services.ServiceLocator.Register(_tsDataServer, "ResultDataService.TsContainerService");
            }

            _cachedDs = new Dictionary<string, IResultDataset>();
        }

        private bool AddDsFromCache(string file)
        {
            if (!_cachedDs.ContainsKey(file))
                return false;

            // Any dataset already in the service under this path is removed before the cached one
            // is added, so the service never holds two datasets for one file.
            RemoveResultFile(file);
            _tsDataServer.Add(_cachedDs[file]);
            // After the move the cache no longer holds the file, so a second call returns false.
            _cachedDs.Remove(file);

            return true;
        }

        /// <summary>
        /// Release cached result dataset
        /// </summary>
        public void ReleaseCacheDs(string file)
        {
            if (_cachedDs.ContainsKey(file))
                _cachedDs.Remove(file);
        }

        /// <summary>
        /// Reload specific result file to container server after it has been modified.
        /// </summary>
        /// <param name="tsFile">New TsFileProperties containing new folder and file info.</param>
        public bool ReloadFile(TsFileProperties tsFile)
        {
            string file = tsFile.FilePath;

            // A cached dataset is preferred; the file is only reopened from disk when nothing is
            // cached for it.
            bool successfulLoaded = AddDsFromCache(file);

            if (!successfulLoaded)
            {
                var tsFileChanged = OpenResultFile(file);
                // Initilize is called even when OpenResultFile returned null, which happens for a
                // missing file or an unknown extension.
                tsFile.Initilize(tsFileChanged);
                successfulLoaded = tsFileChanged!=null;
            }
            ApplyFilter(tsFile);
           
            return successfulLoaded;
        }

        /// <summary>
        /// Move a cached result file into the Result data service and apply the time row filter.
        /// If the file does not exist in the service, do nothing and return directly.
        /// </summary>
        public void ApplyFilter(TsFileProperties tsProperties)
        {
            string file = tsProperties.FilePath;

            AddDsFromCache(file);
       
            // A file that is neither cached nor in the service is left unfiltered; nothing is
            // added here.
            if (!_tsDataServer.Exists(file)) //如果数据不存在,则不Add进去
                return;

            var ds = _tsDataServer.Get(file);
            // A step interval of 0 is passed when UseFullTime is set; otherwise the user's
            // TimeStep is used.
            int timeStepInterval = tsProperties.UseFullTime ? 0 : tsProperties.TimeStep;

            // if all derived items are checked, leave them out of the filter
            var valueIds =tsProperties.DataTypesContained
                .Where(tsItems => tsItems.Value)
                .Select(tsItems => tsItems.Key).ToList();
            var derivedValueIds = valueIds.GetDerived(false);
            // When every derived item is checked, all derived ids are dropped from the list. For
            // example, with 3 derived items all checked, none of them reaches SetTsFilter; with 2
            // of 3 checked, those 2 stay in the list.
            if (derivedValueIds.Count == tsProperties.DataTypesContained.Keys.GetDerived(false).Count)
            {
                foreach (var derivedValueId in derivedValueIds)
                {
                    valueIds.Remove(derivedValueId);        
                }
            }
            
            // With IsFromBeginToEnd set, DateTime.MaxValue is passed as the begin date in place of
            // BeginDate.
            ds.SetTsFilter(tsProperties.IsFromBeginToEnd ? DateTime.MaxValue : tsProperties.BeginDate
                , tsProperties.EndDate
                , timeStepInterval
                , valueIds);
        }

        /// <summary>
        /// 
        /// Update observer axes by value from result file. 
        /// </summary>
        /// <param name="fileList">List of modified result files.</param>
        public void UpdateAnimateAxes(IList<string> fileList) 
        {
            Dictionary<string, TsTimeAxis> axesDict = new Dictionary<string, TsTimeAxis>();
            foreach (var file in fileList)
            {
                // A file that is not animated or not loaded is skipped; the others still get
                // their axes.
                if (!AnimateService.Instance.AnimatedFiles.Contains(file) || !_tsDataServer.Exists(file))
                    continue;
                axesDict.Add(file, new TsTimeAxis { _tsDataServer.Get(file).GetDateTimes(false).ToList() });
            }

            AnimateService.Instance.OnApplyAxesChange(axesDict);
        }

        public void UpdateTimeAxes(TsFileProperties tsProperties)
        {
            string file = tsProperties.FilePath;

            if (!_tsDataServer.Exists(file)) 
                return;

            var ds = _tsDataServer.Get(file);
            var dts = ds.GetDateTimes(false);

             // DateTimes is only replaced when there are more than two time steps and the second
             // one is set.
             if (dts.Count>2 && dts[1] != default(DateTime))
                tsProperties.DateTimes = new List<DateTime>(ds.GetDateTimes(true));
        }

        /// <summary>
        /// Open or load the result file.
        /// </summary>
        /// <param name="add2DbImmediately">add to result data service immediately</param>
        public TsFileProperties OpenResultFile(string file,bool add2DbImmediately =true)
        {
            IResultDataset resultDataset = null;
            var properties = new TsFileProperties { FilePath = file };
            if (File.Exists(file))
            {
                // Extensions are matched case-insensitively; .res1d, .prf and .crf all load as
                // Res1D, and their times come from the file header.
                if (file.EndsWith(".res1d", true,CultureInfo.InvariantCulture) ||
                    file.EndsWith(".prf", true, CultureInfo.InvariantCulture) ||
                    file.EndsWith(".crf", true, CultureInfo.InvariantCulture))
                {
                    resultDataset = new ResultDatasetRes1D(file);
                    properties.TsType = TsFileType.Res1D;
                    properties.DateTimes = ((ResultDatasetRes1D)resultDataset).GetDateTimesFromHeader();
                }

                if (file.EndsWith(".dfs0", true, CultureInfo.InvariantCulture))
                {
                    resultDataset = new ResultDatasetDfs0(file);
                    properties.TsType = TsFileType.Dfs0;
                    properties.DateTimes = resultDataset.GetDateTimes(false);
                }
            }
            else return null;

            if (resultDataset==null) return null;
            properties.Initilize(null);
            // Every item set in the file starts out checked.
            properties.DataTypesContained.Clear();
            var tsItemSets = resultDataset.GetTsItemSet();
            foreach (var tsItemSet in tsItemSets)
            {
                properties.DataTypesContained.Add(tsItemSet, true);
            }
            if (add2DbImmediately)
            {
                // Replaces any dataset already loaded for the same path.
                RemoveResultFile(file);
                _tsDataServer.Add(resultDataset);
            }
            else
            {
                // A cached dataset for the same path is replaced, so the cache keeps at most one
                // entry per file.
                if (_cachedDs.ContainsKey(file))
                    _cachedDs.Remove(file);
                _cachedDs.Add(file, resultDataset);
            }

            return properties;
        }

        /// <summary>
        /// Remove specific result file from the Result data service.
        /// </summary>
        public void RemoveResultFile(string file)
        {
            if (_tsDataServer.Exists(file))
                _tsDataServer.Remove(file);
        }
    }
}
