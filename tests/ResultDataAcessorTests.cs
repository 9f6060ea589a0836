/*
 * Checks how ResultDataAcessor opens, filters and reloads result files written by TestFiles. Both
 * file kinds are written with the same text, so one theory checks type, times, step range, item
 * sets, elements and dependencies for each. Filtering is checked on the dataset the results server
 * holds, and reloading on properties whose checks were changed first.
 */
using System;
using System.IO;
using System.Linq;
using LANNOLOR.ResultPresenter.ResultDataService.Interface;
using Xunit;

namespace LANNOLOR.ResultPresenter.ResultTocControl.Tests
{
    public class ResultDataAcessorTests
    {
        [Theory]
        [InlineData(".res1d", TsFileType.Res1D)]
        [InlineData(".dfs0", TsFileType.Dfs0)]
        public void OpeningAFileGivesItsStepsAndItemSetsAllChecked(string extension, TsFileType type)
        {
            var file = TestFiles.Write(extension, 4);

            var properties = ResultDataAcessor.Instance.OpenResultFile(file);

            Assert.Equal(type, properties.TsType);
            // Four hourly steps run from hour 0 to hour 3; step numbers are 1-based, so the range
            // is 1 to 4.
            Assert.Equal(new DateTime(2024, 1, 1, 3, 0, 0), properties.DateTimes.Last());
            Assert.Equal(4, properties.DateTimes.Count);
            Assert.Equal(new[] { 1, 4 }, new[] { properties.FirstTimeStep, properties.LastTimeStep });
            // Item sets keep the order of the file's item lines, and every one starts checked.
            Assert.Equal(new[] { "Discharge", "FlowVelocity", "WaterLevel" }, properties.DataTypesContained.Keys.Select(k => k.Id));
            Assert.True(properties.DataTypesContained.Values.All(used => used));
            var waterLevel = properties.DataTypesContained.Keys.Single(k => k.Id == "WaterLevel");
            Assert.Equal(new[] { "N1", "N2" }, waterLevel.ElementIds);
            // The fifth field of the FlowVelocity item line names Discharge as its dependency.
            Assert.Equal("Discharge", properties.DataTypesContained.Keys.Single(k => k.Id == "FlowVelocity").Dependency.Single().Id);
        }

        [Fact]
        public void AMissingFileOrAnUnknownExtensionGivesNull()
        {
            // The .txt path sits in the new folder, and an empty file there is enough; the .res1d
            // path in the temp folder is expected not to exist.
            var unknown = Path.ChangeExtension(TestFiles.Write(".res1d", 2), ".txt");
            File.WriteAllText(unknown, string.Empty);

            Assert.Null(ResultDataAcessor.Instance.OpenResultFile(unknown));
            Assert.Null(ResultDataAcessor.Instance.OpenResultFile(Path.Combine(Path.GetTempPath(), "missing.res1d")));
        }

        [Fact]
        public void ApplyFilterKeepsTheChosenPeriodAndEveryNthStep()
        {
            var file = TestFiles.Write(".res1d", 10);
            var properties = ResultDataAcessor.Instance.OpenResultFile(file);
            properties.UseFullTime = false;
            // Steps 3 to 8 are hours 2 to 7, with BeginDate and EndDate at the matching 0-based
            // indexes 2 and 7. Taking every second step from step 3 keeps steps 3, 5 and 7, which
            // are hours 2, 4 and 6.
            properties.FirstTimeStep = 3;
            properties.LastTimeStep = 8;
            properties.BeginDate = properties.DateTimes[2];
            properties.EndDate = properties.DateTimes[7];
            properties.TimeStep = 2;

            ResultDataAcessor.Instance.ApplyFilter(properties);

            Assert.Equal(new[] { 2, 4, 6 }, TestFiles.Dataset(file).GetDateTimes(false).Select(dt => dt.Hour));
            // GetDateTimes(true) still gives all ten times, so the filter leaves the full time
            // list in place.
            Assert.Equal(10, TestFiles.Dataset(file).GetDateTimes(true).Count);
        }

        [Fact]
        public void ReloadFileTakesTheNewStepsAndKeepsUncheckedItems()
        {
            var file = TestFiles.Write(".res1d", 4);
            var properties = ResultDataAcessor.Instance.OpenResultFile(file);
            // WaterLevel is unchecked before the reload so the test can see that this check
            // survives.
            properties.DataTypesContained[properties.DataTypesContained.Keys.Single(k => k.Id == "WaterLevel")] = false;
            TestFiles.Rewrite(file, 6);

            // ReloadFile reads the six-step file into the same properties object and returns true.
            Assert.True(ResultDataAcessor.Instance.ReloadFile(properties));

            Assert.Equal(6, properties.DateTimes.Count);
            Assert.Equal(6, properties.LastTimeStep);
            Assert.False(properties.DataTypesContained.Single(d => d.Key.Id == "WaterLevel").Value);
            Assert.True(properties.DataTypesContained.Single(d => d.Key.Id == "Discharge").Value);
            // The keys become the reloaded dataset's own item sets, while their checks carry over
            // from the old keys.
            Assert.Same(TestFiles.Dataset(file).GetTsItemSet().First(), properties.DataTypesContained.Keys.First());
        }
    }
}
