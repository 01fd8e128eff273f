/*
 * Types a colour into each colour text box one character at a time, calling its TextChanged
 * handler after every character, and checks that the finished colour reaches the matching picker.
 * The converter declared here throws on every partial text, so each handler has to get through
 * eight failing inputs without the exception escaping before the ninth yields a colour.
 */
using Xunit;

namespace TeamTelemetry.Tests
{
    // The checkered colours (Preferences): a colour typed into the background or text box is given to its picker.
    public class CheckeredColourTests
    {
        /// <summary>
        /// ConvertFromString reads the eight digits after '#' as a hex uint, so "#FF252525" gives
        /// Argb 0xFF252525. The pickers start with Argb 0, so a passing check shows that the
        /// handler assigned the colour.
        /// </summary>
        private const string Members = @"
            public class TextBox { public string Text; }
            public class TextChangedEventArgs { }
            public struct Color { public uint Argb; }
            public class ColorPicker { public Color? SelectedColor = new Color(); }
            // As WPF's converter: text that is not yet a whole colour throws a FormatException.
            public static class ColorConverter
            {
                public static object ConvertFromString(string text)
                {
                    if (text.Length != 9 || text[0] != '#')
                    {
                        throw new FormatException(text);
                    }
                    return new Color { Argb = Convert.ToUInt32(text.Substring(1), 16) };
                }
            }
            TextBox tb_Color_Background = new TextBox();
            TextBox tb_Color_Text = new TextBox();
            ColorPicker cp_Color_Background = new ColorPicker();
            ColorPicker cp_Color_Text = new ColorPicker();";

        [Fact]
        public void ColourTypedCharacterByCharacterReachesThePicker()
        {
            var probe = SourceMethod.Compile(SourceMethod.Cut("Preferences.WidgetsAndAccount.cs", "tb_Color_Background_TextChanged")
                + SourceMethod.Cut("Preferences.WidgetsAndAccount.cs", "tb_Color_Text_TextChanged") + Members, "System");
            // Each row names a text box, its picker and its handler, so one loop covers both the
            // background and the text colour.
            foreach (string[] box in new[] { new[] { "tb_Color_Background", "cp_Color_Background", "tb_Color_Background_TextChanged" },
                new[] { "tb_Color_Text", "cp_Color_Text", "tb_Color_Text_TextChanged" } })
            {
                string typed = "";
                foreach (char c in "#FF252525")
                {
                    // The text grows from "#" through "#F" to "#FF252525"; only the ninth value
                    // has the length 9 that the converter accepts.
                    typed += c;
                    ((dynamic)probe[box[0]]).Text = typed;
                    probe.Call(box[2], null, null);
                }
                Assert.Equal(0xFF252525u, ((dynamic)probe[box[1]]).SelectedColor.Argb);
            }
        }
    }
}
