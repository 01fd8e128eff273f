using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using Xunit;

namespace TeamTelemetry.Tests
{
    // The race timing table: each column of RaceTimeTable.xaml shows a RaceData property that MainWindow.cs fills where it builds the rows.
    public class RaceTimeTableTests
    {
        [Fact]
        public void EveryColumnShowsAPropertyTheRowsFill()
        {
            string src = Path.Combine(SourceText.Root(), "src");
            var columns = XDocument.Load(Path.Combine(src, "RaceTimeTable.xaml")).Descendants().Where(e => e.Name.LocalName == "GridViewColumn").ToList();
            string rowClass = File.ReadAllText(Path.Combine(src, "RaceData.cs"));
            string rowBuilder = File.ReadAllText(Path.Combine(src, "MainWindow.cs"));

            Assert.Equal(7, columns.Count);
            foreach (XElement column in columns)
            {
                Match binding = Regex.Match(column.ToString(), "\\{Binding (\\w+)\\}");
                Assert.True(binding.Success, column.Attribute("Header").Value + " shows no row property");
                string property = binding.Groups[1].Value;
                Assert.Matches("public \\w+ " + property + " \\{ get; set; \\}", rowClass);
                Assert.Matches("\\b" + property + " = ", rowBuilder);
            }
        }
    }
}
