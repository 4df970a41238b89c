/*
 * Holds constant name and version text for the add-in, plus one settable static UpdateURL field.
 */
namespace Summary2AddIn
{
    public class VersionHolder
    {
        public const string CompanyName = "Sample Company Ltd";
        public const string Version = "1.9.8.0";
        public const string Name = "Summary Extension for ThermaData Studio";
        public static string UpdateURL;
    }
}
