using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace TeamTelemetry.Tests
{
    // The program's SQL lives in WPF files that do not run here: the tests read it from the sources.
    internal static class SourceText
    {
        public static string Root()
        {
            string root = AppContext.BaseDirectory;
            while (!File.Exists(Path.Combine(root, "TeamTelemetry_F1_2021.sln")))
            {
                root = Path.GetDirectoryName(root.TrimEnd(Path.DirectorySeparatorChar)) ?? throw new DirectoryNotFoundException("repository root");
            }
            return root;
        }

        // The string (literals joined by +) that follows the first occurrence of marker in src/file.
        public static string StringAfter(string file, string marker)
        {
            string code = File.ReadAllText(Path.Combine(Root(), "src", file));
            int at = code.IndexOf(marker, StringComparison.Ordinal);
            Assert.True(at >= 0, marker + " not found in " + file);
            Match m = Regex.Match(code.Substring(at + marker.Length), "^[^\"]*?((?:\"(?:[^\"\\\\]|\\\\.)*\"\\s*\\+?\\s*)+)");
            return string.Concat(Regex.Matches(m.Groups[1].Value, "\"((?:[^\"\\\\]|\\\\.)*)\"").Select(l => l.Groups[1].Value));
        }
    }
}
