/*
 * Tests the alarm limits dialog on probe 1 of the sample document, whose stored limits are -15
 * (high) and -25 (low) degrees C. The boxes show the limits in display units, and OK hands them
 * back in stored units. A crossed pair or an empty box leaves the dialog open with a message.
 * xUnit builds a new instance of the class for each test, so each test gets its own document, and
 * a Fahrenheit switch in one test never carries into another.
 */
using System.Windows.Forms;
using StandInHost;
using Summary2AddIn.Properties;
using Xunit;

namespace Summary2AddIn.Tests
{
    public class AlarmLimitsFormTests
    {
        private readonly StandInDocument _document = new StandInDocument("Test", StandInDocument.SampleProbes());

        [Fact]
        public void AGoodPairIsShownAndComesBackInStoredUnits()
        {
            _document.SetFahrenheit(true);
            // In Fahrenheit, -15 C shows as -15 * 1.8 + 32 = 5 and -25 C shows as -13. Typed back,
            // 14 F gives (14 - 32) / 1.8 = -10 and -4 F gives -20.
            using (var form = new AlarmLimitsForm(_document.RequestProbeInformation(1), _document))
            {
                Assert.Equal("5", Dialogs.Find<TextBox>(form, "highLimitTextBox").Text);
                Assert.Equal("-13", Dialogs.Find<TextBox>(form, "lowLimitTextBox").Text);

                Dialogs.Type(form, "highLimitTextBox", "14");
                Dialogs.Type(form, "lowLimitTextBox", "-4");
                Dialogs.ClickOK(form);

                Assert.Equal(DialogResult.OK, form.DialogResult);
                Assert.Equal(-10m, form.HighLimit);
                Assert.Equal(-20m, form.LowLimit);
            }
        }

        [Fact]
        public void AHighLimitNotAboveTheLowOneIsRefused()
        {
            using (var form = new AlarmLimitsForm(_document.RequestProbeInformation(1), _document))
            {
                // With the stored low limit at -25, a high limit of -25 is not above it, so OK is
                // refused and both properties keep their stored values.
                Dialogs.Type(form, "highLimitTextBox", "-25");
                Dialogs.ClickOK(form);

                Assert.Equal(DialogResult.None, form.DialogResult);
                Assert.Equal(-15m, form.HighLimit);
                Assert.Equal(-25m, form.LowLimit);
                Assert.Contains(Resources.LowLimitMustBeLowerThanHigh, Dialogs.Find<Label>(form, "errorLabel").Text);
            }
        }

        [Fact]
        public void AnEmptyFieldIsRefused()
        {
            using (var form = new AlarmLimitsForm(_document.RequestProbeInformation(1), _document))
            {
                Dialogs.Type(form, "lowLimitTextBox", "");
                Dialogs.ClickOK(form);

                Assert.Equal(DialogResult.None, form.DialogResult);
                Assert.Equal(Resources.LimitError, Dialogs.Find<Label>(form, "errorLabel").Text);
            }
        }
    }
}
