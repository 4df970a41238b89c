/*
 * Tests the offset dialog on probe 1, whose stored offset is 0.5 C. The offset is shown and read
 * back in display units, and a value outside -10 to 10 keeps the dialog open with a message.
 */
using System.Windows.Forms;
using StandInHost;
using Xunit;

namespace Summary2AddIn.Tests
{
    public class OffsetFormTests
    {
        private readonly StandInDocument _document = new StandInDocument("Test", StandInDocument.SampleProbes());

        [Fact]
        public void TheOffsetIsShownAsADifferenceAndComesBackInStoredUnits()
        {
            _document.SetFahrenheit(true);
            using (var form = new OffsetForm(_document.RequestProbeInformation(1), _document))
            {
                // An offset is a difference, so Fahrenheit scales it by 1.8 without adding 32: 0.5
                // shows as 0.9, and -1.8 comes back as -1.
                Assert.Equal("0.9", Dialogs.Find<TextBox>(form, "offsetTextBox").Text);

                Dialogs.Type(form, "offsetTextBox", "-1.8");
                Dialogs.ClickOK(form);

                Assert.Equal(DialogResult.OK, form.DialogResult);
                Assert.Equal(-1m, form.Offset);
            }
        }

        [Fact]
        public void AnOffsetOutsideTheRangeIsRefused()
        {
            using (var form = new OffsetForm(_document.RequestProbeInformation(1), _document))
            {
                Dialogs.Type(form, "offsetTextBox", "10.1");
                Dialogs.ClickOK(form);

                Assert.Equal(DialogResult.None, form.DialogResult);
                Assert.Equal(0.5m, form.Offset);
                Assert.Equal("Offset must be a number between -10 and 10", Dialogs.Find<Label>(form, "errorLabel").Text);
            }
        }
    }
}
