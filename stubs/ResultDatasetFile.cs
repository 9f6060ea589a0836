// Stand-in for the result-file readers of the outside result libraries, which cannot be had here.
// Every stand-in result file (.res1d, .prf, .crf, .dfs0) is one tab-separated text layout:
//
//   item   <element kind>   <quantity id>   <group>   [<quantity ids it is derived from>...]
//   time   <kind>:<quantity id>:<element id>   ...one column per element and quantity
//   yyyy-MM-dd HH:mm:ss   <value>   ...one line per time step, one value per column
//
// Element kinds are NetElementType names, groups TsItemSet.Group names; values use the invariant
// culture. An item's elements are the columns that name its kind and quantity.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using LANNOLOR.ResultPresenter.ResultDataService.Interface;

namespace LANNOLOR.ResultPresenter.ResultDataService
{
    /// <summary>
    /// Reads a stand-in result file whole, and filters its steps as the viewer asks.
    /// </summary>
    public abstract class ResultDatasetFile : IResultDataset
    {
        private const string DateFormat = "yyyy-MM-dd HH:mm:ss";
        private readonly List<TsItemSet> _itemSets = new List<TsItemSet>();
        private readonly List<DateTime> _dateTimes = new List<DateTime>();
        private readonly Dictionary<string, List<double>> _values = new Dictionary<string, List<double>>();
        private IList<DateTime> _filteredDateTimes;

        protected ResultDatasetFile(string filePath)
        {
            FilePath = filePath;
            var columns = new List<string>();
            foreach (var line in File.ReadAllLines(filePath).Where(l => l.Trim().Length > 0))
            {
                var parts = line.Split('\t');
                if (parts[0] == "item")
                {
                    var netType = (NetElementType)Enum.Parse(typeof(NetElementType), parts[1]);
                    var itemSet = new TsItemSet
                    {
                        NetType = netType,
                        Id = parts[2],
                        TypeGroup = (TsItemSet.Group)Enum.Parse(typeof(TsItemSet.Group), parts[3])
                    };
                    foreach (var dependency in parts.Skip(4))
                        itemSet.Dependency.Add(_itemSets.First(i => i.Id == dependency && i.NetType == netType));
                    _itemSets.Add(itemSet);
                }
                else if (parts[0] == "time")
                {
                    columns = parts.Skip(1).ToList();
                    foreach (var column in columns)
                    {
                        var names = column.Split(new[] { ':' }, 3);
                        var itemSet = _itemSets.First(i => i.NetType.ToString() == names[0] && i.Id == names[1]);
                        itemSet.ElementIds.Add(names[2]);
                        _values.Add(column, new List<double>());
                    }
                }
                else
                {
                    if (parts.Length != columns.Count + 1)
                        throw new FormatException(string.Format("{0}: a time step needs one value per column.", filePath));
                    _dateTimes.Add(DateTime.ParseExact(parts[0], DateFormat, CultureInfo.InvariantCulture));
                    for (var i = 0; i < columns.Count; i++)
                        _values[columns[i]].Add(double.Parse(parts[i + 1], CultureInfo.InvariantCulture));
                }
            }
        }

        public string FilePath { get; private set; }

        public IList<TsItemSet> GetTsItemSet()
        {
            return _itemSets;
        }

        public IList<DateTime> GetDateTimes(bool all)
        {
            return all || _filteredDateTimes == null ? _dateTimes : _filteredDateTimes;
        }

        /// <summary>
        /// Keeps the steps from begin to end, every stepInterval-th of them. The stand-in keeps the
        /// values of every item set.
        /// </summary>
        public void SetTsFilter(DateTime begin, DateTime end, int stepInterval, IList<TsItemSet> itemSets)
        {
            var interval = Math.Max(1, stepInterval);
            _filteredDateTimes = _dateTimes
                .Where(dt => (begin == DateTime.MaxValue || dt >= begin) && dt <= end)
                .Where((dt, i) => i % interval == 0)
                .ToList();
        }

        /// <summary>
        /// An element's values of an item set at every step; null when the file has none.
        /// </summary>
        public IList<double> GetValues(TsItemSet itemSet, string elementId)
        {
            List<double> values;
            return _values.TryGetValue(ColumnName(itemSet, elementId), out values) ? values : null;
        }

        public static string ColumnName(TsItemSet itemSet, string elementId)
        {
            return string.Format("{0}:{1}:{2}", itemSet.NetType, itemSet.Id, elementId);
        }

        /// <summary>
        /// Writes a file in the layout above; columns are named by ColumnName.
        /// </summary>
        public static void Write(string filePath, IEnumerable<TsItemSet> itemSets, IList<DateTime> dateTimes, IList<KeyValuePair<string, IList<double>>> columns)
        {
            var lines = itemSets.Select(i => string.Join("\t", new[] { "item", i.NetType.ToString(), i.Id, i.TypeGroup.ToString() }.Concat(i.Dependency.Select(d => d.Id)))).ToList();
            lines.Add(string.Join("\t", new[] { "time" }.Concat(columns.Select(c => c.Key))));
            for (var step = 0; step < dateTimes.Count; step++)
            {
                var values = columns.Select(c => c.Value[step].ToString("R", CultureInfo.InvariantCulture));
                lines.Add(string.Join("\t", new[] { dateTimes[step].ToString(DateFormat, CultureInfo.InvariantCulture) }.Concat(values)));
            }
            File.WriteAllLines(filePath, lines);
        }
    }

    /// <summary>
    /// Stand-in for the reader of .res1d, .prf and .crf result files; see ResultDatasetFile.
    /// </summary>
    public class ResultDatasetRes1D : ResultDatasetFile
    {
        public ResultDatasetRes1D(string filePath) : base(filePath)
        {
        }

        /// <summary>
        /// Every step the file holds.
        /// </summary>
        public IList<DateTime> GetDateTimesFromHeader()
        {
            return new List<DateTime>(GetDateTimes(true));
        }
    }

    /// <summary>
    /// Stand-in for the reader of .dfs0 time-series files; see ResultDatasetFile.
    /// </summary>
    public class ResultDatasetDfs0 : ResultDatasetFile
    {
        public ResultDatasetDfs0(string filePath) : base(filePath)
        {
        }
    }
}
