using System.Reflection;
using System.Windows.Forms;
using Summary2AddIn;
using Xunit;

namespace Summary2AddIn.Tests
{
    public class RenameProbeFormTests
    {
        private static void Press(Control control, char key)
        {
            typeof(Control).GetMethod("OnKeyPress", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(control, new object[] { new KeyPressEventArgs(key) });
        }

        [Fact]
        public void EnterBeforeAnyEditCancelsAndKeepsTheName()
        {
            using (var form = new RenameProbeForm("Freezer"))
            {
                Press(form.Controls.Find("textBox1", true)[0], '\r');

                Assert.Equal(DialogResult.Cancel, form.DialogResult);
                Assert.Equal("Freezer", form.FinalName);
            }
        }
    }
}
