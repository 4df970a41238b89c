/*
 * Tests how the rename dialog ends on a key pressed in its text box. Enter gives OK with the typed
 * name, but only after an edit. Enter with no edit, or Escape, gives Cancel with FinalName still
 * the name the dialog was opened with.
 */
using System.Windows.Forms;
using Xunit;

namespace Summary2AddIn.Tests
{
    public class RenameProbeFormTests
    {
        [Fact]
        public void EnterBeforeAnyEditCancelsAndKeepsTheName()
        {
            using (var form = new RenameProbeForm("Freezer"))
            {
                // '\r' is the character the Enter key sends, and '\x1b' in the last test is
                // Escape.
                Dialogs.Press(form, "textBox1", '\r');

                Assert.Equal(DialogResult.Cancel, form.DialogResult);
                Assert.Equal("Freezer", form.FinalName);
            }
        }

        [Fact]
        public void AnEditThenEnterGivesTheNewName()
        {
            using (var form = new RenameProbeForm("Freezer"))
            {
                Dialogs.Type(form, "textBox1", "Chest freezer");
                Dialogs.Press(form, "textBox1", '\r');

                Assert.Equal(DialogResult.OK, form.DialogResult);
                Assert.Equal("Chest freezer", form.FinalName);
            }
        }

        [Fact]
        public void EscapeCancelsAnEdit()
        {
            using (var form = new RenameProbeForm("Freezer"))
            {
                Dialogs.Type(form, "textBox1", "Chest freezer");
                Dialogs.Press(form, "textBox1", '\x1b');

                Assert.Equal(DialogResult.Cancel, form.DialogResult);
                Assert.Equal("Freezer", form.FinalName);
            }
        }
    }
}
