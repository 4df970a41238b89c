using System;
using System.Windows.Forms;
using MSDataViewer.AddInViews;
using Summary2AddIn.Properties;

namespace Summary2AddIn
{
    public partial class AlarmLimitsForm : DevComponents.DotNetBar.Office2007Form
    {
        private readonly IMSReadingFormat _displayFormat;
        private readonly ProbeTypeClass _type;

        /// <summary>
        /// Shows the probe's limits in the document's display units.
        /// </summary>
        public AlarmLimitsForm(IProbeInformation probeInfo, IMSDocument document)
        {
            InitializeComponent();
            _displayFormat = document.RequestDisplayFormat();
            _type = (ProbeTypeClass)probeInfo.ProbeTypeClass;
            HighLimit = probeInfo.HighLimit;
            LowLimit = probeInfo.LowLimit;
            highLimitTextBox.Text = _displayFormat.ConvertReading(_type, HighLimit, true).ToString("0.##");
            lowLimitTextBox.Text = _displayFormat.ConvertReading(_type, LowLimit, true).ToString("0.##");
        }

        /// <summary>
        /// In stored units; the probe's own limit until OK accepts a new pair.
        /// </summary>
        public decimal HighLimit { get; private set; }

        public decimal LowLimit { get; private set; }

        /// <summary>
        /// A refused entry is explained on the form, which stays open.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            decimal high, low;
            if (!decimal.TryParse(highLimitTextBox.Text, out high) || !decimal.TryParse(lowLimitTextBox.Text, out low))
            {
                errorLabel.Text = Resources.LimitError;
                return;
            }
            if (high <= low)
            {
                errorLabel.Text = Resources.HighLimitHigherThanLow + " " + Resources.LowLimitMustBeLowerThanHigh;
                return;
            }
            HighLimit = _displayFormat.ConvertReading(_type, high, false);
            LowLimit = _displayFormat.ConvertReading(_type, low, false);
            DialogResult = DialogResult.OK;
        }
    }
}
