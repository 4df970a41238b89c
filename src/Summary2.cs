/*
 * Hosts a viewer add-in with one button that opens a summary window per document, and keeps that
 * button's enabled, checked and tooltip state in step with the host. InitializeDataViewer must run
 * first: it stores the host, subscribes to its events and builds the button that every later
 * handler reads. Two concurrent dictionaries hold the state. One maps document guid to document
 * and is filled by DocumentAdded and DocumentRemoved. The other maps control guid to open
 * SummaryControl and is filled when the button is checked and emptied when a control unloads.
 * Dispose undoes the subscriptions and clears both maps.
 */
using MSDataViewer.AddInViews;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.AddIn;
using System.Drawing.Imaging;
using TORLANOR.ThermaDataStudio.Help;
using System.IO;
using System.Reflection;
using System.Windows;
using System.Windows.Markup;
using Summary2AddIn.Properties;
using System.Threading;
using System.Diagnostics;
using System.Globalization;
using TORLANOR.ThermaDataStudio.ActiveInstrumentsInterfaces;

namespace Summary2AddIn
{
    /// <summary>
    /// Name and Version read this attribute back through reflection, so editing its strings changes
    /// what those properties return.
    /// </summary>
    [AddIn("Summary Extension for ThermaData Studio", Description = "Summary Extension for ThermaData Studio", Publisher = "Contoso Ltd", Version = "1.9.8.0")]
    public class Summary2 : IMSDataViewer, IDisposable, IProvideHelp
    {
        #region Private vars
        private IMSDataViewersHost _host;
        private ButtonRequestObject _primaryButton;
        /// <summary>
        /// Documents reported through DocumentAdded, keyed by DocumentGuid. A summary window can
        /// only be opened for a document found here.
        /// </summary>
        private readonly ConcurrentDictionary<Guid, IMSDocument> _mapOfDocuments = new ConcurrentDictionary<Guid, IMSDocument>();
        /// <summary>
        /// Open summary windows keyed by their control guid, the same id passed to ShowMDIChild and
        /// matched against ControlId in print events.
        /// </summary>
        private readonly ConcurrentDictionary<Guid, SummaryControl> _mapOfWindows = new ConcurrentDictionary<Guid, SummaryControl>();
        private readonly Guid _addInGuid = new Guid("{D1A38711-639A-4ede-ACD4-63DA7CB96AF7}");
        /// <summary>
        /// Last document the host reported active. It is Guid.Empty until the first activation,
        /// which matches no document, so RecalculateButtons then disables and unchecks the button.
        /// </summary>
        private Guid _activeDocumentID;
        /// <summary>
        /// Stays null when the host exposes no suitable accessor, so Dispose checks it before
        /// unsubscribing.
        /// </summary>
        private IMSDataSourceHost10 _dataSourceHost;
        #endregion

        internal delegate void RequestFormTitleUpdatingDelegate(Guid controlID, string title);

        #region IMSDataViewer Members

        public IList<IButtonRequestObject> Buttons { get; private set; }

        public string Name
        {
            get
            {
                // Indexing [0] requires the AddIn attribute on the runtime type itself, since
                // inherited attributes are not searched.
                return ((AddInAttribute)GetType().GetCustomAttributes(typeof(AddInAttribute), false)[0]).Name;
            }
        }

        public Version Version
        {
            get
            {
                // System.Version parses the attribute string, so it must be in dotted numeric form
                // or this getter throws.
                return new Version(((AddInAttribute)GetType().GetCustomAttributes(typeof(AddInAttribute), false)[0]).Version);
            }
        }

        public IList<IOptionsPage> OptionsPages
        {
            // A new empty list on every read; the add-in contributes no options pages.
            get { return new List<IOptionsPage>();}
        }

