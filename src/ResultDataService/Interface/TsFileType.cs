namespace LANNOLOR.ResultPresenter.ResultDataService.Interface
{
    /// <summary>
    /// The kind of a result file. A .res1d file is a multi-line (profile) result and a .dfs0 file
    /// a time series, so those names share a value.
    /// </summary>
    public enum TsFileType
    {
        TimeSeries = 0,
        MultiLineResult = 1,
        Profile = MultiLineResult,
        ProfileUsRs = 2,
        EqTable = 3,
        HD = 4,
        Res1D = MultiLineResult,
        Dfs0 = TimeSeries
    }

    /// <summary>
    /// How a result-map layer takes the values of its item.
    /// </summary>
    public enum LayerDataMode
    {
        ValueOnAll,
        ValueOnMin,
        ValueOnMax,
        ValueOnAverage,
        ValueOnTimeStep
    }
}
