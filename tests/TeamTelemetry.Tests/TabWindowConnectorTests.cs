using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace TeamTelemetry.Tests
{
    // src/TabWindow.Connector.cs keeps TabWindow's connector by hand and the build drops the markup compiler's
    // TabWindow.g.cs, so nothing else checks that TabWindow.xaml still yields the same connection ids.
    public class TabWindowConnectorTests
    {
        [Fact]
        public void GeneratedConnectEqualsTabWindowConnector()
        {
            string root = AppContext.BaseDirectory;
            while (!File.Exists(Path.Combine(root, "src", "TabWindow.Connector.cs")))
            {
                root = Path.GetDirectoryName(root.TrimEnd(Path.DirectorySeparatorChar)) ?? throw new DirectoryNotFoundException("repository root");
            }
            // Written by the app build (MarkupCompilePass1); the newest one if there are several configurations.
            string generated = Directory.GetFiles(Path.Combine(root, "src", "obj"), "TabWindow.g.cs", SearchOption.AllDirectories)
                .OrderByDescending(File.GetLastWriteTimeUtc).First();

            Assert.Equal(Cases(File.ReadAllText(Path.Combine(root, "src", "TabWindow.Connector.cs"))), Cases(File.ReadAllText(generated)));
        }

        // One "id field type events" entry per case of IComponentConnector.Connect.
        private static List<string> Cases(string code)
        {
            code = code.Substring(code.IndexOf("IComponentConnector.Connect("));
            int styles = code.IndexOf("IStyleConnector.Connect(");
            if (styles > 0)
            {
                code = code.Substring(0, styles);
            }
            var cases = new List<string>();
            foreach (Match c in Regex.Matches(code, @"case (\d+):(.*?)return;", RegexOptions.Singleline))
            {
                string body = c.Groups[2].Value;
                string field = Regex.Match(body, @"this\.(\w+) = \(\([\w.]+\)\(target\)\);").Groups[1].Value;
                string type = Regex.Match(body, @"\(\(([\w.]+)\)\(target\)\)").Groups[1].Value;
                var events = Regex.Matches(body, @"\.(\w+) \+= new [\w.]+\(this\.(\w+)\)")
                    .Concat(Regex.Matches(body, @"AddHandler\(([\w.]+), new [\w.]+\(this\.(\w+)\)"))
                    .Select(m => m.Groups[1].Value + "=" + m.Groups[2].Value).OrderBy(e => e, StringComparer.Ordinal);
                cases.Add(c.Groups[1].Value + " " + field + " " + type + " " + string.Join(",", events));
            }
            return cases;
        }
    }
}
