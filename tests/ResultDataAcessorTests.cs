using System;
using System.IO;
using System.Linq;
using Xunit;

namespace LANNOLOR.ResultPresenter.ResultTocControl.Tests
{
    public class ResultDataAcessorTests
    {
        [Fact]
        public void OpeningARes1DFileGivesItsStepsAndItemSets()
        {
            var file = TestFiles.Write(".res1d", 4);
            var properties = ResultDataAcessor.Instance.OpenResultFile(file);
            Assert.Equal(4, properties.DateTimes.Count);
        }
    }
}
