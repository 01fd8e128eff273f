/*
 * Compiles the cycle box's TextChanged handler from Preferences.Network.cs beside fields named as
 * the handler expects, then types three texts in turn and checks which cycle is kept.
 */
using Xunit;

namespace TeamTelemetry.Tests
{
    // The stream overlay's cycle box (Preferences): what is typed is taken as the cycle the packet counter is divided by.
    public class StreamLabsCycleTests
    {
        private const string Members = @"
            public class TextBox { public string Text; }
            public class TextChangedEventArgs { }
            public class Settings { public int pStreamLabsCycle = 900; }
            public static class MessageBox { public static void Show(string text) { } }
            Settings MainWindow = new Settings();
            TextBox tb_streamLabsCycle = new TextBox();";

        [Fact]
        public void TypedCycleKeepsTheLastNumberAboveZero()
        {
            var probe = SourceMethod.Compile(SourceMethod.Cut("Preferences.Network.cs", "tb_streamLabsCycle_TextChanged") + Members, "System");
            // "12" sets the cycle. "12a" is no number and "0" is not above zero, so neither may
            // replace 12.
            foreach (string typed in new[] { "12", "12a", "0" })
            {
                ((dynamic)probe["tb_streamLabsCycle"]).Text = typed;
                probe.Call("tb_streamLabsCycle_TextChanged", null, null);
            }
            Assert.Equal(12, ((dynamic)probe["MainWindow"]).pStreamLabsCycle);
        }
    }
}
