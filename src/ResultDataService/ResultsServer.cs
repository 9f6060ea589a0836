using System.Collections.Generic;
using LANNOLOR.ResultPresenter.ResultDataService.Interface;

namespace LANNOLOR.ResultPresenter.ResultDataService
{
    /// <summary>
    /// The loaded result datasets, by file path.
    /// </summary>
    public class ResultDatasetContainer : Dictionary<string, IResultDataset>
    {
    }

    /// <summary>
    /// Serves the loaded result datasets to the panels of the viewer.
    /// </summary>
    public class ResultsServer
    {
        private readonly ResultDatasetContainer _container;

        public ResultsServer(ResultDatasetContainer container)
        {
            _container = container;
        }

        /// <summary>
        /// A dataset for a path already held replaces the earlier one.
        /// </summary>
        public void Add(IResultDataset dataset)
        {
            _container[dataset.FilePath] = dataset;
        }

        public bool Exists(string filePath)
        {
            return _container.ContainsKey(filePath);
        }

        public IResultDataset Get(string filePath)
        {
            return _container[filePath];
        }

        public void Remove(string filePath)
        {
            _container.Remove(filePath);
        }
    }
}
