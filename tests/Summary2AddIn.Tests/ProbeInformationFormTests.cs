/*
 * Tests the probe information form's layout using probes of the sample document. Each value label
 * sits beside its prompt and shows its value in display units. The form's size follows the probe
 * image. The picture column collapses when no probe type is given, and the battery and signal row
 * collapses when the probe has neither reading.
 */
using System.Drawing;
using System.Windows.Forms;
using StandInHost;
using Xunit;

namespace Summary2AddIn.Tests
{
    public class ProbeInformationFormTests
    {
        private readonly StandInDocument _document = new StandInDocument("Test", StandInDocument.SampleProbes());

        /// <summary>
        /// The probe type is passed separately from the probe, so a test can give a type other than
        /// the probe's own, or null.
        /// </summary>
        private ProbeInformationForm2 Open(int probeID, StandInProbeType type)
        {
            return new ProbeInformationForm2(_document.RequestProbeInformation(probeID), type, _document);
        }

        [Fact]
        public void EachPromptShowsItsValueThroughTheDisplayFormat()
        {
            _document.SetFahrenheit(true);
            var probe = _document.RequestProbeInformation(2);
            using (var form = Open(2, (StandInProbeType)probe.ProbeType))
            {
                var table = Dialogs.Find<TableLayoutPanel>(form, "tableLayoutPanel2");
                // Probe 2's stored limits of 8 and 1 C read 46.4 and 33.8 F. Each value must be in
                // column 1, with its prompt in column 0 of the same row.
                var expected = new[] { "W20000002-1", "Fridge", "46.4\u00b0F", "33.8\u00b0F" };
                var values = new[] { "SerialNumber", "ProbeName", "HighLimit", "LowLimit" };
                var prompts = new[] { "SerialNumberPrompt", "NamePrompt", "HighLimitPrompt", "LowLimitPrompt" };
                for (var row = 0; row < values.Length; row++)
                {
                    var value = Dialogs.Find<Label>(form, values[row]);
                    Assert.Equal(expected[row], value.Text);
                    Assert.Equal(new TableLayoutPanelCellPosition(1, row), table.GetPositionFromControl(value));
                    Assert.Equal(new TableLayoutPanelCellPosition(0, row), table.GetPositionFromControl(Dialogs.Find<Label>(form, prompts[row])));
                }
            }
        }

        [Fact]
        public void TheFormIsSizedFromTheProbeImage()
        {
            // The type has no legal range and a 150 by 200 image. The expected 370 by 240 is
            // Form.Size, which includes the window's borders and title bar.
            var type = new StandInProbeType("Tall", TORLANOR.ThermaDataStudio.ProbeTypeClass.Temperature, null, null, new Bitmap(150, 200));
            using (var form = Open(1, type))
            {
                Assert.Equal(new Size(370, 240), form.Size);
            }
        }

        [Fact]
        public void WithoutAProbeTypeThePictureColumnCollapses()
        {
            using (var form = Open(1, null))
            {
                Assert.Equal(0, Dialogs.Find<TableLayoutPanel>(form, "tableLayoutPanel1").ColumnStyles[0].Width);
                // The designer's client area, 375 wide for a 6 wide font, as scaled to this machine's font.
                var designed = 375 * form.CurrentAutoScaleDimensions.Width / 6;
                // Collapsing the picture column takes about 145 pixels off the scaled client
                // width, with one pixel of slack either way for rounding.
                Assert.InRange(form.ClientSize.Width, designed - 146, designed - 144);
            }
        }

        [Fact]
        public void TheBatteryAndSignalRowCollapsesOnlyWhenBothAreMissing()
        {
            var probe = (StandInProbe)_document.RequestProbeInformation(2);
            probe.SignalStrength = null;
            using (var form = Open(2, null))
            {
                Assert.Equal(45, Dialogs.Find<TableLayoutPanel>(form, "tableLayoutPanel1").RowStyles[1].Height);
            }

            // The same probe object is changed in place, so the second form sees both the missing
            // signal strength and the missing battery level.
            probe.BatteryLevel = null;
            using (var form = Open(2, null))
            {
                Assert.Equal(0, Dialogs.Find<TableLayoutPanel>(form, "tableLayoutPanel1").RowStyles[1].Height);
            }
        }
    }
}
