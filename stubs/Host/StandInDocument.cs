// Stand-in for a document of the host program, which is not to be had (see the README).
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading;
using DataViewerPipelineCommon;
using MSDataViewer.AddInViews;
using TORLANOR.ThermaDataStudio;

namespace StandInHost
{
    /// <summary>
    /// A document with its probes and, as the host keeps them, the statistics rows -1 to -4: the
    /// maximum, minimum, average and span of the present thermometers' readings.
    /// </summary>
    public class StandInDocument : IMSDocument
    {
        private readonly List<StandInProbe> _probes = new List<StandInProbe>();
        private readonly Dictionary<Guid, string> _addInSettings = new Dictionary<Guid, string>();
        private readonly Random _random = new Random();
        private IMSReadingFormat _displayFormat;
        private Timer _timer;

        public StandInDocument(string title, params StandInProbe[] probes)
        {
            DocumentGuid = Guid.NewGuid();
            FileNameTitleString = title;
            _displayFormat = new StandInReadingFormat(this, false);
            _probes.AddRange(probes);
            var statistics = new StandInProbeType("Statistics", TORLANOR.ThermaDataStudio.ProbeTypeClass.Set, null, null, null)
            {
                ViewerMayAlterName = false,
                ViewerMayAlterTrim = false
            };
            var names = new[] { "Maximum", "Minimum", "Average", "Span" };
            for (var i = 0; i < names.Length; i++)
            {
                _probes.Add(new StandInProbe(-1 - i, string.Empty, names[i], statistics, 125m, -40m));
            }
        }

        /// <summary>Two thermometers, one of them on WiFi, and a hygrometer.</summary>
        public static StandInProbe[] SampleProbes()
        {
            var thermometer = new StandInProbeType("Thermometer", TORLANOR.ThermaDataStudio.ProbeTypeClass.Temperature, -40m, 125m, new Bitmap(150, 150));
            var wifiThermometer = new StandInProbeType("WiFi Thermometer", TORLANOR.ThermaDataStudio.ProbeTypeClass.Temperature, -40m, 125m, new Bitmap(150, 150));
            var hygrometer = new StandInProbeType("Hygrometer", TORLANOR.ThermaDataStudio.ProbeTypeClass.Humidity, 0m, 100m, new Bitmap(150, 150));
            return new[]
            {
                new StandInProbe(1, "A10000001", "Freezer", thermometer, -15m, -25m) { Offset = 0.5m },
                new StandInProbe(2, "W20000002-1", "Fridge", wifiThermometer, 8m, 1m) { BatteryLevel = 70, SignalStrength = 85 },
                new StandInProbe(3, "H30000003", "Store room", hygrometer, 70m, 30m)
            };
        }

        public event EventHandler<NewReadingEventArgs> NewReadingOccured;
#pragma warning disable CS0067 // the stand-in's probes stay in the document
        public event EventHandler<ProbeInformationEventArgs> ProbeAdded;
        public event EventHandler<ProbeInformationEventArgs> ProbeRemoved;
#pragma warning restore CS0067
        public event EventHandler<ProbeUpdatedEventArgs> ProbeUpdated;
        public event EventHandler<UpdateDisplayEventArgs> UpdateDisplayFormat;
        public event EventHandler<ReloadDataViewerEventArgs> ReloadDataViewer;

        public Guid DocumentGuid { get; }
        public bool IsReadOnly => false;
        public string FileNameTitleString { get; }

        public IEnumerable<IProbeInformation> RequestListOfProbes()
        {
            return _probes.ToList();
        }

        public IProbeInformation RequestProbeInformation(int probeID)
        {
            return _probes.FirstOrDefault(p => p.iProbeID == probeID);
        }

        public IMSReadingFormat RequestDisplayFormat()
        {
            return _displayFormat;
        }

        public string GetAddInSettings(Guid addInGuid)
        {
            string settings;
            return _addInSettings.TryGetValue(addInGuid, out settings) ? settings : string.Empty;
        }

        public void SetAddInSettings(Guid addInGuid, string settings)
        {
            _addInSettings[addInGuid] = settings;
        }

        public void UpdateProbeInformation(int probeID, string name, decimal highLimit, decimal lowLimit, decimal offset)
        {
            var probe = _probes.FirstOrDefault(p => p.iProbeID == probeID);
            if (probe == null) return;
            probe.Name = name;
            probe.HighLimit = highLimit;
            probe.LowLimit = lowLimit;
            probe.Offset = offset;
            ProbeUpdated?.Invoke(this, new ProbeUpdatedEventArgs(probe));
        }

        /// <summary>The host's switch of temperature units.</summary>
        public void SetFahrenheit(bool fahrenheit)
        {
            _displayFormat = new StandInReadingFormat(this, fahrenheit);
            UpdateDisplayFormat?.Invoke(this, new UpdateDisplayEventArgs(_displayFormat));
        }

        public void Reload()
        {
            ReloadDataViewer?.Invoke(this, new ReloadDataViewerEventArgs());
        }

        public void StartReadings(TimeSpan interval)
        {
            _timer = new Timer(_ => NextReadings(DateTime.Now), null, TimeSpan.Zero, interval);
        }

        /// <summary>
        /// Each probe's reading takes a random step from the last one (or from the middle of its
        /// limits while none has arrived), then the statistics rows follow.
        /// </summary>
        public void NextReadings(DateTime time)
        {
            foreach (var probe in _probes.Where(p => p.iProbeID > 0))
            {
                var last = probe.LastReading.IsErrorValue() ? (probe.HighLimit + probe.LowLimit) / 2 : probe.LastReading;
                SetReading(probe, Math.Round(last + (decimal)(_random.NextDouble() - 0.5), 1), time);
            }
            var readings = _probes.Where(p => p.iProbeID > 0 && p.ProbeTypeClass == TORLANOR.ThermaDataStudio.ProbeTypeClass.Temperature && !p.LastReading.IsErrorValue())
                .Select(p => p.LastReading).ToList();
            if (readings.Count == 0) return;
            var statistics = new[] { readings.Max(), readings.Min(), Math.Round(readings.Average(), 2), readings.Max() - readings.Min() };
            for (var i = 0; i < statistics.Length; i++)
            {
                SetReading(_probes.First(p => p.iProbeID == -1 - i), statistics[i], time);
            }
        }

        private void SetReading(StandInProbe probe, decimal reading, DateTime time)
        {
            probe.LastReading = reading;
            probe.LastReadingTime = time;
            NewReadingOccured?.Invoke(this, new NewReadingEventArgs(probe.iProbeID, reading, time));
        }
    }
}
