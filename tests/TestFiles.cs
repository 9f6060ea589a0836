using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace LANNOLOR.ResultPresenter.ResultTocControl.Tests
{
    /// <summary>
    /// Writes stand-in result files into a new temporary folder.
    /// </summary>
    internal static class TestFiles
    {
        public static string Write(string extension, int steps, double offset = 0)
        {
            var folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            var file = Path.Combine(folder, "result" + extension);
            var lines = new List<string>
            {
                "item\tReach\tDischarge\tHydraulic",
                "item\tReach\tFlowVelocity\tHydraulic\tDischarge",
                "item\tNode\tWaterLevel\tHydraulic",
                "time\tReach:Discharge:R1\tReach:FlowVelocity:R1\tNode:WaterLevel:N1\tNode:WaterLevel:N2"
            };
            for (var i = 0; i < steps; i++)
                lines.Add(string.Format("2024-01-01 {0:00}:00:00\t{1}\t{2}\t{3}\t{4}", i, i + offset, 2 * i + offset, 10 + i, 20 + i));
            File.WriteAllLines(file, lines);
            return file;
        }
    }
}
