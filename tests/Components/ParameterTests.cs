/*
 * Tests how command parameters accept or refuse values and how the parameter dialog reacts to a
 * refusal. The theory sets Value from text and expects either the same text back or a
 * FormatException that leaves Value null. The fact drives the dialog with Ui.When: a refused value
 * must bring up a message box and keep the dialog open, and the accepted value then fills the
 * template.
 */
using System;
using System.Globalization;
using System.Windows.Forms;
using SeldeVik.Components;
using Xunit;

namespace Program.Tests.Components
{
    [Collection("Components")]
    public class ParameterTests
    {
        [Theory]
        [InlineData("whole", "2", true)]
        [InlineData("whole", "2.5", false)]
        [InlineData("whole", "256", false)]
        [InlineData("whole", "abc", false)]
        [InlineData("float", "0.5", true)]
        [InlineData("char", ";", true)]
        [InlineData("char", "", false)]
        [InlineData("char", "ab", false)]
        public void ParameterAcceptsOnlyValuesOfItsKind(string kind, string text, bool accepted)
        {
            // Both numeric kinds have the range 0 to 255; only IsFloat tells whole from float.
            CommandParameter p = kind == "char" ? (CommandParameter)new CharacterParameter { UiName = "Separator" }
                : new NumericParameter { UiName = "Start", IsFloat = kind == "float", MinVal = 0, MaxVal = 255 };
            decimal d;
            // The panels hand numbers over as text in the current culture.
            if (kind != "char" && decimal.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out d))
                text = d.ToString(CultureInfo.CurrentCulture);
            if (accepted)
            {
                p.Value = text;
                Assert.Equal(text, Convert.ToString(p.Value, CultureInfo.CurrentCulture));
            }
            else
            {
                Assert.Throws<FormatException>(() => p.Value = text);
                // A refused value leaves Value null.
                Assert.Null(p.Value);
            }
        }

        [Fact]
        public void ParametersDialogStaysOpenUntilEveryValueIsAccepted()
        {
            NumericParameter start = new NumericParameter { Name = "start", UiName = "Start", MinVal = 0, MaxVal = 255 };
            ExpressionCommand command = new ExpressionCommand { Template = "Substring(x, {0})", Parameters = new CommandParameter[] { start } };
            string caption = null;
            bool openAfterBadValue = false;
            using (ExpressionCommandParameters dlg = new ExpressionCommandParameters { Command = command })
            {
                Ui.When<ExpressionCommandParameters>(f =>
                {
                    NumericUpDown n = (NumericUpDown)Ui.Find<Control>(f, "start").Controls[1];
                    Button ok = Ui.Find<Button>(f, "btnOK");
                    // 2.5 is not a whole number, so OK shows a message box, answered by the
                    // handler queued next.
                    n.Value = 2.5m;
                    Ui.AnswerMessageBox("OK", c => caption = c);
                    ok.PerformClick();
                    // Read after the refused click, while the dialog must still be up.
                    openAfterBadValue = f.Visible && f.DialogResult != DialogResult.OK;
                    n.Value = 2;
                    ok.PerformClick();
                });
                Assert.Equal(DialogResult.OK, dlg.ShowDialog());
            }
            Assert.Equal("Input Problem", caption);
            Assert.True(openAfterBadValue);
            // {0} takes the accepted 2.
            Assert.Equal("Substring(x, 2)", command.BuildText());
        }
    }
}
