/*
 * Tests the expression builder dialog: composing text from fields and commands, the clear
 * confirmation, OK refused by the validation delegate, F1 help and the sample configuration file.
 * Each dialog is built from XML through XmlSerializer. Actions are queued with Ui.When, and
 * ShowDialog is called last; it blocks while a timer runs the actions once the dialog is visible,
 * and they end by closing it. Message boxes are answered the same way, by queuing the answer
 * before the click that opens them.
 */
using System.IO;
using System.Windows.Forms;
using System.Xml.Serialization;
using SeldeVik.Components;
using Xunit;

namespace Program.Tests.Components
{
    [Collection("Components")]
    public class ExpressionBuilderTests
    {
        /// <summary>
        /// Two commands: Substring with a field parameter and two numeric ones defaulting to 0 and
        /// 3, and an operator whose template " + " takes no parameters.
        /// </summary>
        private const string Config =
            "<ExpressionBuilderConfig><Commands>" +
            "<ExpressionCommand name='Substring' uiName='Substring' template='Substring({0}, {1}, {2})'><Parameters>" +
            "<ExpressionParameter name='text' uiName='Text' suggestFields='true' />" +
            "<NumericParameter name='start' uiName='Start' minVal='0' maxVal='255' defaultVal='0' />" +
            "<NumericParameter name='length' uiName='Length' minVal='1' maxVal='255' defaultVal='3' />" +
            "</Parameters></ExpressionCommand>" +
            "<ExpressionCommand name='Plus' uiName='+' template=' + ' />" +
            "</Commands></ExpressionBuilderConfig>";

        private static ExpressionBuilder NewBuilder()
        {
            ExpressionBuilder builder = new ExpressionBuilder();
            builder.Config = (ExpressionBuilderConfig)new XmlSerializer(typeof(ExpressionBuilderConfig)).Deserialize(new StringReader(Config));
            builder.Fields.Add("NAME");
            return builder;
        }

        [Fact]
        public void ComposesAnExpressionFromFieldsAndACommandWithParameters()
        {
            string checkedExpression = null;
            using (ExpressionBuilder builder = NewBuilder())
            {
                // Accepts any expression and records the one OK submitted.
                builder.ValidateExpression = delegate(string expression, ref string reason)
                {
                    checkedExpression = expression;
                    return true;
                };
                // Queued before ShowDialog; it runs from a timer tick while ShowDialog blocks.
                Ui.When<ExpressionBuilder>(f =>
                {
                    Ui.Find<ListBox>(f, "lbFields").SelectedIndex = 0;
                    Ui.Find<Button>(f, "btnInsertField").PerformClick();
                    Ui.Find<ListBox>(f, "lbCommands").SelectedIndex = 1;
                    // Command index 1 is the + operator, so with the field the box now reads "NAME
                    // + ".
                    Ui.Find<Button>(f, "btnInsertCommand").PerformClick();
                    Ui.Find<ListBox>(f, "lbCommands").SelectedIndex = 0;
                    // Inserting Substring opens its parameter dialog modally and the click blocks,
                    // so the dialog's actions are queued first.
                    Ui.When<ExpressionCommandParameters>(p =>
                    {
                        // Each parameter panel has its input at Controls[1]; length is left at its
                        // default 3.
                        Ui.Find<Control>(p, "text").Controls[1].Text = "NAME";
                        ((NumericUpDown)Ui.Find<Control>(p, "start").Controls[1]).Value = 2;
                        Ui.Find<Button>(p, "btnOK").PerformClick();
                    });
                    Ui.Find<Button>(f, "btnInsertCommand").PerformClick();
                    Ui.Find<Button>(f, "btnOK").PerformClick();
                });
                Assert.Equal(DialogResult.OK, builder.ShowDialog());
                // "NAME" + " + " + "Substring(NAME, 2, 3)", where {0} to {2} take NAME, 2 and 3.
                Assert.Equal("NAME + Substring(NAME, 2, 3)", builder.Expression);
                Assert.Equal(builder.Expression, checkedExpression);
            }
        }

