// Stand-in for the host program that loads the add-in, which is not to be had (see the README).
// It does the host's part and no more: loads Summary2, hands it a document, shows its buttons
// and its windows, and raises the host's events from a menu.
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using MSDataViewer.AddInViews;
using Summary2AddIn;
using TORLANOR.ThermaDataStudio.ActiveInstrumentsInterfaces;

namespace StandInHost
{
    public class StandInHostWindow : Window, IMSDataViewersHost
    {
        private readonly StandInDocument _document;
        private readonly StandInDataSourceHost _dataSourceHost = new StandInDataSourceHost();
        private readonly Dictionary<Guid, Window> _children = new Dictionary<Guid, Window>();
        private readonly Summary2 _addIn = new Summary2();
        private Guid _activeControlId;

        [STAThread]
        public static void Main()
        {
            var document = new StandInDocument("Sample document", StandInDocument.SampleProbes());
            new Application { ShutdownMode = ShutdownMode.OnMainWindowClose }.Run(new StandInHostWindow(document));
        }

        public StandInHostWindow(StandInDocument document)
        {
            _document = document;
            Width = 560;
            Height = 120;
            var menu = new Menu();
            AddMenuItem(menu, "Print", () => Print?.Invoke(this, new CommonEventsEventArgs(_document.DocumentGuid, _activeControlId)));
            AddMenuItem(menu, "Print Preview", () => PrintPreview?.Invoke(this, new CommonEventsEventArgs(_document.DocumentGuid, _activeControlId)));
            AddMenuItem(menu, "Reload", _document.Reload);
            var fahrenheit = AddMenuItem(menu, "Fahrenheit", null);
            fahrenheit.IsCheckable = true;
            fahrenheit.Click += (s, e) => _document.SetFahrenheit(fahrenheit.IsChecked);
            AddMenuItem(menu, "Remove Add-Instrument Buttons", _dataSourceHost.RaiseRemoveAddInstrumentButtons);
            var buttonBar = new StackPanel { Orientation = Orientation.Horizontal };
            var panel = new DockPanel();
            DockPanel.SetDock(menu, Dock.Top);
            panel.Children.Add(menu);
            panel.Children.Add(buttonBar);
            Content = panel;

            _addIn.InitializeDataViewer(this);
            Title = "Stand-in host - " + _addIn.Name + " " + _addIn.Version;
            foreach (var button in _addIn.Buttons)
            {
                buttonBar.Children.Add(MakeToggleButton(button));
            }
            _addIn.DocumentAdded(_document);
            DocumentActivated?.Invoke(this, new CommonEventsEventArgs(_document.DocumentGuid, Guid.Empty));
            _document.StartReadings(TimeSpan.FromSeconds(2));
            Closed += (s, e) => _addIn.Dispose();
        }

        public event EventHandler<ButtonStateChangedEventArgs> ButtonStateChangeOccured;
        public event EventHandler<CommonEventsEventArgs> ControlGotFocus;
        public event EventHandler<CommonEventsEventArgs> ControlLostFocus;
        public event EventHandler<CommonEventsEventArgs> DocumentActivated;
        public event EventHandler<CommonEventsEventArgs> Print;
        public event EventHandler<CommonEventsEventArgs> PrintPreview;

        /// <summary>Found by the add-in through reflection.</summary>
        public IMSDataSourceHost10 GainAccessToDataSourceHost()
        {
            return _dataSourceHost;
        }

        public void ShowMDIChild(IMSDataViewer viewer, string title, object control, Guid controlID, bool show, Guid documentID)
        {
            Window child;
            if (!show)
            {
                if (_children.TryGetValue(controlID, out child)) child.Close();
                return;
            }
            child = new Window { Title = title, Content = control, SizeToContent = SizeToContent.WidthAndHeight, Owner = this };
            var args = new CommonEventsEventArgs(documentID, controlID);
            child.Activated += (s, e) =>
            {
                _activeControlId = controlID;
                ControlGotFocus?.Invoke(this, args);
            };
            child.Deactivated += (s, e) => ControlLostFocus?.Invoke(this, args);
            // Closing the window unloads the control, which saves its layout and unchecks the button.
            child.Closed += (s, e) => _children.Remove(controlID);
            _children[controlID] = child;
            child.Show();
        }

        public void UpdateMDIChildTitle(Guid controlID, string title)
        {
            Window child;
            if (_children.TryGetValue(controlID, out child)) child.Title = title;
        }

        public void ProbeDoubleClick(Guid documentID, int probeID, int screenX, int screenY)
        {
            MessageBox.Show(this, "Probe " + probeID + " double-clicked at " + screenX + ", " + screenY, Title);
        }

        private static MenuItem AddMenuItem(Menu menu, string header, Action action)
        {
            var item = new MenuItem { Header = header };
            if (action != null) item.Click += (s, e) => action();
            menu.Items.Add(item);
            return item;
        }

        /// <summary>Follows the button's text, Enabled, IsChecked and Visible; a click tells the add-in.</summary>
        private ToggleButton MakeToggleButton(IButtonRequestObject button)
        {
            var toggle = new ToggleButton { DataContext = button, Margin = new Thickness(6), Padding = new Thickness(12, 4, 12, 4) };
            toggle.SetBinding(ContentProperty, "Text");
            toggle.SetBinding(IsEnabledProperty, "Enabled");
            toggle.SetBinding(ToggleButton.IsCheckedProperty, "IsChecked");
            toggle.SetBinding(VisibilityProperty, new Binding("Visible") { Converter = new BooleanToVisibilityConverter() });
            toggle.Click += (s, e) => ButtonStateChangeOccured?.Invoke(this,
                new ButtonStateChangedEventArgs(button.Guid, toggle.IsChecked == true, _document.DocumentGuid));
            return toggle;
        }
    }

    /// <summary>The host's data source side, whose one event a menu entry raises.</summary>
    public class StandInDataSourceHost : IMSDataSourceHost10
    {
        public event EventHandler RemoveAddInstrumentButtons;

        public void RaiseRemoveAddInstrumentButtons()
        {
            RemoveAddInstrumentButtons?.Invoke(this, EventArgs.Empty);
        }
    }
}
