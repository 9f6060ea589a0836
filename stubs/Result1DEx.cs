// Stand-in for the comparison helpers of the outside 1D result library, which cannot be had here.
// It compares and writes the stand-in result files described in ResultDatasetFile.cs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using LANNOLOR.ResultPresenter.ResultDataService;
using LANNOLOR.ResultPresenter.ResultDataService.Interface;

namespace LANNOLOR.Mike1D.Generic
{
    public static class Result1DEx
    {
        public enum LogType
        {
            Normal,
            Warning
        }

        public class LogMessage
        {
            public LogType LogType { get; set; }

            public string Message { get; set; }
        }

        /// <summary>
        /// The path itself when no file has it, else the first free "name (n).ext".
        /// </summary>
        public static string CreateUniqueFileName(string filePath)
        {
            var result = filePath;
            for (var n = 1; File.Exists(result); n++)
            {
                result = Path.Combine(Path.GetDirectoryName(filePath) ?? string.Empty,
                    string.Format("{0} ({1}){2}", Path.GetFileNameWithoutExtension(filePath), n, Path.GetExtension(filePath)));
            }
            return result;
        }

        public static void WriteLog(string logFile, LogMessage message)
        {
            File.AppendAllText(logFile, string.Format("{0}\t{1}{2}", message.LogType, message.Message, Environment.NewLine));
        }

        /// <summary>
        /// Writes resultFile with file 1 minus file 2 for the given data types and every element
        /// found in both, over count steps read from start1 and start2, with timeSteps as its time
        /// axis. What cannot be compared goes to the log.
        /// </summary>
        public static void CompareResults(ResultDatasetRes1D resultFile1, ResultDatasetRes1D resultFile2, int start1, int start2, int count,
            string resultFile, string logFile, IList<TsItemSet> dataTypes, IList<DateTime> timeSteps)
        {
            var itemSets = new List<TsItemSet>();
            var columns = new List<KeyValuePair<string, IList<double>>>();
            foreach (var dataType in dataTypes)
            {
                var itemSet1 = resultFile1.GetTsItemSet().FirstOrDefault(dataType.Equal2D);
                var itemSet2 = resultFile2.GetTsItemSet().FirstOrDefault(dataType.Equal2D);
                if (itemSet1 == null || itemSet2 == null)
                {
                    WriteLog(logFile, new LogMessage { LogType = LogType.Warning, Message = string.Format("{0} ({1}) is not in both files", dataType.Id, dataType.NetType) });
                    continue;
                }
                var itemSet = new TsItemSet { Id = itemSet1.Id, NetType = itemSet1.NetType, TypeGroup = itemSet1.TypeGroup };
                itemSets.Add(itemSet);
                foreach (var elementId in itemSet1.ElementIds.Union(itemSet2.ElementIds))
                {
                    var values1 = resultFile1.GetValues(itemSet1, elementId);
                    var values2 = resultFile2.GetValues(itemSet2, elementId);
                    if (values1 == null || values2 == null)
                    {
                        WriteLog(logFile, new LogMessage { LogType = LogType.Warning, Message = string.Format("{0} {1} is only in file {2}", dataType.Id, elementId, values1 != null ? 1 : 2) });
                        continue;
                    }
                    IList<double> difference = Enumerable.Range(0, count).Select(i => values1[start1 + i] - values2[start2 + i]).ToList();
                    columns.Add(new KeyValuePair<string, IList<double>>(ResultDatasetFile.ColumnName(itemSet, elementId), difference));
                }
            }
            ResultDatasetFile.Write(resultFile, itemSets, timeSteps, columns);
        }
    }
}
