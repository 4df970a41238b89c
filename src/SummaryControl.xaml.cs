/*
 * Shows one row per displayable probe of an IMSDocument in a sortable list view, keeps those rows
 * current from document events, and can print or preview them as a one-page fixed document. The
 * constructor subscribes to the document's events and fills _summaryCollection through
 * LoadControl. It then applies stored settings, taken from the document or, when the document has
 * none, from per-user registry defaults; the Unloaded handler saves settings back and
 * unsubscribes. Handlers that change rows take the write lock on _summaryCollectionLock, and the
 * public entry points marshal their work to the control's thread with Dispatcher.Invoke. Sort
 * state lives in the Tag of the last clicked column header: GridView1OnClick and
 * RestoreSortDeferred set it, SortListView reads it to build a comparer, and the unload and
 * save-defaults handlers turn it into a SortingOnColumn for persistence.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media;
using TORLANOR.ThermaDataStudio;
using MSDataViewer.AddInViews;
using Microsoft.Win32;
using DevComponents.AdvTree;
using MethodInvoker = System.Windows.Forms.MethodInvoker;
using ProbeTypeClass = MSDataViewer.AddInViews.ProbeTypeClass;

namespace Summary2AddIn
{
    public partial class SummaryControl : UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// Set to true when the Loaded event fires; nothing in this class sets it back to false.
        /// </summary>
        public bool isLoaded;
        /// <summary>
        /// Assigned in the constructor and set to null at the end of SummaryControl_Unloaded, after
        /// every event is unhooked. FormTitle and GeneratePrintDocument check it for null, but the
        /// other members dereference it directly, so they must not run after unload.
        /// </summary>
        private IMSDocument _document;
        /// <summary>
        /// Guards _summaryCollection. Each method here that changes rows takes the write lock
        /// through AcquireWriteLock inside a using block, so the lock is released when the block
        /// ends. NewReading holds it only while it looks up the row.
        /// </summary>
        private readonly ReaderWriterLockSlim _summaryCollectionLock = new ReaderWriterLockSlim();
        /// <summary>
        /// Rows are added by AddProbe and flagged connected or disconnected. Only Reload clears
        /// them, so a probe reported as removed keeps its row. SortListView sorts the default view
        /// of listView1.ItemsSource rather than this collection itself.
        /// </summary>
        private readonly ObservableCollection<SummaryItem> _summaryCollection = new ObservableCollection<SummaryItem>();
        /// <summary>
        /// Default comparer, used by SortListView whenever no header holds a sort direction.
        /// </summary>
        private readonly Sorter _sorter = new Sorter();
        /// <summary>
        /// Invoked with this control's Guid and FormTitle when the document raises
        /// ReloadDataViewer.
        /// </summary>
        private Summary2.RequestFormTitleUpdatingDelegate updateFormTitle;
        /// <summary>
        /// Key passed to GetAddInSettings and SetAddInSettings, so each add-in keeps its own
        /// settings string in the document.
        /// </summary>
        private Guid addInGuid;
        /// <summary>
        /// LoadFrom takes a settings string and this control; Save serializes the columns, the
        /// current size and the sort column and direction.
        /// </summary>
        private ISummarySettings settings;
        /// <summary>
        /// When false, the limits, rename and offset menu items are built disabled, whatever the
        /// probe type allows.
        /// </summary>
        private bool _isEnabled;
        /// <summary>
        /// Backing fields for the six Show* properties. Each setter recomputes every column width
        /// through UpdateColumnVisibility.
        /// </summary>
        private bool _ShowProbeName;
        private bool _ShowSerialNumber;
        private bool _ShowHighLimit;
        private bool _ShowLowLimit;
        private bool _ShowReading;
        private bool _ShowLastUpdated;

        /// <summary>
        /// Exposes the live collection itself; ManageGroups_Click walks it to move rows whose group
        /// was deleted.
        /// </summary>
        public ObservableCollection<SummaryItem> SummaryCollection { get { return _summaryCollection; } }


        /// <summary>
        /// Raised by Item_MouseDoubleClick with the document guid, the row's probe id and the
        /// cursor position in screen coordinates.
        /// </summary>
        internal event EventHandler<ProbeDoubleClickedEventArgs> probeDoubleClicked;

        /// <summary>
        /// The order of steps matters: InitializeComponent must come before the Show* setters and
        /// GetGroupDictionary, because they use named XAML elements. Rows are loaded before the
        /// defaults are applied, and the settings load runs last, so anything LoadFrom sets on this
        /// control wins over those defaults.
        /// </summary>
        internal SummaryControl(IMSDocument document, Guid guid, Summary2.RequestFormTitleUpdatingDelegate updateFormTitle, Guid AddinGuid, bool isEnabled)
        {
            addInGuid = AddinGuid;
            this.updateFormTitle = updateFormTitle;
            Guid = guid;
            _isEnabled = isEnabled;
            // Creates listView1, gridView1 and the named columns; UpdateColumnVisibility and
            // GetGroupDictionary throw if called before this.
            InitializeComponent();
            // FormTitle builds on this value, so the title shown for the control starts with the
            // localized form title.
            Name = Summary2AddIn.Properties.Resources.FormTitle;
            Unloaded += SummaryControl_Unloaded;
            Loaded += SummaryControl_Loaded;

            _document = document;
            // These six subscriptions are undone in the same order in SummaryControl_Unloaded;
            // keep the two lists in step when adding an event.
            _document.NewReadingOccured += theDocument_NewReadingOccured;
            _document.ProbeAdded += theDocument_ProbeAdded;
            _document.ProbeRemoved += theDocument_ProbeRemoved;
            _document.UpdateDisplayFormat += theDocument_UpdateDisplayFormat;
            _document.ReloadDataViewer += theDocument_ReloadDataViewer;
            _document.ProbeUpdated += theDocument_ProbeUpdated;
            // Fills and sorts the rows before any column defaults are set.
            LoadControl();
            // Reading, limits, name and last-updated columns are shown by default, while the
            // serial number column starts hidden unless the scan below finds a probe type name
            // containing "wifi".
            ShowReading = true;

            bool foundWireless = false;
            foreach (var probeInfo in document.RequestListOfProbes())
            {
                // The null-conditional chain treats a missing probe, ProbeType or TypeName as no
                // match; the comparison is case-insensitive, so a type name "WiFi-Temp" becomes
                // "wifi-temp" and matches.
                if (probeInfo?.ProbeType?.TypeName?.ToLowerInvariant().Contains("wifi") == true)
                {
                    foundWireless = true;
                }
            }
            if (foundWireless)
            {
                ShowSerialNumber = true;
            }

            ShowHighLimit = true;
            ShowLowLimit = true;
            ShowProbeName = true;
            ShowLastUpdated = true;

            // An empty settings string from the document is taken to mean the document has no
            // saved layout yet, so the registry defaults written by
            // SaveColumnLayoutAsDefault_Click are used instead.
            settings = new SummarySettingsV2();
            var configString = _document.GetAddInSettings(addInGuid);
            if (string.IsNullOrEmpty(configString))
            {
                // CreateSubKey opens the per-user key, creating it if absent; it is the same key
                // SaveColumnLayoutAsDefault_Click writes to.
                using (var key = Registry.CurrentUser.CreateSubKey(@"Software\TORLANOR Ltd\ThermaData Studio\Summary"))
                {
                    if (key != null)
                    {
                        // The default of string.Empty means a missing value yields an empty
                        // string, and then LoadFrom is skipped and the coded defaults stand.
                        var defaultConfigString = key.GetValue("NewDocumentDefaults", string.Empty).ToString();
                        if (!string.IsNullOrEmpty(defaultConfigString))
                        {
                            settings.LoadFrom(defaultConfigString, this);
                        }
                    }
                }
            }
            else
            {
                settings.LoadFrom(configString, this);
            }
            // The && operators bind tighter than ||, so the fallback size is applied when both
            // minimums are NaN or when both are below 0.1. For example, MinWidth 0 and MinHeight 0
            // gets 650 by 405, but MinWidth 0 with MinHeight 300 is kept as it is.
            if (double.IsNaN(MinWidth) && double.IsNaN(MinHeight) ||
                MinWidth < 0.1 && MinHeight < 0.1)
            {
                const double height = 405;
                const double width = 650;
                MinHeight = height;
                MinWidth = width;
            }
            // Seeds the group expanded-state store with "My Instruments" marked expanded;
            // ManageGroups_Click moves rows whose group no longer exists back to this name.
            var dictionary = GetGroupDictionary();
            dictionary.Add("My Instruments", true);
        }

        /// <summary>
        /// Stores the dictionary in the PersistGroupExpandedStateBehavior attached property on
        /// listView1 and creates it on first use, so every caller shares one instance. Keys are
        /// group names and values are their expanded flags.
        /// </summary>
        public IDictionary<object, bool> GetGroupDictionary()
        {
            var expandedState = (IDictionary<object, bool>)listView1.GetValue(PersistGroupExpandedStateBehavior.ExpandedStateStoreProperty);
            if (expandedState == null)
            {
                expandedState = new Dictionary<object, bool>();
                listView1.SetValue(PersistGroupExpandedStateBehavior.ExpandedStateStoreProperty, expandedState);
            }
            return expandedState;
        }

        /// <summary>
        /// Fires only when the sender is a ListViewItem whose content is a SummaryItem and
        /// GetCursorInfo succeeds; otherwise the double-click is ignored.
        /// </summary>
        private void Item_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            var lvi = sender as ListViewItem;

            if (lvi != null)
            {
                var item = lvi.Content as SummaryItem;

                if (item != null)
                {
                    var cursorInfo = new NativeMethods.CURSORINFO();
                    // GetCursorInfo expects cbSize to hold the size of the structure, so it is
                    // filled with the marshalled size of CURSORINFO before the call.
                    cursorInfo.cbSize = Marshal.SizeOf(typeof(NativeMethods.CURSORINFO));

                    if (NativeMethods.GetCursorInfo(out cursorInfo))
                    {
                        // Copies the event to a local, so the null check and the call see the same
                        // delegate even if a handler is removed at that moment.
                        var handler = probeDoubleClicked;

                        handler?.Invoke(sender, new ProbeDoubleClickedEventArgs(GetDocumentGuid(), item.ProbeID, cursorInfo.ptScreenPos.x, cursorInfo.ptScreenPos.y));
                    }
                }
            }
        }

        /// <summary>
        /// Updates the first row whose ProbeID matches the new information, then spreads its new
        /// group to every row sharing its SerialNumberCommon. For example, rows with ids 3 and 4
        /// both have common serial "X1"; probe 3 renamed "Freezer" gets ProbeGroup "Freezer", and
        /// the second pass gives row 4 "Freezer" too.
        /// </summary>
        private void theDocument_ProbeUpdated(object sender, ProbeUpdatedEventArgs e)
        {
            using (_summaryCollectionLock.AcquireWriteLock())
            {
                var serial = string.Empty;
                var newGroup = string.Empty;
                foreach (var item in _summaryCollection)
                {
                    if (item.ProbeID == e.newProbeInformation.iProbeID)
                    {
                        item.HighLimit = e.newProbeInformation.HighLimit;
                        // Only IProbeInformation2 carries the limit-disable flags; for other
                        // information objects both flags are reset to false, so no limit stays
                        // disabled from an earlier update.
                        if (e.newProbeInformation is IProbeInformation2 info2)
                        {
                            item.HighLimitDisabled = info2.HighLimitDisabled;
                            item.LowLimitDisabled = info2.LowLimitDisabled;
                        }
                        else
                        {
                            item.HighLimitDisabled = false;
                            item.LowLimitDisabled = false;
                        }
                        item.LowLimit = e.newProbeInformation.LowLimit;
                        item.Offset = e.newProbeInformation.Offset;
                        item.ProbeName = e.newProbeInformation.Name;
                        // The group follows the new probe name, the same rule AddProbe uses for a
                        // probe with no earlier row on its serial.
                        item.ProbeGroup = e.newProbeInformation.Name;
                        serial = item.SerialNumberCommon;
                        newGroup = item.ProbeGroup;
                        break;
                    }
                }

                // The second pass is skipped when no row matched, or when the matched row's
                // SerialNumberCommon is empty, because serial keeps its initial empty value.
                if (serial != string.Empty)
                {
                    foreach (var item in _summaryCollection)
                    {
                        if (item.SerialNumberCommon == serial)
                        {
                            item.ProbeGroup = newGroup;
                        }
                    }
                }
            }

            // Resorts after the write lock is released; Dispatcher.Invoke waits for the sort to
            // finish, so the handler returns only once the view is reordered.
            Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new MethodInvoker(SortListView));
        }

        private void theDocument_ReloadDataViewer(object sender, ReloadDataViewerEventArgs e)
        {
            // Only the title is refreshed, through the callback and at Background priority; the
            // rows themselves are left untouched.
            Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Background, new MethodInvoker(() => updateFormTitle(Guid, FormTitle)));
        }

        /// <summary>
        /// Applies the new display format to every row under the write lock, then refreshes the
        /// list so the cells are drawn again with that format.
        /// </summary>
        private void theDocument_UpdateDisplayFormat(object sender, UpdateDisplayEventArgs e)
        {
            using (_summaryCollectionLock.AcquireWriteLock())
            {
                foreach (var item in _summaryCollection)
                {
                    item.DisplayFormat = e.displayFormat;
                }
            }
            listView1.Items.Refresh();
        }

        /// <summary>
        /// Turns the last clicked header into a SortingOnColumn by comparing its column against the
        /// six named columns. Both values stay null when no header was clicked or its Tag holds no
        /// direction.
        /// </summary>
        private void SummaryControl_Unloaded(object sender, RoutedEventArgs e)
        {
            SortingOnColumn? sortingColumn = null;
            eSortDirection? sortingDirection = null;
            if (_lastHeaderClicked != null)
            {
                // The as operator on a nullable type yields null when Tag is null or holds any
                // other type, so HasValue is false in that case.
                sortingDirection = _lastHeaderClicked.Tag as eSortDirection?;
                if (sortingDirection.HasValue)
                {
                    if (Equals(_lastHeaderClicked.Column, ProbeNameColumn))
                        sortingColumn = SortingOnColumn.ProbeName;
                    if (Equals(_lastHeaderClicked.Column, SerialNumberColumn))
                        sortingColumn = SortingOnColumn.SerialNumber;
                    if (Equals(_lastHeaderClicked.Column, HighLimitColumn))
                        sortingColumn = SortingOnColumn.HighLimit;
                    if (Equals(_lastHeaderClicked.Column, LowLimitColumn))
                        sortingColumn = SortingOnColumn.LowLimit;
                    if (Equals(_lastHeaderClicked.Column, ReadingColumn))
                        sortingColumn = SortingOnColumn.Reading;
                    if (Equals(_lastHeaderClicked.Column, LastUpdatedColumn))
                        sortingColumn = SortingOnColumn.LastUpdated;
                }
            }

            // Settings are saved before the events are unhooked and _document is cleared, because
            // SetAddInSettings needs the document.
            _document.SetAddInSettings(addInGuid, settings.Save(((GridView)listView1.View).Columns, ActualWidth, ActualHeight, sortingColumn, sortingDirection));
            _document.NewReadingOccured -= theDocument_NewReadingOccured;
            _document.ProbeAdded -= theDocument_ProbeAdded;
            _document.ProbeRemoved -= theDocument_ProbeRemoved;
            _document.UpdateDisplayFormat -= theDocument_UpdateDisplayFormat;
            _document.ReloadDataViewer -= theDocument_ReloadDataViewer;
            _document.ProbeUpdated -= theDocument_ProbeUpdated;
            // From here on FormTitle returns Name alone, and members that use _document without a
            // null check would throw.
            _document = null;
        }

        private void theDocument_ProbeRemoved(object sender, ProbeInformationEventArgs e)
        {
            ProbeRemoved(e.probeID);
        }

        private void theDocument_ProbeAdded(object sender, ProbeInformationEventArgs e)
        {
            // Looks up the full probe information by id; ProbeAdded ignores a null result.
            ProbeAdded(_document.RequestProbeInformation(e.probeID));
        }

        private void theDocument_NewReadingOccured(object sender, NewReadingEventArgs e)
        {
            // Calls NewReading on the thread that raised the event; NewReading uses the Dispatcher
            // only for its resort.
            NewReading(new SummaryReading(e.iProbeID, e.reading, e.time));
        }

        /// <summary>
        /// Adds each displayable probe without sorting each one, then sorts once at the end. The
        /// cast to the add-in's ProbeTypeClass is what exposes IsDisplayable, so non-displayable
        /// probe types get no row.
        /// </summary>
        private void LoadControl()
        {
            foreach (var probeInfo in _document.RequestListOfProbes())
            {
                if (((ProbeTypeClass)probeInfo.ProbeTypeClass).IsDisplayable())
                {

                    AddProbe(probeInfo, false);
                }
            }
            SortListView();
        }

        public bool TemperatureStatsVisible { get { return false; } set { } }

        public bool HumidityStatsVisible { get { return false; } set { } }

        public bool VoltageStatsVisible { get { return false; } set { } }

        /// <summary>
        /// Joins Name and the document's file title with " - "; for example, Name "Summary" and
        /// file title "Line3" give "Summary - Line3". After unload it returns Name alone.
        /// </summary>
        public string FormTitle
        {
            get
            {
                // ReSharper disable once ConvertIfStatementToReturnStatement
                if (_document != null)
                {
                    return Name + " - " + _document.FileNameTitleString;
                }
                return Name;
            }
        }

        /// <summary>
        /// Each Show* setter follows this pattern: store the flag, raise PropertyChanged with the
        /// literal property name, then recompute all six column widths. A rename of the property
        /// must also update the string.
        /// </summary>
        public bool ShowProbeName
        {
            get => _ShowProbeName;
            set
            {
                _ShowProbeName = value;
                OnPropertyChanged("ShowProbeName");
                UpdateColumnVisibility();
            }
        }

        public bool ShowSerialNumber
        {
            get => _ShowSerialNumber;
            set
            {
                _ShowSerialNumber = value;
                OnPropertyChanged("ShowSerialNumber");
                UpdateColumnVisibility();
            }
        }

        public bool ShowHighLimit
        {
            get => _ShowHighLimit;
            set
            {
                _ShowHighLimit = value;
                OnPropertyChanged("ShowHighLimit");
                UpdateColumnVisibility();
            }
        }

        public bool ShowLowLimit
        {
            get => _ShowLowLimit;
            set
            {
                _ShowLowLimit = value;
                OnPropertyChanged("ShowLowLimit");
                UpdateColumnVisibility();
            }
        }

        public bool ShowReading
        {
            get => _ShowReading;
            set
            {
                _ShowReading = value;
                OnPropertyChanged("ShowReading");
                UpdateColumnVisibility();
            }
        }

        public bool ShowLastUpdated
        {
            get => _ShowLastUpdated;
            set
            {
                _ShowLastUpdated = value;
                OnPropertyChanged("ShowLastUpdated");
                UpdateColumnVisibility();
            }
        }

        public bool IsExpanded => true;

        /// <summary>
        /// Hides a column by setting its width to 0 rather than removing it, so the column
        /// collection keeps its order and the fixed indexes in RestoreSortDeferred still point at
        /// the same columns. Any width the user set by hand is replaced on every Show* change.
        /// </summary>
        private void UpdateColumnVisibility()
        {
            LastUpdatedColumn.Width = ShowLastUpdated ? 140 : 0;
            ReadingColumn.Width = ShowReading ? 100 : 0;
            HighLimitColumn.Width = ShowHighLimit ? 100 : 0;
            LowLimitColumn.Width = ShowLowLimit ? 100 : 0;
            SerialNumberColumn.Width = ShowSerialNumber ? 100 : 0;
            ProbeNameColumn.Width = ShowProbeName ? 140 : 0;
        }

        /// <summary>
        /// Filters out null and non-displayable probes before marshalling, then runs AddProbe on
        /// the control's thread with sorting on, and waits for it through Dispatcher.Invoke.
        /// </summary>
        public void ProbeAdded(IProbeInformation probeInfo)
        {
            if (probeInfo != null)
            {
                if (((ProbeTypeClass)probeInfo.ProbeTypeClass).IsDisplayable())
                {
                    Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal,
                        new AddProbeDelegate(AddProbe),
                        probeInfo, true);
                }
            }
        }

        /// <summary>
        /// These public entry points all marshal to the control's thread with Dispatcher.Invoke,
        /// which blocks the caller until the work is done; each uses a typed delegate so the
        /// arguments match the target method.
        /// </summary>
        public void ProbeRemoved(int probeID)
        {
            Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal,
                new RemoveProbeDelegate(RemoveProbe), probeID);
        }

        public void GotReading(int probeID, decimal reading, DateTime time)
        {
            // SummaryReading bundles the three values so they pass through Invoke as a single
            // argument to NewReading.
            Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal,
                new NewReadingDelegate(NewReading), new SummaryReading(probeID, reading, time));
        }

        public void UpdateProbeInfo(int probeID, string probeName, decimal highLimit, decimal lowLimit, decimal offset)
        {
            // UpdateInfo bundles the five values so UpdateItem receives them as a single argument.
            Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal,
                new UpdateItemDelegate(UpdateItem),
                new UpdateInfo(probeID, probeName, highLimit, lowLimit, offset));
        }

        public void ReloadControl()
        {
            Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal,
                new ReloadDelegate(Reload));
        }

        /// <summary>
        /// Adds a row only when no row has this ProbeID; for a known id it just marks the first
        /// matching row connected. Either way the change happens under the write lock.
        /// </summary>
        private void AddProbe(IProbeInformation probeInfo, bool sort)
        {
            using (_summaryCollectionLock.AcquireWriteLock())
            {
                var matchingItems = _summaryCollection.Where(row => row.ProbeID == probeInfo.iProbeID).ToArray();
                if (!matchingItems.Any())
                {

                    switch (probeInfo.ProbeTypeClass)
                    {
                        case TORLANOR.ThermaDataStudio.ProbeTypeClass.Temperature:
                            TemperatureStatsVisible = true;
                            break;
                        case TORLANOR.ThermaDataStudio.ProbeTypeClass.Humidity:
                            HumidityStatsVisible = true;
                            break;
                        case TORLANOR.ThermaDataStudio.ProbeTypeClass.Voltage:
                            VoltageStatsVisible = true;
                            break;
                    }
                    // The legal range defaults to -40 to 125 and each end is replaced separately
                    // when the probe type supplies it; for example, HighestLegalValue null and
                    // LowestLegalValue -50 give a range of -50 to 125.
                    decimal maxValue = 125.0m, minValue = -40.0m;
                    if (probeInfo.ProbeType.HighestLegalValue != null)
                    {
                        maxValue = (decimal)probeInfo.ProbeType.HighestLegalValue;
                    }
                    if (probeInfo.ProbeType.LowestLegalValue != null)
                    {
                        minValue = (decimal)probeInfo.ProbeType.LowestLegalValue;
                    }

                    var summaryItem = new SummaryItem(probeInfo.iProbeID, probeInfo.SerialNumber, probeInfo.Name, probeInfo.HighLimit,
                                                      probeInfo.LowLimit, probeInfo.LastReading, probeInfo.LastReadingTime,
                                                      probeInfo.Offset, (ProbeTypeClass)probeInfo.ProbeTypeClass, _document.RequestDisplayFormat(), _document,
                                                      maxValue, minValue);
                    // ForceConnected marks the row connected at once; otherwise its Connected
                    // state is whatever the SummaryItem constructor sets, until a reading arrives.
                    if (probeInfo.ForceConnected)
                    {
                        summaryItem.Connected = true;
                    }

                    // The group starts as the probe name, and then the first existing row with the
                    // same SerialNumberCommon, if any, passes on its group, so probes of one
                    // device stay together.
                    summaryItem.ProbeGroup = probeInfo.Name;
                    foreach (var existingItem in _summaryCollection)
                    {
                        if (summaryItem.SerialNumberCommon == existingItem.SerialNumberCommon)
                        {
                            summaryItem.ProbeGroup = existingItem.ProbeGroup;
                            break;
                        }
                    }
                    // ProbeAdded routes through the Dispatcher so that this Add, which raises
                    // CollectionChanged for the bound list, runs on the control's thread.
                    _summaryCollection.Add(summaryItem);
                    // LoadControl passes false here and sorts once after the whole batch, so a
                    // full load does not resort for every row.
                    if (sort) SortListView();
                }
                else
                {
                    matchingItems.First().Connected = true;
                }
            }
        }

        /// <summary>
        /// Does not delete the row; it marks the first row with this id disconnected and then
        /// resorts after the lock is released, so the row's place can follow its new state.
        /// </summary>
        private void RemoveProbe(int probeID)
        {
            using (_summaryCollectionLock.AcquireWriteLock())
            {
                var matchingItems = _summaryCollection.Where(row => row.ProbeID == probeID).ToArray();
                if (matchingItems.Any())
                {
                    matchingItems.ElementAt(0).Connected = false;
                }
            }
            SortListView();
        }

        /// <summary>
        /// Ignores readings for unknown ids. The Reading is set before the connected check, and a
        /// row that was disconnected is marked connected and the list resorted before LastUpdated
        /// is written.
        /// </summary>
        private void NewReading(SummaryReading summaryReading)
        {
            SummaryItem item = null;
            using (_summaryCollectionLock.AcquireWriteLock())
            {
                var matchingItems = _summaryCollection.Where(row => row.ProbeID == summaryReading.ProbeID).ToArray();
                if (!matchingItems.Any()) return;
                item = matchingItems.ElementAt(0);
            }
            item.Reading = summaryReading.Reading;
            if (!item.Connected)
            {
                item.Connected = true;
                // Dispatcher.Invoke lets this run from the thread that raised NewReadingOccured
                // while the sort itself runs on the control's thread.
                Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new MethodInvoker(SortListView));
            }
            item.LastUpdated = summaryReading.Time;
        }

        /// <summary>
        /// Copies only the values that differ onto the first matching row and ignores unknown ids.
        /// Unlike theDocument_ProbeUpdated, it leaves ProbeGroup and the limit-disable flags as
        /// they are.
        /// </summary>
        private void UpdateItem(UpdateInfo updateInfo)
        {
            using (_summaryCollectionLock.AcquireWriteLock())
            {
                var matchingItems = _summaryCollection.Where(row => row.ProbeID == updateInfo.ProbeID).ToArray();
                if (!matchingItems.Any()) return;
                var summaryItem = matchingItems.ElementAt(0);
                if (summaryItem.HighLimit != updateInfo.HighLimit)
                    summaryItem.HighLimit = updateInfo.HighLimit;
                if (summaryItem.LowLimit != updateInfo.LowLimit)
                    summaryItem.LowLimit = updateInfo.LowLimit;
                if (summaryItem.Offset != updateInfo.Offset)
                    summaryItem.Offset = updateInfo.Offset;
                if (summaryItem.ProbeName != updateInfo.ProbeName)
                    summaryItem.ProbeName = updateInfo.ProbeName;
            }
        }

        /// <summary>
        /// Clears every row and rebuilds the list from the document's current probe list, then
        /// forces a layout pass. The group dictionary and the sort state are left as they are.
        /// </summary>
        private void Reload()
        {
            using (_summaryCollectionLock.AcquireWriteLock())
            {
                _summaryCollection.Clear();
                LoadControl();
                UpdateLayout();
            }
        }

        /// <summary>
        /// Builds the comparer from the last clicked header and applies it to the default view.
        /// When ItemsSource has no ListCollectionView nothing happens. Example: the Reading header
        /// with Tag Descending gives SorterForHeader(Reading, Descending), whose multiplier is -1,
        /// so higher readings come first within each priority.
        /// </summary>
        private void SortListView()
        {
            var view = CollectionViewSource.GetDefaultView(listView1.ItemsSource) as ListCollectionView;
            if (view != null)
            {
                IComparer sorter = _sorter;
                if (_lastHeaderClicked != null)
                {
                    if (_lastHeaderClicked.Tag is eSortDirection tag)
                    {
                        if (Equals(_lastHeaderClicked.Column, ProbeNameColumn))
                            sorter = new SorterForHeader(SortingOnColumn.ProbeName, tag);
                        if (Equals(_lastHeaderClicked.Column, SerialNumberColumn))
                            sorter = new SorterForHeader(SortingOnColumn.SerialNumber, tag);
                        if (Equals(_lastHeaderClicked.Column, HighLimitColumn))
                            sorter = new SorterForHeader(SortingOnColumn.HighLimit, tag);
                        if (Equals(_lastHeaderClicked.Column, LowLimitColumn))
                            sorter = new SorterForHeader(SortingOnColumn.LowLimit, tag);
                        if (Equals(_lastHeaderClicked.Column, ReadingColumn))
                            sorter = new SorterForHeader(SortingOnColumn.Reading, tag);
                        if (Equals(_lastHeaderClicked.Column, LastUpdatedColumn))
                            sorter = new SorterForHeader(SortingOnColumn.LastUpdated, tag);
                    }
                }
                // Assigning CustomSort makes the view resort with the new comparer, and
                // Items.Refresh then redraws the rows.
                view.CustomSort = sorter;
                listView1.Items.Refresh();
            }
        }

        /// <summary>
        /// Column widths and header arrows need the visual tree, so they are applied here rather
        /// than in the constructor. A pending sort from RestoreSort is used once and then cleared,
        /// so a later Loaded event falls back to ascending by serial number.
        /// </summary>
        private void SummaryControl_Loaded(object sender, RoutedEventArgs e)
        {
            isLoaded = true;
            UpdateColumnVisibility();
            if (DeferredRestoreSort != null)
            {
                RestoreSortDeferred(DeferredRestoreSort);
                DeferredRestoreSort = null;
            }
            else
            {
                RestoreSortDeferred(new Tuple<SortingOnColumn, eSortDirection>(SortingOnColumn.SerialNumber, eSortDirection.Ascending));
            }
            SortListView();
        }

        /// <summary>
        /// Set by RestoreSort and used at the next Loaded, because column headers can only be found
        /// once the control is in the visual tree.
        /// </summary>
        public Tuple<SortingOnColumn, eSortDirection> DeferredRestoreSort = null;

        /// <summary>
        /// Rebuilds the menu each time from the first selected row, which need not be the row that
        /// was right-clicked. With no selection, no SummaryItem or no probe information it returns
        /// early and the menu keeps its previous items.
        /// </summary>
        private void listView1_ContextMenuOpening(object sender, ContextMenuEventArgs e)
        {
            var lvi = sender as ListViewItem;
            if (lvi == null) return;
            var cm = lvi.ContextMenu;

            if (listView1.SelectedItems.Count == 0) { return; }

            var selectedItem = listView1.SelectedItems[0] as SummaryItem;

            if (selectedItem == null) { return; }

            var probeInfo = _document.RequestProbeInformation(selectedItem.ProbeID);

            if (probeInfo == null) { return; }

            cm.Items.Clear();

            var limitsMenuItem = new MenuItem {
                Header = Summary2AddIn.Properties.Resources.Limits,
                IsEnabled = _isEnabled && probeInfo.ProbeType.ViewerMayAlterAlarmLimits
            };
            limitsMenuItem.Click += AlarmLimits_Click;

            // Rows with a negative ProbeID get only the limits item; probe information, rename,
            // offset and group management are offered only for ids of zero or more.
            if (selectedItem.ProbeID < 0)
            {
                cm.Items.Add(limitsMenuItem);
            }
            else
            {
                var probeInformationMenu = new MenuItem
                {
                    Header = Summary2AddIn.Properties.Resources.MenuItem2
                };
                probeInformationMenu.Click += ProbeInformation_Click;

                var renameMenuItem = new MenuItem
                {
                    Header = Summary2AddIn.Properties.Resources.Probe,
                    IsEnabled = _isEnabled && probeInfo.ProbeType.ViewerMayAlterName
                };
                renameMenuItem.Click += RenameProbe_Click;

                var offsetMenuItem = new MenuItem
                {
                    Header = Summary2AddIn.Properties.Resources.Offset,
                    IsEnabled = _isEnabled && probeInfo.ProbeType.ViewerMayAlterTrim
                };
                offsetMenuItem.Click += ProbeOffset_Click;

                var groupMenuItem = new MenuItem
                {
                    Header = "Manage Groups..."
                };
                // Group management is always enabled, unlike the editing items above.
                groupMenuItem.Click += ManageGroups_Click;

                cm.Items.Add(limitsMenuItem);
                cm.Items.Add(probeInformationMenu);
                cm.Items.Add(renameMenuItem);
                cm.Items.Add(offsetMenuItem);
                cm.Items.Add(groupMenuItem);
            }
        }

        /// <summary>
        /// Takes the row from the menu item's Tag and sets its Group to the item's header text,
        /// then resorts; it does nothing when Source is not a MenuItem or Tag holds no SummaryItem.
        /// </summary>
        private void MenuItem_Checked(object sender, RoutedEventArgs e)
        {
            var item = e.Source as MenuItem;
            if (item != null)
            {
                var s = item.Tag as SummaryItem;

                if (s != null)
                {
                    s.Group = item.Header.ToString();

                    SortListView();
                }
            }
        }

        /// <summary>
        /// Opens a modal dialog with the current group names, then brings the expanded-state
        /// dictionary in line with the dialog's list. New groups are added as expanded, dropped
        /// groups are removed, and any row left in a dropped group moves to "My Instruments". The
        /// list is resorted only if some row moved.
        /// </summary>
        private void ManageGroups_Click(object sender, RoutedEventArgs e)
        {
            var dictionary = GetGroupDictionary();
            var grouping = new ManageGroupsControl(dictionary.Keys.ToList().Cast<string>());

            var conWindow = new Window
            {
                Title = "Manage Groups",
                Content = grouping,
                SizeToContent = SizeToContent.WidthAndHeight,
                ResizeMode = ResizeMode.NoResize
            };
            conWindow.ShowDialog();
            foreach (var item in grouping.ListOfGroups)
            {
                if (!dictionary.ContainsKey(item))
                {
                    // Adds through the key/value pair form of Add; new groups start expanded.
                    dictionary.Add(new KeyValuePair<object, bool>(item, true));
                }
            }

            // Names to delete are gathered first, because a dictionary cannot be changed while it
            // is being enumerated.
            var listToRemove = new List<string>();
            foreach (var item in dictionary)
            {
                if (!grouping.ListOfGroups.Contains(item.Key.ToString()))
                {
                    listToRemove.Add(item.Key.ToString());
                }
            }

            foreach (var item in listToRemove)
            {
                dictionary.Remove(item);
            }

            var sort = false;
            foreach (var item in SummaryCollection)
            {
                if (!dictionary.ContainsKey(item.Group))
                {
                    item.Group = "My Instruments";
                    sort = true;
                }
            }
            if (sort)
            {
                SortListView();
            }
        }

        /// <summary>
        /// Assumes a selected row exists, since the menu is built only when one does. On OK it
        /// sends the new limits to the document and keeps the name and offset. No row is changed
        /// here; rows take new limits in theDocument_ProbeUpdated.
        /// </summary>
        private void AlarmLimits_Click(object sender, RoutedEventArgs e)
        {
            var selectedItem = listView1.SelectedItems[0] as SummaryItem;

            if (selectedItem == null) { return; }

            var probeInfo = _document.RequestProbeInformation(selectedItem.ProbeID);

            if (probeInfo == null) { return; }

            using (var limitForm = new AlarmLimitsForm(probeInfo, _document))
            {
                if (limitForm.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    _document.UpdateProbeInformation(probeInfo.iProbeID,
                        probeInfo.Name, limitForm.HighLimit, limitForm.LowLimit,
                        probeInfo.Offset);
                }
            }
        }

        /// <summary>
        /// Returns without showing anything for rows whose probe id is negative. Any exception,
        /// including one from the form, is shown in a message box instead of being passed on.
        /// </summary>
        private void ProbeInformation_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                var selectedItem = listView1.SelectedItems[0] as SummaryItem;

                if (selectedItem == null) { return; }

                var probeInfo = _document.RequestProbeInformation(selectedItem.ProbeID);

                if (probeInfo == null) { return; }

                if (probeInfo.iProbeID < 0) { return; }

                using (var probeInformationForm = new ProbeInformationForm2(probeInfo, probeInfo.ProbeType, _document))
                {
                    probeInformationForm.ShowDialog();
                }
            }
            catch (Exception ex) { System.Windows.Forms.MessageBox.Show(ex.Message); }
        }

        /// <summary>
        /// On OK it sends the new name to the document and keeps the limits and offset from the
        /// probe information read before the dialog opened.
        /// </summary>
        private void RenameProbe_Click(object sender, RoutedEventArgs e)
        {
            var selectedItem = listView1.SelectedItems[0] as SummaryItem;

            if (selectedItem == null) { return; }

            var probeInfo = _document.RequestProbeInformation(selectedItem.ProbeID);

            if (probeInfo == null) { return; }

            using (var renameForm = new RenameProbeForm(probeInfo.Name))
            {
                if (renameForm.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    _document.UpdateProbeInformation(probeInfo.iProbeID,
                        renameForm.FinalName, probeInfo.HighLimit, probeInfo.LowLimit,
                        probeInfo.Offset);
                }
            }
        }

        /// <summary>
        /// On OK it sends the new offset to the document and keeps the name and limits from the
        /// probe information read before the dialog opened.
        /// </summary>
        private void ProbeOffset_Click(object sender, RoutedEventArgs e)
        {
            var selectedItem = listView1.SelectedItems[0] as SummaryItem;

            if (selectedItem == null) { return; }

            var probeInfo = _document.RequestProbeInformation(selectedItem.ProbeID);

            if (probeInfo == null) { return; }

            using (var offsetForm = new OffsetForm(probeInfo, _document))
            {
                if (offsetForm.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    _document.UpdateProbeInformation(probeInfo.iProbeID,
                        probeInfo.Name, probeInfo.HighLimit, probeInfo.LowLimit,
                        offsetForm.Offset);
                }
            }
        }

        internal void Print()
        {
            var pd = new PrintDialog
            {
                PageRangeSelection = PageRangeSelection.AllPages,
                UserPageRangeEnabled = true
            };

            // ShowDialog returns a nullable bool, so printing happens only on an explicit true;
            // cancelling or closing the dialog prints nothing.
            var result = pd.ShowDialog();
            if (result == true)
            {

                var idocument = GeneratePrintDocument();

                pd.PrintDocument(idocument.DocumentPaginator, Summary2AddIn.Properties.Resources.Print);

            }
        }

        /// <summary>
        /// Shows the same document that Print would send, in a modal window with a DocumentViewer.
        /// </summary>
        internal void PrintPreview()
        {
            var w = new Window();

            var dv1 = new DocumentViewer
            {
                Document = GeneratePrintDocument()
            };

            w.Content = dv1;
            w.Title = Summary2AddIn.Properties.Resources.DTitle;

            w.ShowDialog();
        }

        /// <summary>
        /// Builds a single FixedPage of 816 by 1113.6 device-independent units. It holds a report
        /// timestamp, the file title when a document is attached, and the table from CreateVisual,
        /// stacked vertically. No further pages are added, so content taller than the page does not
        /// continue onto another page.
        /// </summary>
        private IDocumentPaginatorSource GeneratePrintDocument()
        {
            var doc = new FixedDocument
            {
                DocumentPaginator =
                {
                    PageSize = new Size(816, 1113.6)
                }
            };

            var pageContent = new PageContent();

            var fixedPage = new FixedPage
            {
                Width = 816,
                Height = 1113.6
            };

            var sp = new StackPanel
            {
                Width = 816,
                HorizontalAlignment = HorizontalAlignment.Center,
            };

            var reportDateTextBlock = new TextBlock
            {
                FontSize = 16,
                FontWeight = FontWeights.Bold,
                HorizontalAlignment = HorizontalAlignment.Center,
                Margin = new Thickness(0, 10, 0, 10),
                Text = Summary2AddIn.Properties.Resources.Report + DataViewerPipelineCommon.TimeServices.FormatDateTime(DateTime.Now),
            };
            sp.Children.Add(reportDateTextBlock);

            if (_document != null)
            {
                var fileNameTextBlock = new TextBlock
                {
                    FontSize = 16,
                    FontWeight = FontWeights.Bold,
                    HorizontalAlignment = HorizontalAlignment.Center,
                    Margin = new Thickness(0, 10, 0, 10),
                    Text = _document.FileNameTitleString,
                };
                sp.Children.Add(fileNameTextBlock);
            }


            var visual = CreateVisual();

            sp.Children.Add(visual);

            FixedPage.SetLeft(sp, 0);
            FixedPage.SetTop(sp, 0);

            fixedPage.Children.Add(sp);

            // Arrange and UpdateLayout run on the page before it is added, so its children have
            // their final layout when the paginator reads it.
            fixedPage.Arrange(new Rect(new Point(0, 0), new Size(816, 1113.6)));
            fixedPage.UpdateLayout();

            ((IAddChild)pageContent).AddChild(fixedPage);

            // The page joins the document only after being wrapped in PageContent through
            // IAddChild.
            doc.Pages.Add(pageContent);

            return doc;
        }

        /// <summary>
        /// Rebuilds the list as a printable grid, one grid column per gridView1 column. Rows with
        /// ProbeID of zero or more come first. The ranges -1 to -4, -5 to -8 and -9 or below each
        /// form a further block with a bold title row, but only when that block is not empty.
        /// </summary>
        private UIElement CreateVisual()
        {
            var grid = new Grid
            {
                Margin = new Thickness(40, 40, 40, 40),
                ClipToBounds = true,
                HorizontalAlignment = HorizontalAlignment.Center,
                VerticalAlignment = VerticalAlignment.Top
            };

            // These queries are deferred, so each Count and ElementAt runs them again over
            // listView1.Items, and rows appear in the list's current sort order.
            var probeItems = from item in listView1.Items.Cast<SummaryItem>() where item.ProbeID >= 0 select item;
            var setItems = from item in listView1.Items.Cast<SummaryItem>() where item.ProbeID <= -1 && item.ProbeID >= -4 select item;
            var groupItems = from item in listView1.Items.Cast<SummaryItem>() where item.ProbeID <= -5 && item.ProbeID >= -8 select item;
            var headerItems = from item in listView1.Items.Cast<SummaryItem>() where item.ProbeID <= -9 select item;

            // rowNum is reset to 1 at the start of each column pass, so every column writes its
            // cells into the same rows; colNum ends equal to the number of columns.
            int rowNum = 0;
            int colNum = 0;

            // Every column of gridView1 is walked, so columns hidden by width 0 in
            // UpdateColumnVisibility still print.
            var numCols = gridView1.Columns.Count;

            grid.RowDefinitions.Add(new RowDefinition());

            // Dim gray band behind the header row, spanning all columns.
            var dockPanel = new DockPanel
            {
                Background = Brushes.DimGray
            };
            Grid.SetColumn(dockPanel, 0);
            Grid.SetColumnSpan(dockPanel, numCols);
            Grid.SetRow(dockPanel, 0);
            grid.Children.Add(dockPanel);

            for (int i = 0; i < numCols; i++)
            {
                rowNum = 1;

                // The first column gets 1.1 star and the others 1 star each; with six columns the
                // total is 6.1 star, so the first takes about 18 percent of the width.
                if (i == 0)
                {
                    grid.ColumnDefinitions.Add(new ColumnDefinition
                    {
                        Width = new GridLength(1.1, GridUnitType.Star)
                    });
                }
                else
                {
                    grid.ColumnDefinitions.Add(new ColumnDefinition());
                }

                // The header text chooses which row property fills the cell, matched against
                // literal English headers. For probe rows any other header falls to the default
                // branch and shows the serial number; in the other blocks it leaves EmptyText.
                string header = gridView1.Columns[i].Header.ToString();

                var textBlockHeader = new TextBlock
                {
                    FontSize = 12,
                    FontWeight = FontWeights.Bold,
                    HorizontalAlignment = HorizontalAlignment.Center,
                    Margin = new Thickness(10, 10, 10, 10),
                    Text = header,
                };
                Grid.SetColumn(textBlockHeader, i);
                Grid.SetRow(textBlockHeader, 0);
                grid.Children.Add(textBlockHeader);

                for (int m = 0; m < probeItems.Count(); m++)
                {
                    string cellContent = Summary2AddIn.Properties.Resources.EmptyText;
                    HorizontalAlignment ha = HorizontalAlignment.Left;

                    switch (header)
                    {
                        case "Probe Name":
                            // Only probe rows get two trailing spaces after the name; the other
                            // blocks print the name as it is.
                            cellContent = probeItems.ElementAt(m).ProbeName + "  ";
                            ha = HorizontalAlignment.Left;
                            break;
                        case "High Limit":
                            cellContent = probeItems.ElementAt(m).HighLimitString;
                            ha = HorizontalAlignment.Center;
                            break;
                        case "Low Limit":
                            cellContent = probeItems.ElementAt(m).LowLimitString;
                            ha = HorizontalAlignment.Center;
                            break;
                        case "Reading":
                            cellContent = probeItems.ElementAt(m).ReadingString;
                            ha = HorizontalAlignment.Center;
                            break;
                        case "Last Updated":
                            cellContent = probeItems.ElementAt(m).TimeString;
                            ha = HorizontalAlignment.Left;
                            break;
                        default:
                            cellContent = probeItems.ElementAt(m).SerialNumberString;
                            ha = HorizontalAlignment.Center;
                            break;
                    }

                    // Row definitions and row backgrounds are added only during the first column
                    // pass, so each row is created once. The later passes only place text into
                    // rows that already exist.
                    if (i == 0)
                    {
                        grid.RowDefinitions.Add(new RowDefinition());
                        var bdr = new DockPanel
                        {
                            Background = probeItems.ElementAt(m).Color
                        };
                        Grid.SetColumn(bdr, 0);
                        Grid.SetColumnSpan(bdr, numCols);
                        Grid.SetRow(bdr, rowNum);
                        grid.Children.Add(bdr);
                    }

                    var textBlock = new TextBlock
                    {
                        FontSize = 12,
                        HorizontalAlignment = ha,
                        Margin = new Thickness(10, 10, 10, 10),
                        Text = cellContent,
                    };
                    Grid.SetColumn(textBlock, i);
                    Grid.SetRow(textBlock, rowNum);
                    grid.Children.Add(textBlock);
                    rowNum++;
                }

                // The title row for this block is built only in the first pass, but rowNum moves
                // past it in every pass, so cells of each column land in the same rows as the
                // first column.
                if (setItems.Count() > 0)
                {
                    if (i == 0)
                    {
                        grid.RowDefinitions.Add(new RowDefinition());
                        var dp1 = new DockPanel
                        {
                            Background = Brushes.Transparent
                        };

                        Grid.SetColumn(dp1, 0);
                        Grid.SetColumnSpan(dp1, numCols);
                        Grid.SetRow(dp1, rowNum);
                        grid.Children.Add(dp1);

                        var separatorRowHeader = new TextBlock
                        {
                            FontSize = 12,
                            FontWeight = FontWeights.Bold,
                            HorizontalAlignment = HorizontalAlignment.Left,
                            Margin = new Thickness(10, 10, 10, 10),
                            Text = Summary2AddIn.Properties.Resources.SetGroup,
                        };

                        Grid.SetColumn(separatorRowHeader, 0);
                        Grid.SetColumnSpan(separatorRowHeader, numCols);
                        Grid.SetRow(separatorRowHeader, rowNum);
                        grid.Children.Add(separatorRowHeader);

                        var border1 = new Border
                        {
                            BorderThickness = new Thickness(0, 1, 0, 1),
                            BorderBrush = Brushes.Black
                        };
                        Grid.SetColumn(border1, 0);
                        Grid.SetColumnSpan(border1, numCols);
                        Grid.SetRow(border1, rowNum);
                        grid.Children.Add(border1);
                    }
                    // Example: with 3 probe rows, row 0 is the header, rows 1 to 3 are probes, row
                    // 4 is this title, and the first block item lands in row 5.
                    rowNum++;
                    for (int n = 0; n < setItems.Count(); n++)
                    {
                        if (i == 0)
                        {
                            grid.RowDefinitions.Add(new RowDefinition());

                            var bdr = new DockPanel
                            {
                                Background = setItems.ElementAt(n).Color
                            };

                            Grid.SetColumn(bdr, 0);
                            Grid.SetColumnSpan(bdr, numCols);
                            Grid.SetRow(bdr, rowNum);
                            grid.Children.Add(bdr);
                        }

                        string cellContent = Summary2AddIn.Properties.Resources.EmptyText;
                        HorizontalAlignment ha = HorizontalAlignment.Left;
                        switch (header)
                        {
                            case "Probe Name":
                                cellContent = setItems.ElementAt(n).ProbeName;
                                ha = HorizontalAlignment.Left;
                                break;
                            case "High Limit":
                                cellContent = setItems.ElementAt(n).HighLimitString;
                                ha = HorizontalAlignment.Center;
                                break;
                            case "Low Limit":
                                cellContent = setItems.ElementAt(n).LowLimitString;
                                ha = HorizontalAlignment.Center;
                                break;
                            case "Reading":
                                cellContent = setItems.ElementAt(n).ReadingString;
                                ha = HorizontalAlignment.Center;
                                break;
                            case "Last Updated":
                                cellContent = setItems.ElementAt(n).TimeString;
                                ha = HorizontalAlignment.Left;
                                break;
                        }

                        var textBlock = new TextBlock
                        {
                            FontSize = 12,
                            HorizontalAlignment = ha,
                            Margin = new Thickness(10, 10, 10, 10),
                            Text = cellContent,
                        };

                        Grid.SetColumn(textBlock, i);
                        Grid.SetRow(textBlock, rowNum);
                        grid.Children.Add(textBlock);
                        rowNum++;
                    }
                }

                // Same layout as the block above: a transparent band, a bold title and a top and
                // bottom border in one row, followed by one row per item.
                if (groupItems.Count() > 0)
                {
                    if (i == 0)
                    {
                        grid.RowDefinitions.Add(new RowDefinition());
                        var dp2 = new DockPanel
                        {
                            Background = Brushes.Transparent
                        };

                        Grid.SetColumn(dp2, 0);
                        Grid.SetColumnSpan(dp2, numCols);
                        Grid.SetRow(dp2, rowNum);
                        grid.Children.Add(dp2);

                        var separatorRowHeader = new TextBlock
                        {
                            FontSize = 12,
                            FontWeight = FontWeights.Bold,
                            HorizontalAlignment = HorizontalAlignment.Left,
                            Margin = new Thickness(10, 10, 10, 10),
                            Text = Summary2AddIn.Properties.Resources.Group,
                        };
                        Grid.SetColumn(separatorRowHeader, 0);
                        Grid.SetColumnSpan(separatorRowHeader, numCols);
                        Grid.SetRow(separatorRowHeader, rowNum);
                        grid.Children.Add(separatorRowHeader);

                        var border1 = new Border
                        {
                            BorderThickness = new Thickness(0, 1, 0, 1),
                            BorderBrush = Brushes.Black,
                        };

                        Grid.SetColumn(border1, 0);
                        Grid.SetColumnSpan(border1, numCols);
                        Grid.SetRow(border1, rowNum);
                        grid.Children.Add(border1);
                    }
                    rowNum++;
                    for (int o = 0; o < groupItems.Count(); o++)
                    {
                        if (i == 0)
                        {
                            grid.RowDefinitions.Add(new RowDefinition());

                            var bdr = new DockPanel
                            {
                                Background = groupItems.ElementAt(o).Color
                            };

                            Grid.SetColumn(bdr, 0);
                            Grid.SetColumnSpan(bdr, numCols);
                            Grid.SetRow(bdr, rowNum);
                            grid.Children.Add(bdr);
                        }

                        string cellContent = Summary2AddIn.Properties.Resources.EmptyText;
                        HorizontalAlignment ha = HorizontalAlignment.Left;
                        switch (header)
                        {
                            case "Probe Name":
                                cellContent = groupItems.ElementAt(o).ProbeName;
                                ha = HorizontalAlignment.Left;
                                break;
                            case "High Limit":
                                cellContent = groupItems.ElementAt(o).HighLimitString;
                                ha = HorizontalAlignment.Center;
                                break;
                            case "Low Limit":
                                cellContent = groupItems.ElementAt(o).LowLimitString;
                                ha = HorizontalAlignment.Center;
                                break;
                            case "Reading":
                                cellContent = groupItems.ElementAt(o).ReadingString;
                                ha = HorizontalAlignment.Center;
                                break;
                            case "Last Updated":
                                cellContent = groupItems.ElementAt(o).TimeString;
                                ha = HorizontalAlignment.Left;
                                break;
                        }

                        var textBlock = new TextBlock
                        {
                            FontSize = 12,
                            HorizontalAlignment = ha,
                            Margin = new Thickness(10, 10, 10, 10),
                            Text = cellContent,
                        };

                        Grid.SetColumn(textBlock, i);
                        Grid.SetRow(textBlock, rowNum);
                        grid.Children.Add(textBlock);
                        rowNum++;
                    }
                }

                // Last block: rows with ProbeID of -9 or below, titled by the HeaderGroup
                // resource.
                if (headerItems.Count() > 0)
                {
                    if (i == 0)
                    {
                        grid.RowDefinitions.Add(new RowDefinition());
                        var dp3 = new DockPanel
                        {
                            Background = Brushes.Transparent
                        };
                        Grid.SetColumn(dp3, 0);
                        Grid.SetColumnSpan(dp3, numCols);
                        Grid.SetRow(dp3, rowNum);
                        grid.Children.Add(dp3);

                        var separatorRowHeader = new TextBlock
                        {
                            FontSize = 12,
                            FontWeight = FontWeights.Bold,
                            HorizontalAlignment = HorizontalAlignment.Left,
                            Margin = new Thickness(10, 10, 10, 10),
                            Text = Summary2AddIn.Properties.Resources.HeaderGroup,
                        };
                        Grid.SetColumn(separatorRowHeader, 0);
                        Grid.SetColumnSpan(separatorRowHeader, numCols);
                        Grid.SetRow(separatorRowHeader, rowNum);
                        grid.Children.Add(separatorRowHeader);

                        var border1 = new Border
                        {
                            BorderThickness = new Thickness(0, 1, 0, 1),
                            BorderBrush = Brushes.Black,
                        };
                        Grid.SetColumn(border1, 0);
                        Grid.SetColumnSpan(border1, numCols);
                        Grid.SetRow(border1, rowNum);
                        grid.Children.Add(border1);
                    }
                    rowNum++;
                    for (int p = 0; p < headerItems.Count(); p++)
                    {
                        if (i == 0)
                        {
                            grid.RowDefinitions.Add(new RowDefinition());
                            var bdr = new DockPanel
                            {
                                Background = headerItems.ElementAt(p).Color
                            };
                            Grid.SetColumn(bdr, 0);
                            Grid.SetColumnSpan(bdr, numCols);
                            Grid.SetRow(bdr, rowNum);
                            grid.Children.Add(bdr);
                        }

                        string cellContent = Summary2AddIn.Properties.Resources.EmptyText;
                        HorizontalAlignment ha = HorizontalAlignment.Left;
                        switch (header)
                        {
                            case "Probe Name":
                                cellContent = headerItems.ElementAt(p).ProbeName;
                                ha = HorizontalAlignment.Left;
                                break;
                            case "High Limit":
                                cellContent = headerItems.ElementAt(p).HighLimitString;
                                ha = HorizontalAlignment.Center;
                                break;
                            case "Low Limit":
                                cellContent = headerItems.ElementAt(p).LowLimitString;
                                ha = HorizontalAlignment.Center;
                                break;
                            case "Reading":
                                cellContent = headerItems.ElementAt(p).ReadingString;
                                ha = HorizontalAlignment.Center;
                                break;
                            case "Last Updated":
                                cellContent = headerItems.ElementAt(p).TimeString;
                                ha = HorizontalAlignment.Left;
                                break;
                        }

                        var textBlock = new TextBlock
                        {
                            FontSize = 12,
                            HorizontalAlignment = ha,
                            Margin = new Thickness(10, 10, 10, 10),
                            Text = cellContent,
                        };

                        Grid.SetColumn(textBlock, i);
                        Grid.SetRow(textBlock, rowNum);
                        grid.Children.Add(textBlock);
                        rowNum++;
                    }
                }
                colNum++;
            }

            // Outer border around the header row. Its span of colNum + 1 reaches one past the last
            // column, and Grid limits a span to the columns that are defined.
            var border2 = new Border
            {
                BorderThickness = new Thickness(2, 2, 2, 2),
                BorderBrush = Brushes.Black,
            };
            Grid.SetColumn(border2, 0);
            Grid.SetColumnSpan(border2, colNum + 1);
            Grid.SetRow(border2, 0);
            grid.Children.Add(border2);


            // Border around the body, from row 1 down. Its row span of rowNum + 1 is likewise
            // limited by Grid to the rows that are defined, and it has no top edge because border2
            // already draws one.
            var border3 = new Border
            {
                BorderThickness = new Thickness(2, 0, 2, 2),
                BorderBrush = Brushes.Black,
            };
            Grid.SetColumn(border3, 0);
            Grid.SetRow(border3, 1);
            Grid.SetColumnSpan(border3, colNum + 1);
            Grid.SetRowSpan(border3, rowNum + 1);
            grid.Children.Add(border3);

            return grid;
        }

        /// <summary>
        /// Dereferences _document, so it may only be called before the Unloaded handler clears it.
        /// </summary>
        public Guid GetDocumentGuid()
        {
            return _document.DocumentGuid;
        }

        private void listView1_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {

        }
        /// <summary>
        /// The header whose Tag holds the active sort direction; it stays null until a header is
        /// clicked or RestoreSortDeferred finds one.
        /// </summary>
        private GridViewColumnHeader _lastHeaderClicked;

        /// <summary>
        /// Toggles the clicked header: no Tag gives Ascending, Ascending gives Descending, and
        /// Descending gives Ascending. The previous header loses its arrow but keeps its Tag, so
        /// clicking it again continues from its old direction. A click whose source has no Column
        /// still resorts with the current state.
        /// </summary>
        private void GridView1OnClick(object sender, RoutedEventArgs e)
        {
            var gridViewColumnHeader = e.OriginalSource as GridViewColumnHeader;
            eSortDirection direction = eSortDirection.Ascending;
            if (gridViewColumnHeader != null)
            {
                if (gridViewColumnHeader.Column != null)
                {
                    /* Set the sort direction based on the prior sort direction, if any. */
                    if (gridViewColumnHeader.Tag is eSortDirection tag)
                    {

                        direction = tag;

                        if (direction == eSortDirection.Descending)
                        {
                            gridViewColumnHeader.Tag = eSortDirection.Ascending;
                            gridViewColumnHeader.Column.HeaderTemplate = Resources["HeaderTemplateArrowUp"] as DataTemplate;
                        }
                        else
                        {
                            gridViewColumnHeader.Tag = eSortDirection.Descending;
                            gridViewColumnHeader.Column.HeaderTemplate = Resources["HeaderTemplateArrowDown"] as DataTemplate;
                        }
                    }
                    else
                    {
                        gridViewColumnHeader.Tag = eSortDirection.Ascending;
                        gridViewColumnHeader.Column.HeaderTemplate = Resources["HeaderTemplateArrowUp"] as DataTemplate;
                    }

                    /* Remove arrow from previously sorted header */
                    if (_lastHeaderClicked != null && !Equals(_lastHeaderClicked, gridViewColumnHeader))
                    {
                        if (_lastHeaderClicked.Column != null)
                        {
                            _lastHeaderClicked.Column.HeaderTemplate = null;
                        }
                    }
                    _lastHeaderClicked = gridViewColumnHeader;
                }
            }
            /* Sort the list accordingly */
            SortListView();
        }

        /// <summary>
        /// Compares by SortingPriority first, always placing the higher priority first whatever the
        /// direction, and then by the chosen column times the multiplier. Unknown, or a null pair
        /// member, compares as equal.
        /// </summary>
        private class SorterForHeader : IComparer
        {
            private readonly SortingOnColumn _sortColumn;
            private readonly eSortDirection? _sortDirection;
            /// <summary>
            /// Stays -1, which means descending, unless the direction is Ascending; a null
            /// direction also sorts descending.
            /// </summary>
            private int multiplier = -1;
            internal SorterForHeader(SortingOnColumn sortColumn, eSortDirection? sortDirection)
            {
                _sortColumn = sortColumn;
                _sortDirection = sortDirection;
                if (_sortDirection == eSortDirection.Ascending)
                {
                    multiplier = 1;
                }
            }

            public int Compare(object x, object y)
            {
                var i1 = x as SummaryItem;
                var i2 = y as SummaryItem;
                if (i1 == null || i2 == null)
                    return 0;

                if (i1.SortingPriority != i2.SortingPriority)
                {
                    // Negating CompareTo puts the higher priority first; for example, priorities 2
                    // and 1 give -1 * 1 = -1, so the first item sorts ahead.
                    return -1 * i1.SortingPriority.CompareTo(i2.SortingPriority);
                }

                switch (_sortColumn)
                {
                    case SortingOnColumn.ProbeName:
                        return multiplier * string.Compare(i1.ProbeName, i2.ProbeName, StringComparison.Ordinal);
                    case SortingOnColumn.SerialNumber:
                        // When two rows share a SerialNumberCommon, their full serial numbers are
                        // compared without the multiplier, so rows of one device keep ascending
                        // order even in a descending sort.
                        if (string.Compare(i1.SerialNumberCommon, i2.SerialNumberCommon, StringComparison.Ordinal) == 0)
                        {
                            return string.Compare(i1.SerialNumber, i2.SerialNumber, StringComparison.Ordinal);
                        }
                        return multiplier * string.Compare(i1.SerialNumber, i2.SerialNumber, StringComparison.Ordinal);
                    case SortingOnColumn.HighLimit:
                        return multiplier * i1.HighLimit.CompareTo(i2.HighLimit);
                    case SortingOnColumn.LowLimit:
                        return multiplier * i1.LowLimit.CompareTo(i2.LowLimit);
                    case SortingOnColumn.Reading:
                        return multiplier * i1.Reading.CompareTo(i2.Reading);
                    case SortingOnColumn.LastUpdated:
                        return multiplier * i1.LastUpdated.CompareTo(i2.LastUpdated);
                }

                return 0;
            }
        }

        /// <summary>
        /// Default order: higher SortingPriority first, then ProbeGroup, then SerialNumber, both
        /// through string.CompareTo, which is culture-sensitive. For example, two rows of equal
        /// priority in groups "A" and "B" sort "A" first whatever their serials.
        /// </summary>
        private class Sorter : IComparer
        {
            public int Compare(object x, object y)
            {   
                var i1 = x as SummaryItem;
                var i2 = y as SummaryItem;
                if (i1 == null || i2 == null)
                    return 0;
                
                if (i1.SortingPriority > i2.SortingPriority)
                    return -1;
                if (i1.SortingPriority == i2.SortingPriority)
                {
                    int r = i1.ProbeGroup.CompareTo(i2.ProbeGroup);
                    if (r == 0)
                    {
                        return i1.SerialNumber.CompareTo(i2.SerialNumber);
                    }
                    return r;
                }
                return 1;
            }
        }

        /// <summary>
        /// Immutable carrier for one reading, so it can travel through Dispatcher.Invoke as a
        /// single argument.
        /// </summary>
        private class SummaryReading
        {
            public SummaryReading(int probeID, decimal reading, DateTime time)
            {
                ProbeID = probeID;
                Reading = reading;
                Time = time;
            }

            public int ProbeID { get; private set; }

            public decimal Reading { get; private set; }

            public DateTime Time { get; private set; }
        }

        /// <summary>
        /// Carries the values UpdateItem copies onto a row; ProbeID picks the row and the others
        /// are compared with the row's current values.
        /// </summary>
        private class UpdateInfo
        {
            public UpdateInfo(int probeID, string probeName, decimal highLimit, decimal lowLimit, decimal offset)
            {
                ProbeID = probeID;
                ProbeName = probeName;
                HighLimit = highLimit;
                LowLimit = lowLimit;
                Offset = offset;
            }

            public int ProbeID { get; set; }

            public string ProbeName { get; set; }

            public decimal HighLimit { get; set; }

            public decimal LowLimit { get; set; }

            public decimal Offset { get; set; }
        }

        /// <summary>
        /// The identifier given to the constructor; ReloadDataViewer passes it to updateFormTitle
        /// with the title.
        /// </summary>
        internal Guid Guid { get; private set; }
        /// <summary>
        /// RestoreSortDeferred maps ProbeName to LastUpdated onto column indexes 0 to 5; Unknown
        /// matches no column and leaves the headers unchanged.
        /// </summary>
        public enum SortingOnColumn
        {
            Unknown = 0,
            ProbeName = 1,
            SerialNumber = 2,
            HighLimit = 3,
            LowLimit = 4,
            Reading = 5,
            LastUpdated = 6
        }
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raises PropertyChanged with the given name; the Show* setters pass their own names as
        /// literals.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Only records the request; it takes effect at the next Loaded event, and a call made
        /// after Loaded has no effect until Loaded fires again.
        /// </summary>
        public void RestoreSort(SortingOnColumn column, eSortDirection direction)
        {
            DeferredRestoreSort = new Tuple<SortingOnColumn, eSortDirection>(column, direction);
        }
        /// <summary>
        /// Finds the header for the saved column, stores the direction in its Tag and shows the
        /// matching arrow, the same way a header click does. SortListView, called after it in
        /// SummaryControl_Loaded, reads that Tag.
        /// </summary>
        private void RestoreSortDeferred(Tuple<SortingOnColumn, eSortDirection> value)
        {
            var column = value.Item1;
            var direction = value.Item2;
            var columnCollection = ((GridView)listView1.View).Columns;
            GridViewColumnHeader foundHeader = null;
            GridViewColumn selectedColumn = null;
            switch (column)
            {
                case SortingOnColumn.ProbeName:
                    // The fixed indexes assume the column collection is in the order ProbeName,
                    // SerialNumber, HighLimit, LowLimit, Reading, LastUpdated.
                    selectedColumn = columnCollection[0];
                    break;
                case SortingOnColumn.SerialNumber:
                    selectedColumn = columnCollection[1];
                    break;
                case SortingOnColumn.HighLimit:
                    selectedColumn = columnCollection[2];
                    break;
                case SortingOnColumn.LowLimit:
                    selectedColumn = columnCollection[3];
                    break;
                case SortingOnColumn.Reading:
                    selectedColumn = columnCollection[4];
                    break;
                case SortingOnColumn.LastUpdated:
                    selectedColumn = columnCollection[5];
                    break;
            }
            if (selectedColumn != null)
            {
                // The arrow is set on the column even if its header is not found, but then no Tag
                // is set and SortListView keeps whatever _lastHeaderClicked holds.
                selectedColumn.HeaderTemplate = direction == eSortDirection.Ascending ? Resources["HeaderTemplateArrowUp"] as DataTemplate : Resources["HeaderTemplateArrowDown"] as DataTemplate;
                try
                {
                    // Any exception during the search is swallowed and leaves foundHeader null,
                    // which skips the rest of the restore.
                    foundHeader = FindVisualChildren<GridViewColumnHeader>(listView1).FirstOrDefault(c => c.Column == selectedColumn);
                }
                catch (Exception)
                {
                }
            }

            if (foundHeader != null)
            {
                if (foundHeader.Column != null)
                {
                    foundHeader.Tag = direction;
                    foundHeader.Column.HeaderTemplate = direction == eSortDirection.Ascending ? Resources["HeaderTemplateArrowUp"] as DataTemplate : Resources["HeaderTemplateArrowDown"] as DataTemplate;

                    /* Remove arrow from previously sorted header */
                    if (_lastHeaderClicked != null && !Equals(_lastHeaderClicked, foundHeader))
                    {
                        _lastHeaderClicked.Column.HeaderTemplate = null;
                    }
                }
                _lastHeaderClicked = foundHeader;
            }
        }

        /// <summary>
        /// Walks the tree depth first, yielding a matching node before its descendants. Evaluation
        /// is lazy, so FirstOrDefault stops at the first match; a null root yields nothing.
        /// </summary>
        public static IEnumerable<T> FindVisualChildren<T>(DependencyObject depObj) where T : DependencyObject
        {
            if (depObj != null)
            {
                for (int i = 0; i < VisualTreeHelper.GetChildrenCount(depObj); i++)
                {
                    var child = VisualTreeHelper.GetChild(depObj, i);
                    if (child != null && child is T)
                    {
                        yield return (T)child;
                    }

                    foreach (var childOfChild in FindVisualChildren<T>(child))
                    {
                        yield return childOfChild;
                    }
                }
            }
        }

        /// <summary>
        /// Derives the sort column and direction the same way SummaryControl_Unloaded does,
        /// serializes the current layout, and stores it in the per-user registry value that the
        /// constructor reads for documents with no settings of their own.
        /// </summary>
        private void SaveColumnLayoutAsDefault_Click(object sender, RoutedEventArgs e)
        {
            SortingOnColumn? sortingColumn = null;
            eSortDirection? sortingDirection = null;
            if (_lastHeaderClicked != null)
            {
                sortingDirection = _lastHeaderClicked.Tag as eSortDirection?;
                if (sortingDirection.HasValue)
                {
                    if (Equals(_lastHeaderClicked.Column, ProbeNameColumn))
                        sortingColumn = SortingOnColumn.ProbeName;
                    if (Equals(_lastHeaderClicked.Column, SerialNumberColumn))
                        sortingColumn = SortingOnColumn.SerialNumber;
                    if (Equals(_lastHeaderClicked.Column, HighLimitColumn))
                        sortingColumn = SortingOnColumn.HighLimit;
                    if (Equals(_lastHeaderClicked.Column, LowLimitColumn))
                        sortingColumn = SortingOnColumn.LowLimit;
                    if (Equals(_lastHeaderClicked.Column, ReadingColumn))
                        sortingColumn = SortingOnColumn.Reading;
                    if (Equals(_lastHeaderClicked.Column, LastUpdatedColumn))
                        sortingColumn = SortingOnColumn.LastUpdated;
                }
            }

            var configString = settings.Save(((GridView)listView1.View).Columns, ActualWidth, ActualHeight, sortingColumn, sortingDirection);
            using (var key = Registry.CurrentUser.CreateSubKey(@"Software\TORLANOR Ltd\ThermaData Studio\Summary"))
            {
                key?.SetValue("NewDocumentDefaults", configString, RegistryValueKind.String);
                System.Windows.Forms.MessageBox.Show("Summary Defaults Updated");
            }

        }

        /// <summary>
        /// Update the pending readings for probes without a viable reading
        /// e.g. probes initially displayed at -9999.000 where subsequent update of them via wireless has been reported.
        /// </summary>
        /// <remarks>
        /// N.B.This only deals with altering the copies of the readings in the Summary.  The underlying readings are the responsibility of other forms.
        /// </remarks>
        public void TryUpdatePendingReadingsForNewValues()
        {
            // A row counts as pending when its Reading is below -6000, and it is replaced only
            // when the document's last reading is above -6000. For example, a row at -9999.000
            // whose probe now reports 21.5 takes 21.5 and its time, while one still at -9999.000
            // is left alone. The write lock is held across the document lookups.
            using (_summaryCollectionLock.AcquireWriteLock())
            {
                foreach (var item in _summaryCollection)
                {
                    if (item.Reading < -6000m)
                    {
                        var probeInfo = _document.RequestProbeInformation(item.ProbeID);
                        if (probeInfo != null)
                        {
                            if (probeInfo.LastReading > -6000m)
                            {
                                item.Reading = probeInfo.LastReading;
                                item.LastUpdated = probeInfo.LastReadingTime;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Typed delegates for the Dispatcher.Invoke overloads that take a Delegate plus arguments;
        /// each signature must match its target method.
        /// </summary>
        private delegate void AddProbeDelegate(IProbeInformation probeInfo, bool sort);
        private delegate void RemoveProbeDelegate(int probeID);
        private delegate void NewReadingDelegate(SummaryReading reading);
        private delegate void UpdateItemDelegate(UpdateInfo updateInfo);
        private delegate void ReloadDelegate();
    }

    /// <summary>
    /// Win32 interop used to read the cursor position for double-click events and to release
    /// the bitmap handles made for row images.
    /// </summary>
    internal static class NativeMethods
    {
        /// <summary>
        /// Sequential layout keeps the fields in the order the Win32 POINT and CURSORINFO
        /// structures declare them, which GetCursorInfo relies on when filling them.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct POINT
        {
            public int x;
            public int y;
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct CURSORINFO
        {
            public Int32 cbSize;
            public Int32 flags;
            public IntPtr hCursor;
            public POINT ptScreenPos;
        }

        public const Int32 CURSOR_SHOWING = 0x00000001;

        /// <summary>
        /// Returns false on failure, and then Item_MouseDoubleClick raises no event.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern bool GetCursorInfo(out CURSORINFO pci);

        [DllImport("gdi32.dll")]
        public static extern bool DeleteObject(IntPtr hObject);
    }
}