        public void InitializeDataViewer(IMSDataViewersHost host)
        {
            _host = host;
            // The method is found by name on the host's runtime type, so a host without it still
            // loads the add-in, just without the data-source host link.
            var gainAccessToDataSourceHost = _host.GetType().GetMethod("GainAccessToDataSourceHost", BindingFlags.Instance | BindingFlags.Public);
            IMSDataSourceHost10 dsh = null;
            if (gainAccessToDataSourceHost != null)
            {
                dsh = gainAccessToDataSourceHost.Invoke(_host, new object[] { }) as IMSDataSourceHost10;
            }
            if (dsh != null)
            {
                dsh.RemoveAddInstrumentButtons += Dsh_RemoveAddInstrumentButtons;
                _dataSourceHost = dsh;
            }

            _host.ButtonStateChangeOccured += Host_ButtonStateChangeOccured;
            _host.ControlGotFocus += Host_ControlGotFocus;
            _host.ControlLostFocus += Host_ControlLostFocus;
            _host.DocumentActivated += Host_DocumentActivated;
            _host.Print += Host_Print;
            _host.PrintPreview += Host_PrintPreview;

            // Host_ButtonStateChangeOccured compares incoming button ids against this button's
            // Guid.
            _primaryButton = new ButtonRequestObject2(Resources.Summary2AddIn_summary, new Guid("{018774E6-AE32-45cd-906A-40679ACC6C17}"), Resources.SummaryMenuItem, Resources.HomeViews, true)
            {
                ToolTipBodyImage = new MemoryStream(),
                ToolTipBodyText =
                    "Provides an immediate summary of the readings being taken by the inputs. This includes instantaneous statistics.",
                ToolTipHeaderText = "Instantaneous Summary",
                ToolTipHeaderVisible = true
            };
            Resources.summary_overview1.Save(_primaryButton.ToolTipBodyImage, ImageFormat.Png);

            Buttons = new List<IButtonRequestObject> { _primaryButton};

            // try applying the culture language to the resources we are using.
            try
            {
                // WPF elements default to en-US for formatting unless Language is overridden.
                // Overriding metadata a second time for the same type throws ArgumentException,
                // which is ignored so a repeated initialization still completes.
                FrameworkElement.LanguageProperty.OverrideMetadata(
                    typeof(FrameworkElement),
                    new FrameworkPropertyMetadata(
                        XmlLanguage.GetLanguage(CultureInfo.CurrentCulture.Name)));
            }
            catch (ArgumentException)
            {
            }
        }

        private void Dsh_RemoveAddInstrumentButtons(object sender, EventArgs e)
        {
            // Nothing in this class makes the button visible again.
            _primaryButton.Visible = false;
        }


        public void DocumentAdded(IMSDocument theDocument)
        {
            // A duplicate guid is ignored, but the tooltip is still reset below. The reload
            // handler is attached only to a newly added document.
            if (_mapOfDocuments.TryAdd(theDocument.DocumentGuid, theDocument))
            {
                theDocument.ReloadDataViewer += TheDocumentOnReloadDataViewer;
                if (_mapOfDocuments.Count > 0)
                {
                    _primaryButton.Enabled = true;
                }
                else
                {
                    _primaryButton.Enabled = false;
                }
            }

            // A fresh stream and image on every call restore the normal tooltip that
            // DocumentRemoved replaces when the last document goes.
            var ms = new MemoryStream();
            Resources.summary_overview1.Save(ms, ImageFormat.Png);
            _primaryButton.ToolTipBodyImage = ms;
            _primaryButton.ToolTipBodyText =
                "Provides an immediate summary of the readings being taken by the inputs. This includes instantaneous statistics.";
            _primaryButton.ToolTipHeaderText = "Instantaneous Summary";
            _primaryButton.ToolTipHeaderVisible = true;
        }

        private void TheDocumentOnReloadDataViewer(object sender, ReloadDataViewerEventArgs e)
        {
            // The work runs on a new thread so the reload event returns at once. Every open window
            // is refreshed, not only windows showing the document that raised the event.
            new Thread(() => {
                foreach (var summaryControl in _mapOfWindows)
                {
                    summaryControl.Value.TryUpdatePendingReadingsForNewValues();
                }
            }).Start();
        }

        