        [Fact]
        public void ClearAsksFirstAndOkRefusesAnExpressionTheCheckRejects()
        {
            string caption = null;
            using (ExpressionBuilder builder = NewBuilder())
            {
                builder.Expression = "NAME";
                // Only an empty expression fails, with reason "empty".
                builder.ValidateExpression = delegate(string expression, ref string reason)
                {
                    reason = "empty";
                    return expression.Length > 0;
                };
                Ui.When<ExpressionBuilder>(f =>
                {
                    TextBox box = Ui.Find<TextBox>(f, "tbExpression");
                    Button clear = Ui.Find<Button>(f, "btnClear");
                    // The confirmation box is modal, so its answer is queued before the click that
                    // shows it.
                    Ui.AnswerMessageBox("No");
                    clear.PerformClick();
                    Assert.Equal("NAME", box.Text);
                    Ui.AnswerMessageBox("Yes");
                    clear.PerformClick();
                    Assert.Equal("", box.Text);
                    // The box is empty now, so the check rejects it and a message box appears; its
                    // caption is recorded.
                    Ui.AnswerMessageBox("OK", c => caption = c);
                    Ui.Find<Button>(f, "btnOK").PerformClick();
                    // A refused OK leaves the dialog open.
                    Assert.True(f.Visible);
                    Ui.Find<Button>(f, "btnCancel").PerformClick();
                });
                Assert.Equal(DialogResult.Cancel, builder.ShowDialog());
                // Cancel keeps the Expression set before ShowDialog, though the box was cleared.
                Assert.Equal("NAME", builder.Expression);
                Assert.Equal("Input Problem", caption);
            }
        }

        [Fact]
        public void F1OpensTheHelpPageOfTheDialog()
        {
            // Mono opens a help page with the program named in MONO_HELP_VIEWER: touch makes the page's file.
            string page = Path.Combine(Path.GetTempPath(), System.Guid.NewGuid() + ".html");
            // Kept to restore afterwards; a null puts the variable back to unset.
            string viewer = System.Environment.GetEnvironmentVariable("MONO_HELP_VIEWER");
            System.Environment.SetEnvironmentVariable("MONO_HELP_VIEWER", "touch");
            using (ExpressionBuilder builder = NewBuilder())
            {
                builder.HelpConfig = new SeldeVik.Common.DialogHelpConfig { HelpSourceUrl = page };
                Ui.When<ExpressionBuilder>(f =>
                {
                    TextBox box = Ui.Find<TextBox>(f, "tbExpression");
                    box.Focus();
                    // The key-down goes through PreProcessMessage, the path a real key press takes
                    // before the control handles it.
                    Message f1 = Message.Create(box.Handle, 0x100 /* WM_KEYDOWN */, (System.IntPtr)Keys.F1, System.IntPtr.Zero);
                    box.PreProcessMessage(ref f1);
                    // The viewer runs apart from the test, so it waits up to 50 x 100 ms, five
                    // seconds, for the page file to appear.
                    for (int i = 0; i < 50 && !File.Exists(page); i++)
                        System.Threading.Thread.Sleep(100);
                    Ui.Find<Button>(f, "btnCancel").PerformClick();
                });
                builder.ShowDialog();
            }
            // Restored before the assert, so a failed check does not leave the variable changed
            // for other tests.
            System.Environment.SetEnvironmentVariable("MONO_HELP_VIEWER", viewer);
            Assert.True(File.Exists(page));
            File.Delete(page);
        }

        [Fact]
        public void SampleConfigReadsEveryKindOfParameter()
        {
            string dir = System.AppDomain.CurrentDomain.BaseDirectory;
            // Walks up from the test binary's folder until one holds examples; if none does,
            // GetDirectoryName returns null at the root and Path.Combine throws.
            while (!Directory.Exists(Path.Combine(dir, "examples")))
                dir = Path.GetDirectoryName(dir);
            using (StreamReader r = new StreamReader(Path.Combine(dir, "examples", "ComponentsExample", "ExpressionBuilderConfig.xml")))
            {
                ExpressionBuilderConfig config = (ExpressionBuilderConfig)new XmlSerializer(typeof(ExpressionBuilderConfig)).Deserialize(r);
                string kinds = "";
                // Gathers each parameter kind once, in order of first appearance, each followed by
                // a space.
                foreach (ExpressionCommand command in config.Commands)
                    foreach (CommandParameter p in command.Parameters)
                        if (!kinds.Contains(p.ParamType.ToString()))
                            kinds += p.ParamType + " ";
                Assert.Equal("Expression Character Numeric Option FileName ", kinds);
                // The first command's third parameter is a CharacterParameter defaulting to '-'.
                Assert.Equal('-', ((CharacterParameter)config.Commands[0].Parameters[2]).DefaultVal);
            }
        }
    }
}
