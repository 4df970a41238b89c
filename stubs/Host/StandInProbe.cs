// Stand-in for a probe of the host program, which is not to be had (see the README).
using System;
using System.Drawing;
using MSDataViewer.AddInViews;
using TORLANOR.ThermaDataStudio;

namespace StandInHost
{
    /// <summary>A probe as the host's document holds it; its reading is pending until one arrives.</summary>
    public class StandInProbe : IProbeInformation2
    {
        public const decimal PendingReading = -6666.66m;

        public StandInProbe(int id, string serialNumber, string name, StandInProbeType type, decimal highLimit, decimal lowLimit)
        {
            iProbeID = id;
            SerialNumber = serialNumber;
            Name = name;
            ProbeType = type;
            HighLimit = highLimit;
            LowLimit = lowLimit;
            LastReading = PendingReading;
        }

        public int iProbeID { get; }
        public string SerialNumber { get; }
        public string Name { get; set; }
        public decimal HighLimit { get; set; }
        public decimal LowLimit { get; set; }
        public decimal Offset { get; set; }
        public decimal LastReading { get; set; }
        public DateTime LastReadingTime { get; set; }
        public TORLANOR.ThermaDataStudio.ProbeTypeClass ProbeTypeClass => ((StandInProbeType)ProbeType).Kind;
        public IProbeTypeInformation ProbeType { get; }
        public bool ForceConnected { get; set; }
        public int? BatteryLevel { get; set; }
        public int? SignalStrength { get; set; }
        public bool HighLimitDisabled { get; set; }
        public bool LowLimitDisabled { get; set; }
    }

    /// <summary>A kind of probe: its name, image, legal range and what a viewer may change.</summary>
    public class StandInProbeType : IProbeTypeInformation
    {
        public StandInProbeType(string typeName, TORLANOR.ThermaDataStudio.ProbeTypeClass kind, decimal? lowestLegalValue, decimal? highestLegalValue, Image probeImage)
        {
            TypeName = typeName;
            Kind = kind;
            LowestLegalValue = lowestLegalValue;
            HighestLegalValue = highestLegalValue;
            ProbeImage = probeImage;
        }

        public string TypeName { get; }
        public TORLANOR.ThermaDataStudio.ProbeTypeClass Kind { get; }
        public Image ProbeImage { get; }
        public decimal? HighestLegalValue { get; }
        public decimal? LowestLegalValue { get; }
        public bool ViewerMayAlterAlarmLimits { get; set; } = true;
        public bool ViewerMayAlterName { get; set; } = true;
        public bool ViewerMayAlterTrim { get; set; } = true;
    }
}