        public void DocumentRemoved(Guid documentID)
        {
            IMSDocument theDocument;
            // An unknown id returns without touching the button.
            if (!_mapOfDocuments.TryRemove(documentID, out theDocument)) return;
            // this one has just been removed...

            if (_mapOfDocuments.Count > 0)
            {
                _primaryButton.Enabled = true;
            }
            else
            {
                // With no documents left, the tooltip switches to an explanation with an empty
                // image and a hidden header until DocumentAdded restores it.
                _primaryButton.Enabled = false;
                _primaryButton.ToolTipBodyImage = new MemoryStream();
                _primaryButton.ToolTipBodyText = "This command is disabled because there are no documents to provide an instantaneous summary view upon.\r\n\r\nIf you wish to create a new document, click the NEW button.";
                _primaryButton.ToolTipHeaderText = "Instantaneous Summary";
                _primaryButton.ToolTipHeaderVisible = false;
            }
            theDocument.ReloadDataViewer -= TheDocumentOnReloadDataViewer;
        }

        private void Host_ButtonStateChangeOccured(object sender, ButtonStateChangedEventArgs e)
        {
            // Events for any other button id are ignored.
            if (e.ButtonId.CompareTo(_primaryButton.Guid) == 0)
            {
                if (e.NewState)
                {
                    IMSDocument theDocument;
                    if (_mapOfDocuments.TryGetValue(e.DocumentId, out theDocument))
                    {
                        // Each check creates a window with a new control guid; editing is allowed
                        // only when the document is not read-only.
                        var sc = new SummaryControl(theDocument, Guid.NewGuid(), RequestFormTitleUpdating, _addInGuid, !theDocument.IsReadOnly);
                        sc.probeDoubleClicked += sc_probeDoubleClicked;
                        sc.Unloaded += SummaryControl_Unloaded;
                        // The window is stored before ShowMDIChild so print handlers and
                        // RecalculateButtons can find it as soon as the host shows it.
                        _mapOfWindows.TryAdd(sc.Guid, sc);
                        _host.ShowMDIChild(this, sc.FormTitle, sc, sc.Guid, true, e.DocumentId);
                    }
                    else
                    {
                        MessageBox.Show("Unable to show data window as internal document object is no longer present.");
                        // The document vanished before the event arrived, so the button is
                        // unchecked rather than left pressed with no window.
                        _primaryButton.IsChecked = false;
                    }
                }
                else
                {
                    // Every window on that document is hidden through ShowMDIChild with false. The
                    // windows stay in the map until their Unloaded event removes them.
                    foreach (var sc in _mapOfWindows.Values)
                    {
                        if (sc.GetDocumentGuid() == e.DocumentId)
                        {
                            _host.ShowMDIChild(this, sc.FormTitle, sc, sc.Guid, false, e.DocumentId);
                        }
                    }
                }
            }
        }

        private void sc_probeDoubleClicked(object sender, ProbeDoubleClickedEventArgs e)
        {
            if (_host != null)
            {
                _host.ProbeDoubleClick(e.DocumentID, e.ProbeID, e.ScreenX, e.ScreenY);
            }
        }

        private void Host_ControlLostFocus(object sender, CommonEventsEventArgs e)
        {
            FocusChanged(e, true);
            // SwitchToTabThisButtonIsOn runs only on focus loss, never on focus gain.
            _primaryButton.SwitchToTabThisButtonIsOn();
        }

        private void Host_ControlGotFocus(object sender, CommonEventsEventArgs e)
        {
            FocusChanged(e, false);
        }

        private void Host_DocumentActivated(object sender, CommonEventsEventArgs e)
        {
            _activeDocumentID = e.DocumentId;
            RecalculateButtons();
        }

        private void Host_Print(object sender, CommonEventsEventArgs e)
        {
            // Keys are unique, so at most one window prints; an id with no window does nothing.
            foreach (var summaryControl in _mapOfWindows)
            {
                if (summaryControl.Key != e.ControlId) continue;
                summaryControl.Value.Print();
                break;
            }
        }

