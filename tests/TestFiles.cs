using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using LANNOLOR.ResultPresenter.ResultDataService;
using LANNOLOR.ResultPresenter.ResultDataService.Interface;

namespace LANNOLOR.ResultPresenter.ResultTocControl.Tests
{
    /// <summary>
    /// Writes stand-in result files and finds the datasets the results server holds.
    /// </summary>
    internal static class TestFiles
    {
        /// <summary>
        /// A new file in a new temporary folder: Discharge and FlowVelocity (derived from
        /// Discharge) on reach R1, WaterLevel on nodes N1 and N2, one step an hour.
        /// </summary>
        public static string Write(string extension, int steps, double offset = 0)
        {
            var folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return Rewrite(Path.Combine(folder, "result" + extension), steps, offset);
        }

        /// <summary>
        /// Discharge is the step number plus offset, FlowVelocity twice that, WaterLevel 10 or 20
        /// plus the step number.
        /// </summary>
        public static string Rewrite(string file, int steps, double offset = 0)
        {
            var lines = new List<string>
            {
                "item\tReach\tDischarge\tHydraulic",
                "item\tReach\tFlowVelocity\tHydraulic\tDischarge",
                "item\tNode\tWaterLevel\tHydraulic",
                "time\tReach:Discharge:R1\tReach:FlowVelocity:R1\tNode:WaterLevel:N1\tNode:WaterLevel:N2"
            };
            for (var i = 0; i < steps; i++)
                lines.Add(string.Format("2024-01-01 {0:00}:00:00\t{1}\t{2}\t{3}\t{4}", i, i + offset, 2 * (i + offset), 10 + i, 20 + i));
            File.WriteAllLines(file, lines);
            return file;
        }

        public static ResultsServer Server
        {
            get
            {
                var acessor = ResultDataAcessor.Instance;
                return (ResultsServer)typeof(ResultDataAcessor).GetField("_tsDataServer", BindingFlags.NonPublic | BindingFlags.Static).GetValue(acessor);
            }
        }

        public static IResultDataset Dataset(string file)
        {
            return Server.Get(file);
        }
    }
}
