using Xunit;

namespace TeamTelemetry.Tests
{
    // MainWindow.TstInBits: is the controller button buttonFlag (a flag of the game's button event, as in pButton1) among the pressed buttons buttonStatus (m_buttonStatus).
    public class ControllerButtonTests
    {
        [Fact]
        public void TestsTheButtonsFlag()
        {
            var main = SourceMethod.Compile(SourceMethod.Cut("MainWindow.Helpers.cs", "TstInBits"), "System");

            Assert.True((bool)main.Call("TstInBits", 0x0001L | 0x0400L, 0x0400));
            Assert.False((bool)main.Call("TstInBits", 0x0001L, 0x0400));
        }
    }
}