        private void Host_PrintPreview(object sender, CommonEventsEventArgs e)
        {
            foreach (var summaryControl in _mapOfWindows)
            {
                if (summaryControl.Key != e.ControlId) continue;
                summaryControl.Value.PrintPreview();
                break;
            }
        }

        private void SummaryControl_Unloaded(object sender, RoutedEventArgs e)
        {
           if (e.Source is SummaryControl sc)
            {
                // Removing the window lets RecalculateButtons uncheck the button once the active
                // document has no window left.
                _mapOfWindows.TryRemove(sc.Guid, out sc);
            }
            RecalculateButtons();
        }

        private void FocusChanged(CommonEventsEventArgs e, bool isFocused)
        {
        }

        private void RecalculateButtons()
        {
            try
            {
                bool primaryButtonEnabled = false;
                // A writable active document with one open window gives Enabled true and IsChecked
                // true. A read-only document with a window gives Enabled false and IsChecked true.
                if (_mapOfDocuments.TryGetValue(_activeDocumentID, out IMSDocument theDoc))
                {
                    if (theDoc.IsReadOnly)
                    {
                        primaryButtonEnabled = false;
                    }
                    else
                    {
                        primaryButtonEnabled = true;
                    }
                }
                _primaryButton.Enabled = primaryButtonEnabled;
                bool isChecked = false;
                foreach (var sc in _mapOfWindows.Values)
                {
                    if (sc.GetDocumentGuid() == _activeDocumentID)
                    {
                        isChecked = true;
                        break;
                    }
                }
                _primaryButton.IsChecked = isChecked;
            }
            catch (Exception)
            {
                // Exceptions are swallowed, only breaking into an attached debugger. The button
                // keeps whatever state was set before the failure.
                if (Debugger.IsAttached) Debugger.Break();
            }
        }

        /// <summary>
        /// We have a request to change the title of one of our controls.
        /// </summary>
        private void RequestFormTitleUpdating(Guid controlID, string title)
        {
            // controlID is the SummaryControl guid that was given to ShowMDIChild.
            _host.UpdateMDIChildTitle(controlID, title);
        }



        public void Dispose()
        {
            // Assumes InitializeDataViewer has already run; otherwise _host is null here.
            _host.ButtonStateChangeOccured -= Host_ButtonStateChangeOccured;
            _host.ControlGotFocus -= Host_ControlGotFocus;
            _host.ControlLostFocus -= Host_ControlLostFocus;
            _host.DocumentActivated -= Host_DocumentActivated;
            _host.Print -= Host_Print;
            _host.PrintPreview -= Host_PrintPreview;
            if (_dataSourceHost != null)
                _dataSourceHost.RemoveAddInstrumentButtons -= Dsh_RemoveAddInstrumentButtons;
            foreach (var theDocument in _mapOfDocuments.Values)
                theDocument.ReloadDataViewer -= TheDocumentOnReloadDataViewer;
            // Clearing drops only the references; the SummaryControls are neither closed nor
            // unsubscribed.
            _mapOfDocuments.Clear();
            _mapOfWindows.Clear();
        }

        #endregion

        #region IExtensionBase Members

        public Version CurrentVersion
        {
            get { return Version; }
        }

        public string UpdateCheckUrl
        {
            get { return @"http://www.updates.example/downloads/software/thermadatastudio/summary.xml"; }
        }

        #endregion
         #region IProvideHelp Members


        public string GetFAQHtmlSnippet(TargetAudience audience)
        {
            return string.Empty;
        }

        public int GetHelpWeighting(TargetAudience audience)
        {
            // A fixed weighting, whatever the audience.
            return 10;
        }

        public byte[] GetHelpPDF(TargetAudience audience)
        {
            // Hosts implementing IMSDataViewerHost2 get an empty array. Other hosts get one of two
            // help resources, chosen by audience.
            if (_host is IMSDataViewerHost2)
                return new byte[0];
            if(audience==TargetAudience.TWK)
                return Resources.TORSAVIO_Help;
            return Resources.TORLANOR_Help;
        }
        #endregion
    }
}
