// Stand-in for the host program's shared assemblies (TORLANOR.ThermaDataStudio.*, DataViewerPipelineCommon),
// which are not to be had: only the types and members that Summary2AddIn and the stand-in host use.
using System;
using System.Globalization;

namespace TORLANOR.ThermaDataStudio
{
    /// <summary>
    /// The host's own probe kinds; each number is that of the matching MSDataViewer.AddInViews.ProbeTypeClass,
    /// so a cast between the two lands on the same kind.
    /// </summary>
    public enum ProbeTypeClass
    {
        Unknown = 0,
        Temperature = 1,
        Humidity = 2,
        Voltage = 3,
        Set = 6
    }
}

namespace TORLANOR.ThermaDataStudio.Help
{
    public enum TargetAudience
    {
        Default,
        TWK
    }

    /// <summary>Help that a plug-in gives the host's help system.</summary>
    public interface IProvideHelp
    {
        string GetFAQHtmlSnippet(TargetAudience audience);
        int GetHelpWeighting(TargetAudience audience);
        byte[] GetHelpPDF(TargetAudience audience);
    }
}

namespace TORLANOR.ThermaDataStudio.ActiveInstrumentsInterfaces
{
    /// <summary>The host's data source side.</summary>
    public interface IMSDataSourceHost10
    {
        /// <summary>Raised when the host wants the add-instrument buttons gone.</summary>
        event EventHandler RemoveAddInstrumentButtons;
    }
}

namespace DataViewerPipelineCommon
{
    public static class TimeServices
    {
        /// <summary>A reading time as the user's culture writes a date and time.</summary>
        public static string FormatDateTime(DateTime time)
        {
            return time.ToString("G", CultureInfo.CurrentCulture);
        }
    }

    /// <summary>The host's sentinel readings: values far below any real reading.</summary>
    public static class ReadingValueExtensions
    {
        /// <summary>-6666.66 stands for a reading that has not arrived yet.</summary>
        public static bool IsPendingValue(this decimal value)
        {
            return value > -6666.67m && value < -6666.65m;
        }

        /// <summary>Anything below -6000 is no real reading.</summary>
        public static bool IsErrorValue(this decimal value)
        {
            return value < -6000m;
        }
    }
}
