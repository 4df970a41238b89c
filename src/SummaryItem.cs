/*
 * Wraps one probe row or special summary row for a WPF list. It holds the row's limits, reading,
 * timestamp and connection state, and exposes display strings, a background brush, a group and a
 * sort priority for bindings to read. It can be built from explicit values plus a document, which
 * supplies the display format and later the probe image. It can also be built from an
 * IProbeInformation alone, which keeps no document and no display format, so the text properties
 * fall back to plain decimal formatting. Every setter for limits, limit-disabled flags, reading or
 * connection reruns SetColorCode (and SetGroup for connection) before raising PropertyChanged, so
 * derived values are current when listeners read them. Both constructors leave the item
 * disconnected, so a probe with a non-negative ID starts gray and with sort priority 0 until
 * Connected is set.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Interop;
using System.Windows;
using DataViewerPipelineCommon;
using MSDataViewer.AddInViews;
using TORLANOR.ThermaDataStudio.ActiveInstrumentsInterfaces;
using DevComponents.AdvTree;
using System.Windows.Media.Imaging;
using Summary2AddIn.Properties;

namespace Summary2AddIn
{
    public class SummaryItem : INotifyPropertyChanged
    {
        #region Constants
        //these colors codes match their 0,1,2 index in the color array
        enum EColorCode
        {
            DisconnectedProbe = -1,
            ActiveProbe = 0,
            ActiveProbeLowLimit = 1,
            ActiveProbeHighlimit = 2
        }

        /// <summary>
        /// Sort keys for instrument rows: connected ones get 3 and disconnected ones 0. Header,
        /// group and set rows use their own ProbeID instead (see SetGroup).
        /// </summary>
        enum ProbeSortingPriority
        {
            Probe=3,
            DisconnectedProbe=0,
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Returns the name field, so a control that shows the object without a template displays
        /// the probe name.
        /// </summary>
        public override string ToString()
        {
            return _probeName;
        }

        /// <summary>
        /// Keeps the document for later image lookups and takes DisplayFormat from it. SetColorCode
        /// and SetGroup run last because they read the fields assigned above.
        /// </summary>
        public SummaryItem(int probeID, string serialNumber, string probeName, decimal highLimit, decimal lowLimit, decimal reading,
            DateTime lastUpdated, decimal offset, ProbeTypeClass type, IMSReadingFormat displayFormat, IMSDocument document,
            decimal absoluteMax, decimal absoluteMin)
        {
            this.absoluteMax = absoluteMax;
            this.absoluteMin = absoluteMin;
            // Group is given Resources.EmptyText first because SetGroup leaves it unchanged for
            // GeneralData.
            Group = Resources.EmptyText;
            ProbeID = probeID;
            SerialNumber = serialNumber;
            _probeName = probeName;
            _highLimit = highLimit;
            _lowLimit = lowLimit;
            _reading = reading;
            _lastUpdated = lastUpdated;
            _offset = offset;
            Type = type;
            _document = document;
            DisplayFormat = _document.RequestDisplayFormat();
            SetColorCode();
            SetGroup();
        }

        /// <summary>
        /// With no document stored, Image always returns null and DisplayFormat stays null, so the
        /// limit strings and ReadingString's formatted branch use plain decimal ToString.
        /// </summary>
        public SummaryItem(IProbeInformation probeInfo)
        {
            Group = Resources.EmptyText;
            // The legal range defaults to -40 to 125, and each bound the probe type supplies
            // replaces its default. ReadingString reports ERROR beyond these bounds plus 0.5.
            absoluteMax = 125.0m;
            absoluteMin = -40.0m;
            if (probeInfo.ProbeType.HighestLegalValue != null)
            {
                absoluteMax = probeInfo.ProbeType.HighestLegalValue.Value;
            }

            if (probeInfo.ProbeType.LowestLegalValue != null)
            {
                absoluteMin = probeInfo.ProbeType.LowestLegalValue.Value;
            }

            ProbeID = probeInfo.iProbeID;
            SerialNumber = probeInfo.SerialNumber;
            _probeName = probeInfo.Name;
            _highLimit = probeInfo.HighLimit;
            _lowLimit = probeInfo.LowLimit;
            _reading = probeInfo.LastReading;
            _lastUpdated = probeInfo.LastReadingTime;
            _offset = probeInfo.Offset;
            // A ProbeTypeClass value that SetGroup has no case for makes this constructor throw
            // ArgumentOutOfRangeException.
            Type = (ProbeTypeClass)probeInfo.ProbeTypeClass;
            SetColorCode();
            SetGroup();
        }
        public IMSReadingFormat DisplayFormat { get; set; }

        #endregion
        #region Properties
        public int ProbeID { get; private set; }

        /// <summary>
        /// Built on every read and called several times per tooltip via the size properties, each
        /// call creating a fresh Bitmap and HBITMAP that are released once the image is copied.
        /// </summary>
        public System.Windows.Media.ImageSource Image
        {
            get
            {
                if (_document == null)
                    return null;

                IProbeInformation probeInformation = _document.RequestProbeInformation(ProbeID);

                if (probeInformation == null)
                    return null;

                if (probeInformation.ProbeType == null)
                    return null;


                if (probeInformation.ProbeType.ProbeImage == null)
                    return null;

                using (Bitmap bit = new Bitmap(probeInformation.ProbeType.ProbeImage))
                {
                    // The top-left pixel's colour is treated as background and made transparent
                    // across the whole copy.
                    bit.MakeTransparent(bit.GetPixel(0, 0));

                    IntPtr hBitmap = bit.GetHbitmap();
                    // Returning from inside try still runs the finally block, so the GDI handle
                    // from GetHbitmap is deleted after CreateBitmapSourceFromHBitmap has copied
                    // the pixels.
                    try
                    {
                        return Imaging.CreateBitmapSourceFromHBitmap(hBitmap,
                            IntPtr.Zero, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
                    }
                    finally
                    {
                        NativeMethods.DeleteObject(hBitmap);
                    }
                }
            }
        }
        public string SerialNumber { get; private set; }

        public string SerialNumberCommon
        {
            get
            {
                if (string.IsNullOrEmpty(SerialNumber))
                    return string.Empty;
                // Serials of nine or more characters are cut to their first nine, so a
                // 12-character serial shows characters 1 to 9. Shorter serials are returned whole.
                if (SerialNumber.Length >= 9)
                    return SerialNumber.Substring(0, 9);

                return SerialNumber;
            }
        }

        public int ToolTipWidth {
            get
            {
                // Assumes ProbeName and SerialNumber are non-null; a missing image counts as zero
                // width.
                int max = ProbeName.Length;

                // The longer of name and serial sets the text width at 12 pixels per character.
                if( SerialNumber.Length > max)
                {
                    max = SerialNumber.Length;
                }
                //image height and width is the same
                return (int) (Image?.Width ?? 0) + 10 + 100 + max*12;
            }
        }
        public int ToolTipHeight
        {
            get
            {
                // Height is at least 80, and a taller image adds a 20-pixel margin, so a 96-high
                // image gives 116. The lifted comparison is false when Image is null.
                if( Image?.Height > 80)
                    return (int) Image.Height + 20;
                return 80;
            }
        }
        public int ToolTipColumn1Width {
            get
            {
                // Matches the image-plus-10 term inside ToolTipWidth, so the first tooltip column
                // fits the image.
                return (int) (Image?.Width ?? 0) + 10;
            }
        }


        public string ProbeName
        {
            get { return _probeName; }
            set
            {
                _probeName = value;
                // Raised on every assignment, even an unchanged one. Colour and group do not
                // depend on the name.
                NotifyPropertyChanged("ProbeName");
            }
        }

        public decimal HighLimit
        {
            get { return _highLimit; }
            set
            {
                // Equal values are ignored, so no notifications fire. A change recomputes the
                // colour code before ColorCode and HighLimitString are raised.
                if (value != _highLimit)
                {
                    _highLimit = value;
                    SetColorCode();
                    NotifyPropertyChanged("ColorCode");
                    NotifyPropertyChanged("HighLimitString");
                }
            }
        }

        public string SerialNumberString
        {
            get { return SerialNumberCommon; }
        }

        public string HighLimitString
        {
            get
            {
                if (DisplayFormat == null)
                    return _highLimit.ToString();

                // A disabled limit shows the word Disabled, but only when a display format exists.
                // Without one, the raw number is returned first.
                if (HighLimitDisabled)
                    return "Disabled";

                // ProbeID -4 is the span row (see SpecialItemIDToDescriptionConverter). Its limit
                // is converted as a thermometer value and the converted zero is subtracted, so a
                // fixed offset in the conversion cancels. For a conversion of the form x*1.8+32, a
                // limit of 10 gives 50 - 32 = 18 rather than 50.
                var text = ProbeID != -4
                    ? DisplayFormat.FormatForDisplay(ProbeID, _highLimit, true)
                    : DisplayFormat.FormatForDisplay(ProbeID, DisplayFormat.ConvertReading(ProbeTypeClass.Thermometer, _highLimit, true) -
                        DisplayFormat.ConvertReading(ProbeTypeClass.Thermometer, 0, true), false);

                return text;
            }
        }

        public decimal LowLimit
        {
            get { return _lowLimit; }
            set
            {
                // Same change check and recompute as HighLimit, raising LowLimitString instead.
                if (value != _lowLimit)
                {
                    _lowLimit = value;
                    SetColorCode();
                    NotifyPropertyChanged("ColorCode");
                    NotifyPropertyChanged("LowLimitString");
                }
            }
        }

        public string LowLimitString
        {
            get
            {
                if (DisplayFormat == null)
                    return _lowLimit.ToString();

                if (LowLimitDisabled)
                    return "Disabled";

                // Same span handling for ProbeID -4 as in HighLimitString.
                var text = ProbeID != -4
                    ? DisplayFormat.FormatForDisplay(ProbeID, _lowLimit, true)
                    : DisplayFormat.FormatForDisplay(ProbeID, DisplayFormat.ConvertReading(ProbeTypeClass.Thermometer, _lowLimit, true) -
                        DisplayFormat.ConvertReading(ProbeTypeClass.Thermometer, 0, true), false);

                return text;
            }
        }

        public decimal Reading
        {
            get { return _reading; }
            set
            {
                // Unlike the limit setters, this always recomputes the colour code and notifies,
                // even when the value is unchanged.
                _reading = value;
                SetColorCode();
                NotifyPropertyChanged("ColorCode");
                NotifyPropertyChanged("ReadingString");
            }
        }

        public string ReadingString
        {
            get
            {
                string ret;
                // The sentinel bands are checked before the range test, and they run even when
                // DisplayFormat is null. A reading strictly between -6666.67 and -6666.65 shows
                // pending, and one strictly between -7778 and -7776 shows AUDIT. With the default
                // range, both bands lie below the minimum and would otherwise show ERROR.
                if (_reading < -6666.65m && _reading > -6666.67m)
                {
                    ret = "pending";
                }
                else if (_reading < -7776m && _reading > -7778m)
                {
                    ret = "AUDIT";
                }
                else if (_reading < absoluteMin - 0.5m || _reading > absoluteMax + 0.5m)
                {
                    ret = "ERROR";
                }
                else
                {
                    if (DisplayFormat == null)
                        return _reading.ToString();
                    ret = ProbeID != -4
                        ? DisplayFormat.FormatForDisplay(ProbeID, _reading, true)
                        : DisplayFormat.FormatForDisplay(ProbeID, DisplayFormat.ConvertReading(ProbeTypeClass.Thermometer, _reading, true) -
                            DisplayFormat.ConvertReading(ProbeTypeClass.Thermometer, 0, true), false);
                }

                return ret;
            }
        }

        public DateTime LastUpdated
        {
            get { return _lastUpdated; }
            set
            {
                if (value != _lastUpdated)
                {
                    _lastUpdated = value;
                    NotifyPropertyChanged("TimeString");
                }
            }
        }

        public string TimeString
        {
            get
            {
                // Timestamps dated before the year 2006 display as pending instead of a formatted
                // time.
                if (_lastUpdated.Year < 2006)
                {
                    return "pending";
                }
                else
                {
                    return TimeServices.FormatDateTime(_lastUpdated);
                }
            }
        }

        public decimal Offset
        {
            get { return _offset; }
            set
            {
                // Stores the value and always raises ReadingString, with no equality check and no
                // colour recompute.
                _offset = value;
                NotifyPropertyChanged("ReadingString");
            }
        }

        public ProbeTypeClass Type { get; private set; }

        public bool Connected
        {
            get { return _connected; }
            set
            {
                // A change reruns both SetColorCode and SetGroup, because connection drives the
                // gray colour for probes with non-negative IDs and the 3-versus-0 sort priority of
                // instrument rows.
                if (value != _connected)
                {
                    _connected = value;
                    SetColorCode();
                    SetGroup();
                    NotifyPropertyChanged("ColorCode");
                    NotifyPropertyChanged("Connected");
                    NotifyPropertyChanged("SortingPriority");
                }
            }
        }

        public System.Windows.Media.Brush Color
        {
            get
            {
                // Maps ColorCode to a brush: -1 light gray, 0 white, 1 light blue, 2 pink, and any
                // other value white.
                switch (ColorCode)
                {
                    case ((int)EColorCode.ActiveProbe):
                        return System.Windows.Media.Brushes.White; //default color
                    case ((int)EColorCode.ActiveProbeHighlimit):
                        return System.Windows.Media.Brushes.Pink; //red
                    case ((int)EColorCode.ActiveProbeLowLimit):
                        return System.Windows.Media.Brushes.LightBlue; //blue
                    case ((int) EColorCode.DisconnectedProbe):
                        return System.Windows.Media.Brushes.LightGray; //gray
                    default:
                        return System.Windows.Media.Brushes.White;
                } 
            }
        }

        public int ColorCode { get; private set; }

        public string Group
        {
            get { return _group; }
            set
            {
                _group = value;
                NotifyPropertyChanged("Group");
            }
        }

        public string ProbeGroup
        {
            // Returns an empty string until a probe group is assigned, so bindings never receive
            // null.
            get { return _probeGroup ?? string.Empty; }
            set
            {
                _probeGroup = value;
                NotifyPropertyChanged("ProbeGroup");
            }
        }

        /// <summary>
        /// Set only by SetGroup and left unchanged for GeneralData.
        /// </summary>
        public int SortingPriority { get; private set; }
        #endregion

        #region Methods
        /// <summary>
        /// Branch order is the priority. A disconnected probe with a non-negative ID is gray
        /// whatever its values, while negative IDs skip that test. Pending or error values then
        /// force the default code. A limit counts only when it is above -5000 and not disabled, and
        /// the high limit is tested first. With high 25 and low 10, a reading of 30 gives code 2
        /// (pink) and a reading of 5 gives 1 (light blue).
        /// </summary>
        private void SetColorCode()
        {
            if (ProbeID >= 0 && !_connected)
                ColorCode = (int)EColorCode.DisconnectedProbe;
            else if (_reading.IsPendingValue() || _highLimit.IsPendingValue() ||
                     _lowLimit.IsPendingValue())
                ColorCode = (int)EColorCode.ActiveProbe;
            else if (_reading.IsErrorValue())
                ColorCode = (int)EColorCode.ActiveProbe;
            else if (_reading > _highLimit && _highLimit > -5000m && HighLimitDisabled == false)
                ColorCode = (int)EColorCode.ActiveProbeHighlimit;
            else if (_reading < _lowLimit && _lowLimit > -5000m && LowLimitDisabled == false)
                ColorCode = (int)EColorCode.ActiveProbeLowLimit;
            else
                ColorCode = (int)EColorCode.ActiveProbe; //default color;
        }

        /// <summary>
        /// Header, group and set rows sort by their own ProbeID. The four instrument types and
        /// Unknown go into the literal My Instruments group, and Unknown always gets priority 0.
        /// GeneralData changes nothing. Any other value throws, and the exception propagates out of
        /// the constructors and the Connected setter.
        /// </summary>
        private void SetGroup()
        {
            switch (Type)
            {
                case ProbeTypeClass.Header:
                    Group = Resources.HeaderGroup;
                    SortingPriority = this.ProbeID;
                    break;
                case ProbeTypeClass.Group:
                    Group = Resources.Group;
                    SortingPriority = this.ProbeID;
                    break;
                case ProbeTypeClass.Set:
                    Group = Resources.SetGroup;
                    SortingPriority = this.ProbeID;
                    break;
                case ProbeTypeClass.Thermometer:
                    Group = "My Instruments";
                    SortingPriority = _connected ? (int)ProbeSortingPriority.Probe : (int)ProbeSortingPriority.DisconnectedProbe;
                    break;
                case ProbeTypeClass.Hygrometer:
                    Group = "My Instruments";
                    SortingPriority = _connected ? (int)ProbeSortingPriority.Probe : (int)ProbeSortingPriority.DisconnectedProbe;
                    break;
                case ProbeTypeClass.Tachometer:
                    Group = "My Instruments";
                    SortingPriority = _connected ? (int)ProbeSortingPriority.Probe : (int)ProbeSortingPriority.DisconnectedProbe;
                    break;
                case ProbeTypeClass.Barometer:
                    Group = "My Instruments";
                    SortingPriority = _connected ? (int)ProbeSortingPriority.Probe : (int)ProbeSortingPriority.DisconnectedProbe;
                    break;
                case ProbeTypeClass.Unknown:
                    Group = "My Instruments";
                    SortingPriority = (int) ProbeSortingPriority.DisconnectedProbe;
                    break;
                case ProbeTypeClass.GeneralData:
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        #endregion

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises PropertyChanged on the calling thread, and only when a handler is attached.
        /// Property names are passed as literal strings, so renaming a property means updating
        /// these strings.
        /// </summary>
        private void NotifyPropertyChanged(String info)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }


        #endregion

        /// <summary>
        /// Legal reading range used by ReadingString for ERROR detection, fixed at construction.
        /// </summary>
        private readonly decimal absoluteMax;
        private readonly decimal absoluteMin;
        /// <summary>
        /// Defaults to false, which is why new items start disconnected.
        /// </summary>
        private bool _connected;

        private readonly IMSDocument _document;
        private string _group;
        private string _probeGroup;
        private string _probeName;
        private decimal _highLimit;
        private decimal _lowLimit;
        private decimal _reading;
        private DateTime _lastUpdated;
        private decimal _offset;
        private bool _HighLimitDisabled;
        private bool _LowLimitDisabled;
        /// <summary>
        /// Disabling a limit changes its string and removes it from the colour check, so both
        /// ColorCode and the string are raised.
        /// </summary>
        public bool HighLimitDisabled
        {
            get { return _HighLimitDisabled; }
            set
            {
                if (_HighLimitDisabled != value)
                {
                    _HighLimitDisabled = value;
                    SetColorCode();
                    NotifyPropertyChanged("ColorCode");
                    NotifyPropertyChanged("HighLimitString");
                }
            }
        }
        public bool LowLimitDisabled
        {
            get { return _LowLimitDisabled; }
            set
            {
                if (_LowLimitDisabled != value)
                {
                    _LowLimitDisabled = value;
                    SetColorCode();
                    NotifyPropertyChanged("ColorCode");
                    NotifyPropertyChanged("LowLimitString");
                }
            }
        }
    }
}
