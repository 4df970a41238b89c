using System;
using System.Windows.Forms;
using MSDataViewer.AddInViews;
using Summary2AddIn.Properties;

namespace Summary2AddIn
{
    public partial class OffsetForm : DevComponents.DotNetBar.Office2007Form
    {
        /// <summary>
        /// The offsets OK accepts, in display units.
        /// </summary>
        private const decimal MinimumOffset = -10m, MaximumOffset = 10m;

        private readonly IMSReadingFormat _displayFormat;
        private readonly ProbeTypeClass _type;
        private readonly decimal _displayZero;

        /// <summary>
        /// An offset is a difference, so it is shown as the converted value less the converted
        /// zero, as SummaryItem shows the span row.
        /// </summary>
        public OffsetForm(IProbeInformation probeInfo, IMSDocument document)
        {
            InitializeComponent();
            descriptionLabel.Text = Resources.OffsetDescription;
            _displayFormat = document.RequestDisplayFormat();
            _type = (ProbeTypeClass)probeInfo.ProbeTypeClass;
            _displayZero = _displayFormat.ConvertReading(_type, 0, true);
            Offset = probeInfo.Offset;
            offsetTextBox.Text = (_displayFormat.ConvertReading(_type, Offset, true) - _displayZero).ToString("0.##");
        }

        /// <summary>
        /// In stored units; the probe's own offset until OK accepts a new one.
        /// </summary>
        public decimal Offset { get; private set; }

        /// <summary>
        /// A refused entry is explained on the form, which stays open.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            decimal offset;
            if (!decimal.TryParse(offsetTextBox.Text, out offset) || offset < MinimumOffset || offset > MaximumOffset)
            {
                errorLabel.Text = string.Join(" ", Resources.OffsetStringPart1, Resources.OffsetStringPart2,
                    MinimumOffset, Resources.OffsetStringPart3, MaximumOffset);
                return;
            }
            Offset = _displayFormat.ConvertReading(_type, offset + _displayZero, false);
            DialogResult = DialogResult.OK;
        }
    }
}
