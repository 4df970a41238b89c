using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;

namespace Summary2AddIn
{
    /// <summary>
    /// Edits a list of group names: a typed name is added, the selected one removed. The caller
    /// reads ListOfGroups once the window holding this control has closed.
    /// </summary>
    public partial class ManageGroupsControl : UserControl
    {
        public ManageGroupsControl(IEnumerable<string> groups)
        {
            ListOfGroups = new ObservableCollection<string>(groups);
            InitializeComponent();
        }

        public ObservableCollection<string> ListOfGroups { get; private set; }

        private void Add_Click(object sender, RoutedEventArgs e)
        {
            var name = newGroupTextBox.Text.Trim();
            if (name.Length > 0 && !ListOfGroups.Contains(name))
            {
                ListOfGroups.Add(name);
            }
            newGroupTextBox.Clear();
        }

        private void Remove_Click(object sender, RoutedEventArgs e)
        {
            if (groupsListBox.SelectedItem is string name)
            {
                ListOfGroups.Remove(name);
            }
        }
    }
}
