/*
 * Fills a fixed-border probe information dialog from probe and probe type data, then sizes the
 * form to fit. The constructor does all the work: it shows the probe type image or collapses the
 * image column when there is none, writes serial number, name and formatted limits into labels,
 * and turns battery and signal readings into stepped icons in the bottom row. Width and height are
 * kept in locals and applied together at the end.
 */
using MSDataViewer.AddInViews;
using System.Drawing;

namespace Summary2AddIn
{
    public partial class ProbeInformationForm2 : System.Windows.Forms.Form
    {
        /// <summary>
        /// document is dereferenced unconditionally, so it must be non-null; either info argument
        /// may be null.
        /// </summary>
        public ProbeInformationForm2(IProbeInformation probeInfo, IProbeTypeInformation probeTypeInfo, IMSDocument document)
        {
            InitializeComponent();
            // The form is only resized once, at the end.
            int formHeight = this.Size.Height;
            int formWidth = this.Size.Width;
            // Requested up front, but only used to format the limits when probeInfo is present.
            IMSReadingFormat displayFormat = document.RequestDisplayFormat();
            
            if (probeTypeInfo != null)
            {
                // Copies the image into a new Bitmap so the transparency change below works on
                // that copy.
                Bitmap bitmap = new Bitmap(probeTypeInfo.ProbeImage);
                // Whatever colour the top-left pixel has is treated as background and made
                // transparent throughout the image.
                bitmap.MakeTransparent(bitmap.GetPixel(0, 0));
                this.sensorImage.Image = bitmap;
                // The height only grows, to leave a 40 px margin: a 200 px image gives 240. The
                // width always follows the image: a 150 px image gives 370.
                if (bitmap.Height + 40 > formHeight)
                    formHeight = bitmap.Height + 40;
                formWidth = bitmap.Width + 220;
            }
            else
            {
                // Collapses the 150 px absolute image column so the text and icons take the full
                // width.
                tableLayoutPanel1.ColumnStyles[0].Width = 0;
                formWidth -= 145;
            }

            if (probeInfo != null)
            {
                SerialNumber.Text = probeInfo.SerialNumber;
                ProbeName.Text = probeInfo.Name;
                // The probe ID is passed so the display format can format each limit for that
                // probe.
                HighLimit.Text = displayFormat.FormatForDisplay(probeInfo.iProbeID, probeInfo.HighLimit, true);
                LowLimit.Text = displayFormat.FormatForDisplay(probeInfo.iProbeID, probeInfo.LowLimit, true);

                if (probeInfo.BatteryLevel != null)
                {
                    // 200 is checked first as a special value; the others are stepped with strict
                    // "greater than", so 80 gives battery_4 and 81 gives battery_5.
                    if (probeInfo.BatteryLevel == 200)
                        batteryLevel.Image = Properties.Resources.battery_charging;
                    else if (probeInfo.BatteryLevel > 80)
                        batteryLevel.Image = Properties.Resources.battery_5;
                    else if (probeInfo.BatteryLevel > 60)
                        batteryLevel.Image = Properties.Resources.battery_4;
                    else if (probeInfo.BatteryLevel > 40)
                        batteryLevel.Image = Properties.Resources.battery_3;
                    else if (probeInfo.BatteryLevel > 20)
                        batteryLevel.Image = Properties.Resources.battery_2;
                    else
                        batteryLevel.Image = Properties.Resources.battery_1;
                }

                if (probeInfo.SignalStrength != null)
                {
                    // Unlike the battery steps these use "at least", so a reading of exactly 80
                    // gives the top icon.
                    if (probeInfo.SignalStrength >= 80)
                        signalStrength.Image = Properties.Resources.Summary2AddIn_signalstrength_5;
                    else if (probeInfo.SignalStrength >= 60)
                        signalStrength.Image = Properties.Resources.Summary2AddIn_signalstrength_4;
                    else if (probeInfo.SignalStrength >= 40)
                        signalStrength.Image = Properties.Resources.Summary2AddIn_signalstrength_3;
                    else if (probeInfo.SignalStrength >= 20)
                        signalStrength.Image = Properties.Resources.Summary2AddIn_signalstrength_2;
                    else
                        signalStrength.Image = Properties.Resources.Summary2AddIn_signalstrength_1;
                }

                if (probeInfo.SignalStrength == null && probeInfo.BatteryLevel == null)
                {
                    // With neither reading available, the 45 px icon row is collapsed to zero
                    // height.
                    tableLayoutPanel1.RowStyles[1].Height = 0;
                }
            }
            this.Height = formHeight;
            this.Width = formWidth;
        }
    }
}
