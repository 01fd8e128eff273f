/*
 * Checks from the sources alone that saving and loading settings agree. It collects each key the
 * loader compares with values[0], and each key passed to K( in Preferences.Save.cs. Both lists are
 * made distinct and sorted, and they must be equal.
 */
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace TeamTelemetry.Tests
{
    // The settings file: Preferences' Button_SaveSettings must write every key that LoadSettingsFromFile reads at the start.
    public class SettingsFileTests
    {
        [Fact]
        public void SaveWritesEveryKeyTheStartReads()
        {
            string src = Path.Combine(SourceText.Root(), "src");
            string loader = File.ReadAllText(Path.Combine(src, "MainWindow.xaml.cs"));
            // The loader is the text from LoadSettingsFromFile up to Datenbank_Laden, so key
            // comparisons elsewhere in MainWindow.xaml.cs are not counted.
            loader = loader.Substring(loader.IndexOf("void LoadSettingsFromFile"), loader.IndexOf("void Datenbank_Laden") - loader.IndexOf("void LoadSettingsFromFile"));
            var read = Regex.Matches(loader, "values\\[0\\] == \"(\\w+)\"").Select(m => m.Groups[1].Value).Distinct().OrderBy(k => k).ToList();
            var written = Regex.Matches(File.ReadAllText(Path.Combine(src, "Preferences.Save.cs")), "K\\(\"(\\w+)\"").Select(m => m.Groups[1].Value)
                .Distinct().OrderBy(k => k).ToList();

            // Without this, two empty lists from patterns that no longer match would still be
            // equal and pass.
            Assert.True(read.Count > 100);
            Assert.Equal(read, written);
        }
    }
}
