/*
 * Defines the arguments the result-file panel sends with its events: the time series for a new
 * plot, the layers for a new result map, and a request to pick elements in the map, plus the layer
 * description itself.
 */
using System;
using System.Collections.Generic;
using LANNOLOR.ResultPresenter.ResultDataService.Interface;

namespace LANNOLOR.ResultPresenter.ResultTocControl.Interface
{
    public class NewTsPlotArgs : EventArgs
    {
        public NewTsPlotArgs(IList<TsDataId> tsIds)
        {
            TsIds = tsIds;
        }

        public IList<TsDataId> TsIds { get; private set; }
    }

    public class NewResultMapArgs : EventArgs
    {
        public NewResultMapArgs(IList<ResultMapLayer> layers)
        {
            Layers = layers;
        }

        public IList<ResultMapLayer> Layers { get; private set; }
    }

    /// <summary>
    /// Asks the map to let the user pick elements of ItemSet in TsFile; the picked time series go
    /// to PickedCallback.
    /// </summary>
    public class PickTsIdFromMapArg : EventArgs
    {
        public TsFileProperties TsFile { get; set; }

        public TsItemSet ItemSet { get; set; }

        /// <summary>
        /// Receives the ids picked in the map; MainForm answers it at once with the item set's
        /// first element.
        /// </summary>
        public Func<IList<TsDataId>, bool> PickedCallback { get; set; }
    }

    public class ResultMapLayer
    {
        public TsFileProperties File { get; set; }

        public TsItemSet Type { get; set; }

        public LayerDataMode Mode { get; set; }

        public string Alias { get; set; }

        public string SourceId { get; set; }
    }
}
