/*
 * Checks that CVersion.BuildDate is "Build: " plus today's or yesterday's short date in the
 * current culture, so a run just after midnight still passes.
 */
using System;
using IxbeLia.Tools.Version;
using Xunit;

namespace IxbeLia.Tests
{
    public class CVersionTests
    {
        [Fact]
        public void BuildDateIsTheDayOfTheBuild()
        {
            Assert.Contains(CVersion.BuildDate, new[]
            {
                "Build: " + DateTime.Today.ToShortDateString(),
                "Build: " + DateTime.Today.AddDays(-1).ToShortDateString()
            });
        }
    }
}
