// Stand-in for the host program's reading format, which is not to be had (see the README).
using System.Globalization;
using MSDataViewer.AddInViews;

namespace StandInHost
{
    /// <summary>
    /// Temperatures are stored in degrees C and shown in C or F; humidity is shown as stored.
    /// The statistics rows (kind Set) are temperatures.
    /// </summary>
    public class StandInReadingFormat : IMSReadingFormat
    {
        private readonly IMSDocument _document;

        public StandInReadingFormat(IMSDocument document, bool fahrenheit)
        {
            _document = document;
            Fahrenheit = fahrenheit;
        }

        public bool Fahrenheit { get; }

        public decimal ConvertReading(ProbeTypeClass type, decimal value, bool toDisplay)
        {
            if (!Fahrenheit || (type != ProbeTypeClass.Thermometer && type != ProbeTypeClass.Set))
                return value;
            return toDisplay ? value * 1.8m + 32m : (value - 32m) / 1.8m;
        }

        public string FormatForDisplay(int probeID, decimal value, bool convert)
        {
            var probe = _document.RequestProbeInformation(probeID);
            var type = probe == null ? ProbeTypeClass.Set : (ProbeTypeClass)probe.ProbeTypeClass;
            if (convert)
                value = ConvertReading(type, value, true);
            var units = type == ProbeTypeClass.Hygrometer ? "%RH" : Fahrenheit ? "\u00b0F" : "\u00b0C";
            return value.ToString("0.0", CultureInfo.CurrentCulture) + units;
        }
    }
}
