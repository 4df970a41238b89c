/*
 * Builds SummaryItem rows for probes of the sample document and checks what each row shows: its
 * text in display units, reading sentinels and errors, disabled limits, colour code, group and
 * sorting priority. Negative ids give the document's special rows, such as the statistics row -2
 * and the span row -4. Special rows keep their colour and sort apart from real probes.
 */
using System;
using System.Collections.Generic;
using DataViewerPipelineCommon;
using StandInHost;
using Xunit;
using ProbeTypeClass = MSDataViewer.AddInViews.ProbeTypeClass;

namespace Summary2AddIn.Tests
{
    public class SummaryItemTests
    {
        /// <summary>
        /// A fixed time past the cutoff checked in the last test, so TimeString gives the formatted
        /// time rather than pending.
        /// </summary>
        private static readonly DateTime Time = new DateTime(2026, 12, 14, 10, 30, 0);
        private readonly StandInDocument _document = new StandInDocument("Test", StandInDocument.SampleProbes());

        /// <summary>The row SummaryControl.AddProbe builds for a probe of the document.</summary>
        private SummaryItem Row(int probeID, decimal reading)
        {
            var probe = (StandInProbe)_document.RequestProbeInformation(probeID);
            probe.LastReading = reading;
            probe.LastReadingTime = Time;
            // When the probe type gives no legal range, the row falls back to -40 to 125, the
            // bounds that decide when a reading shows as ERROR.
            return new SummaryItem(probe.iProbeID, probe.SerialNumber, probe.Name, probe.HighLimit, probe.LowLimit,
                probe.LastReading, probe.LastReadingTime, probe.Offset, (ProbeTypeClass)probe.ProbeTypeClass,
                _document.RequestDisplayFormat(), _document,
                probe.ProbeType.HighestLegalValue ?? 125m, probe.ProbeType.LowestLegalValue ?? -40m);
        }

        [Fact]
        public void ARowShowsTheProbeInDisplayUnitsAndFollowsNewReadings()
        {
            _document.SetFahrenheit(true);
            var row = Row(2, 5m);
            var changed = new List<string>();
            row.PropertyChanged += (s, e) => changed.Add(e.PropertyName);

            Assert.Equal("Fridge", row.ProbeName);
            Assert.Equal("W20000002", row.SerialNumberString);
            Assert.Equal("46.4\u00b0F", row.HighLimitString);
            Assert.Equal("33.8\u00b0F", row.LowLimitString);
            // 5 C is 5 * 1.8 + 32 = 41 F, and the limits of 8 and 1 C give 46.4 and 33.8 F.
            Assert.Equal("41.0\u00b0F", row.ReadingString);
            Assert.Equal(TimeServices.FormatDateTime(Time), row.TimeString);

            row.Reading = 10m;

            // Setting Reading must raise PropertyChanged for ReadingString, or a bound view keeps
            // the old text.
            Assert.Contains("ReadingString", changed);
            Assert.Equal("50.0\u00b0F", row.ReadingString);
        }

        [Fact]
        public void ReadingTextShowsSentinelsAndErrorsPastTheLegalRangeAndItsMargin()
        {
            Assert.Equal("pending", Row(1, StandInProbe.PendingReading).ReadingString);
            // -7777 reads as AUDIT. -40.5 still shows, but -40.6 and 125.6 read ERROR, so a
            // reading slightly past a range bound is tolerated before it counts as an error.
            Assert.Equal("AUDIT", Row(1, -7777m).ReadingString);
            Assert.Equal("-40.5\u00b0C", Row(1, -40.5m).ReadingString);
            Assert.Equal("ERROR", Row(1, -40.6m).ReadingString);
            Assert.Equal("ERROR", Row(1, 125.6m).ReadingString);
        }

        [Fact]
        public void TheSpanRowShowsAConvertedDifference()
        {
            _document.SetFahrenheit(true);

            // Row -4 is a span, a difference, so 10 C becomes 10 * 1.8 = 18 F with no 32 added.
            Assert.Equal("18.0\u00b0F", Row(-4, 10m).ReadingString);
        }

        [Fact]
        public void ADisabledLimitReadsDisabled()
        {
            var row = Row(1, -20m);
            row.HighLimitDisabled = true;

            Assert.Equal("Disabled", row.HighLimitString);
            Assert.Equal("-25.0\u00b0C", row.LowLimitString);
        }

        [Fact]
        public void ColourCodeGreysDisconnectedProbesButNeverSpecialRows()
        {
            var probe = Row(1, -20m);
            // A disconnected probe gives -1. Once connected, -20 sits within probe 1's limits of
            // -25 to -15 and gives 0. Row -1 is never greyed, so its 200 counts as past a limit
            // and gives 2.
            Assert.Equal(-1, probe.ColorCode);
            probe.Connected = true;
            Assert.Equal(0, probe.ColorCode);

            Assert.Equal(2, Row(-1, 200m).ColorCode);
        }

        [Fact]
        public void ColourCodeMarksReadingsPastEnabledLimitsOnly()
        {
            var row = Row(1, -10m);
            row.Connected = true;
            // With probe 1's limits, -10 is above the high limit and gives 2, and -30 is below the
            // low limit and gives 1. Disabling the low limit gives 0. A pending reading gives 0
            // even with both limits enabled.
            Assert.Equal(2, row.ColorCode);

            row.Reading = -30m;
            Assert.Equal(1, row.ColorCode);

            row.LowLimitDisabled = true;
            Assert.Equal(0, row.ColorCode);

            row.Reading = StandInProbe.PendingReading;
            row.LowLimitDisabled = false;
            Assert.Equal(0, row.ColorCode);
        }

        [Fact]
        public void GroupAndSortingPriorityFollowKindAndConnection()
        {
            var probe = Row(3, 50m);
            // Probe 3 sorts at 0 while disconnected and at 3 once connected. The statistics row -2
            // goes into its own group with priority -2.
            Assert.Equal("My Instruments", probe.Group);
            Assert.Equal(0, probe.SortingPriority);
            probe.Connected = true;
            Assert.Equal(3, probe.SortingPriority);

            var statistics = Row(-2, 20m);
            Assert.Equal("Set Group", statistics.Group);
            Assert.Equal(-2, statistics.SortingPriority);
        }

        [Fact]
        public void TimeIsPendingBefore2006()
        {
            var row = Row(1, -20m);
            // The cutoff is exclusive: one second before it reads pending, and the cutoff itself
            // is formatted.
            row.LastUpdated = new DateTime(2005, 12, 31, 23, 59, 59);
            Assert.Equal("pending", row.TimeString);

            row.LastUpdated = new DateTime(2006, 1, 1);
            Assert.Equal(TimeServices.FormatDateTime(new DateTime(2006, 1, 1)), row.TimeString);
        }
    }
}
