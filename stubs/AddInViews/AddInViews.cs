// Stand-in for the host program's add-in views (MSDataViewer.AddInViews), which are not to be had:
// only the types and members that Summary2AddIn and the stand-in host use, written from those uses.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace MSDataViewer.AddInViews
{
    /// <summary>What a data viewer add-in offers the host.</summary>
    public interface IMSDataViewer
    {
        IList<IButtonRequestObject> Buttons { get; }
        string Name { get; }
        Version Version { get; }
        IList<IOptionsPage> OptionsPages { get; }
        void InitializeDataViewer(IMSDataViewersHost host);
        void DocumentAdded(IMSDocument theDocument);
        void DocumentRemoved(Guid documentID);
        Version CurrentVersion { get; }
        string UpdateCheckUrl { get; }
    }

    /// <summary>The host as a data viewer add-in sees it.</summary>
    public interface IMSDataViewersHost
    {
        event EventHandler<ButtonStateChangedEventArgs> ButtonStateChangeOccured;
        event EventHandler<CommonEventsEventArgs> ControlGotFocus;
        event EventHandler<CommonEventsEventArgs> ControlLostFocus;
        event EventHandler<CommonEventsEventArgs> DocumentActivated;
        event EventHandler<CommonEventsEventArgs> Print;
        event EventHandler<CommonEventsEventArgs> PrintPreview;

        /// <summary>Shows the control in a child window of the document, or hides it when show is false.</summary>
        void ShowMDIChild(IMSDataViewer viewer, string title, object control, Guid controlID, bool show, Guid documentID);
        void UpdateMDIChildTitle(Guid controlID, string title);
        void ProbeDoubleClick(Guid documentID, int probeID, int screenX, int screenY);
    }

    /// <summary>A later host version.</summary>
    public interface IMSDataViewerHost2 : IMSDataViewersHost
    {
    }

    /// <summary>An options page an add-in may offer.</summary>
    public interface IOptionsPage
    {
    }

    /// <summary>A document holding probes and their readings.</summary>
    public interface IMSDocument
    {
        event EventHandler<NewReadingEventArgs> NewReadingOccured;
        event EventHandler<ProbeInformationEventArgs> ProbeAdded;
        event EventHandler<ProbeInformationEventArgs> ProbeRemoved;
        event EventHandler<ProbeUpdatedEventArgs> ProbeUpdated;
        event EventHandler<UpdateDisplayEventArgs> UpdateDisplayFormat;
        event EventHandler<ReloadDataViewerEventArgs> ReloadDataViewer;

        Guid DocumentGuid { get; }
        bool IsReadOnly { get; }
        string FileNameTitleString { get; }

        IEnumerable<IProbeInformation> RequestListOfProbes();
        /// <summary>Null when the document has no probe of that id.</summary>
        IProbeInformation RequestProbeInformation(int probeID);
        IMSReadingFormat RequestDisplayFormat();
        string GetAddInSettings(Guid addInGuid);
        void SetAddInSettings(Guid addInGuid, string settings);
        void UpdateProbeInformation(int probeID, string name, decimal highLimit, decimal lowLimit, decimal offset);
    }

    public interface IProbeInformation
    {
        int iProbeID { get; }
        string SerialNumber { get; }
        string Name { get; }
        decimal HighLimit { get; }
        decimal LowLimit { get; }
        decimal Offset { get; }
        decimal LastReading { get; }
        DateTime LastReadingTime { get; }
        TORLANOR.ThermaDataStudio.ProbeTypeClass ProbeTypeClass { get; }
        IProbeTypeInformation ProbeType { get; }
        bool ForceConnected { get; }
        /// <summary>Percent, 200 while charging; null when the probe does not report it.</summary>
        int? BatteryLevel { get; }
        /// <summary>Percent; null when the probe does not report it.</summary>
        int? SignalStrength { get; }
    }

    public interface IProbeInformation2 : IProbeInformation
    {
        bool HighLimitDisabled { get; }
        bool LowLimitDisabled { get; }
    }

    public interface IProbeTypeInformation
    {
        string TypeName { get; }
        Image ProbeImage { get; }
        decimal? HighestLegalValue { get; }
        decimal? LowestLegalValue { get; }
        bool ViewerMayAlterAlarmLimits { get; }
        bool ViewerMayAlterName { get; }
        bool ViewerMayAlterTrim { get; }
    }

    /// <summary>The document's display units.</summary>
    public interface IMSReadingFormat
    {
        /// <summary>The value as text in display units; convert is false when the value already is in them.</summary>
        string FormatForDisplay(int probeID, decimal value, bool convert);
        /// <summary>True converts a stored value to display units, false converts back.</summary>
        decimal ConvertReading(ProbeTypeClass type, decimal value, bool toDisplay);
    }

    /// <summary>The kinds of row the viewers show.</summary>
    public enum ProbeTypeClass
    {
        Unknown = 0,
        Thermometer = 1,
        Hygrometer = 2,
        Tachometer = 3,
        Barometer = 4,
        GeneralData = 5,
        Set = 6,
        Group = 7,
        Header = 8
    }

    public static class ProbeTypeClassExtensions
    {
        /// <summary>Every kind but general data has a row in a viewer's table.</summary>
        public static bool IsDisplayable(this ProbeTypeClass type)
        {
            return type != ProbeTypeClass.GeneralData;
        }
    }

    public interface IButtonRequestObject : INotifyPropertyChanged
    {
        Guid Guid { get; }
        string Text { get; }
        bool Enabled { get; set; }
        bool IsChecked { get; set; }
        bool Visible { get; set; }
    }

    /// <summary>A button the add-in asks the host to show; the host follows its changes.</summary>
    public class ButtonRequestObject : IButtonRequestObject
    {
        private bool _enabled, _isChecked, _visible;

        public ButtonRequestObject(Guid buttonId, Image icon, bool isChecked, bool showString, bool showIcon, string text, string category, bool visible)
        {
            Guid = buttonId;
            _isChecked = isChecked;
            Text = text;
            _visible = visible;
            Icon = new MemoryStream();
            icon?.Save(Icon, ImageFormat.Bmp);
        }

        public ButtonRequestObject(Image icon, Guid buttonId, string name, string category, bool visible)
            : this(buttonId, icon, false, true, true, name, category, visible)
        {
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public Guid Guid { get; }
        public string Text { get; }
        public MemoryStream Icon { get; }
        public bool Enabled { get => _enabled; set => Set(ref _enabled, value, nameof(Enabled)); }
        public bool IsChecked { get => _isChecked; set => Set(ref _isChecked, value, nameof(IsChecked)); }
        public bool Visible { get => _visible; set => Set(ref _visible, value, nameof(Visible)); }
        public Stream ToolTipBodyImage { get; set; }
        public string ToolTipBodyText { get; set; }
        public string ToolTipHeaderText { get; set; }
        public bool ToolTipHeaderVisible { get; set; }

        /// <summary>Asks the host to show the ribbon tab this button is on; the stand-in host has one bar, so there is nothing to switch.</summary>
        public void SwitchToTabThisButtonIsOn()
        {
        }

        private void Set(ref bool field, bool value, string name)
        {
            if (field == value) return;
            field = value;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }
    }

    public class ButtonStateChangedEventArgs : EventArgs
    {
        public ButtonStateChangedEventArgs(Guid buttonId, bool newState, Guid documentId)
        {
            ButtonId = buttonId;
            NewState = newState;
            DocumentId = documentId;
        }

        public Guid ButtonId { get; }
        public bool NewState { get; }
        public Guid DocumentId { get; }
    }

    public class CommonEventsEventArgs : EventArgs
    {
        public CommonEventsEventArgs(Guid documentId, Guid controlId)
        {
            DocumentId = documentId;
            ControlId = controlId;
        }

        public Guid DocumentId { get; }
        public Guid ControlId { get; }
    }

    public class NewReadingEventArgs : EventArgs
    {
        public NewReadingEventArgs(int probeID, decimal reading, DateTime time)
        {
            iProbeID = probeID;
            this.reading = reading;
            this.time = time;
        }

        public int iProbeID { get; }
        public decimal reading { get; }
        public DateTime time { get; }
    }

    public class ProbeInformationEventArgs : EventArgs
    {
        public ProbeInformationEventArgs(int probeID)
        {
            this.probeID = probeID;
        }

        public int probeID { get; }
    }

    public class ProbeUpdatedEventArgs : EventArgs
    {
        public ProbeUpdatedEventArgs(IProbeInformation newProbeInformation)
        {
            this.newProbeInformation = newProbeInformation;
        }

        public IProbeInformation newProbeInformation { get; }
    }

    public class UpdateDisplayEventArgs : EventArgs
    {
        public UpdateDisplayEventArgs(IMSReadingFormat displayFormat)
        {
            this.displayFormat = displayFormat;
        }

        public IMSReadingFormat displayFormat { get; }
    }

    public class ReloadDataViewerEventArgs : EventArgs
    {
    }
}
