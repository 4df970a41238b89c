/*
 * Stores the summary view's layout as JSON: the window size plus, for each of six fixed columns, a
 * width, a visibility flag and a sort direction. LoadFrom hands any string starting with 1 to
 * SummarySettingsV1 so older text still loads. Otherwise it deserializes with Newtonsoft.Json and
 * pushes size, widths, visibility and sort back into the SummaryControl. Save reads the live grid
 * columns by index and records only the single sorted column it is given.
 */
using DevComponents.AdvTree;
using Newtonsoft.Json;
using System.Windows.Controls;

namespace Summary2AddIn
{
    public class SummarySettingsV2 : ISummarySettings
    {
        /// <summary>
        /// Field names become the JSON keys. Renaming a field makes earlier saved text load that
        /// field as its default value.
        /// </summary>
        private class SummarySettingsV2BackingObject
        {
            public double WindowWidth;
            public double WindowHeight;

            public double SensorNameColumnWidth;
            public bool SensorNameColumnVisible;
            public eSortDirection SensorNameSortDirection;

            public double SerialNumberColumnWidth;
            public bool SerialNumberColumnVisible;
            public eSortDirection SerialNumberSortDirection;

            public double HighLimitColumnWidth;
            public bool HighLimitColumnVisible;
            public eSortDirection HighLimitSortDirection;

            public double LowLimitColumnWidth;
            public bool LowLimitColumnVisible;
            public eSortDirection LowLimitSortDirection;

            public double ReadingColumnWidth;
            public bool ReadingColumnVisible;
            public eSortDirection ReadingSortDirection;

            public double LastUpdatedAtColumnWidth;
            public bool LastUpdatedAtColumnVisible;
            public eSortDirection LastUpdatedAtSortDirection;
        }

        public void LoadFrom(string value, SummaryControl theView)
        {
            if (string.IsNullOrEmpty(value))
                return;

            //version 1 settings start with a 1
            if (value.StartsWith("1"))
            {
                // JSON written by Save begins with an opening brace, so a leading 1 separates the
                // two formats. This path restores only size and column widths, not visibility or
                // sort.
                var v1Format = new SummarySettingsV1();
                 v1Format.LoadFrom(value, theView);
                return;
            }

            //this is version 2
            var backingObject = JsonConvert.DeserializeObject<SummarySettingsV2BackingObject>(value);

            // An all-zero size means none was stored; the size and minimum size are then left
            // unset.
            //it doesn't seem to work if we set the window dimentions at design time
            //possibly because the add-in is trying to shrink it in some way
            //so we do it here instead
            if (backingObject.WindowWidth > 0)
            {
                // The stored size also becomes the minimum size, so the view cannot be shrunk
                // below the saved layout.
                theView.Width = backingObject.WindowWidth;
                theView.Height = backingObject.WindowHeight;
                theView.MinWidth = backingObject.WindowWidth;
                theView.MinHeight = backingObject.WindowHeight;
            }

            var columns = ((GridView)theView.listView1.View).Columns;

            for (int i = 0; i <= 5; i++) // assumes there are only 6 columns!
            {
                var column = columns[i];

                // Index i picks both the grid column and its stored fields: 0 name, 1 serial, 2
                // high limit, 3 low limit, 4 reading, 5 last updated. Save must write them in this
                // same order. In each case the width is set first, then the Show flag, then
                // RestoreSort, which runs only for a direction other than None.
                switch (i)
                {
                    case 0:
                        column.Width = backingObject.SensorNameColumnWidth;
                        //order of these is vital!!!
                        //if the ShowProbeName is false then the sort doesnt work properly
                        theView.ShowProbeName = backingObject.SensorNameColumnVisible;
                        if (backingObject.SensorNameSortDirection != eSortDirection.None)
                        {
                            theView.RestoreSort(SummaryControl.SortingOnColumn.ProbeName, backingObject.SensorNameSortDirection);
                        }
                        break;
                    case 1:
                        column.Width = backingObject.SerialNumberColumnWidth;
                        theView.ShowSerialNumber = backingObject.SerialNumberColumnVisible;
                        if (backingObject.SerialNumberSortDirection != eSortDirection.None)
                        {
                            theView.RestoreSort(SummaryControl.SortingOnColumn.SerialNumber, backingObject.SerialNumberSortDirection);
                        }
                        break;
                    case 2:
                        column.Width = backingObject.HighLimitColumnWidth;
                        theView.ShowHighLimit = backingObject.HighLimitColumnVisible;
                        if (backingObject.HighLimitSortDirection != eSortDirection.None)
                        {
                            theView.RestoreSort(SummaryControl.SortingOnColumn.HighLimit, backingObject.HighLimitSortDirection);
                        }
                        break;
                    case 3:
                        column.Width = backingObject.LowLimitColumnWidth;
                        theView.ShowLowLimit = backingObject.LowLimitColumnVisible;
                        if (backingObject.LowLimitSortDirection != eSortDirection.None)
                        {
                            theView.RestoreSort(SummaryControl.SortingOnColumn.LowLimit, backingObject.LowLimitSortDirection);
                        }
                        break;
                    case 4:
                        column.Width = backingObject.ReadingColumnWidth;
                        theView.ShowReading = backingObject.ReadingColumnVisible;
                        if (backingObject.ReadingSortDirection != eSortDirection.None)
                        {
                            theView.RestoreSort(SummaryControl.SortingOnColumn.Reading, backingObject.ReadingSortDirection);
                        }
                        break;
                    case 5:
                        column.Width = backingObject.LastUpdatedAtColumnWidth;
                        theView.ShowLastUpdated = backingObject.LastUpdatedAtColumnVisible;
                        if (backingObject.LastUpdatedAtSortDirection != eSortDirection.None)
                        {
                            theView.RestoreSort(SummaryControl.SortingOnColumn.LastUpdated, backingObject.LastUpdatedAtSortDirection);
                        }
                        break;

                }
            }
        }

        /// <summary>
        /// Visibility is taken from width alone, so a column saved at width 0 loads as hidden.
        /// Every direction starts as None, and at most one is then set, and only when both column
        /// and direction are given. A null in either saves no sort.
        /// </summary>
        public string Save(GridViewColumnCollection columns, double width, double height, SummaryControl.SortingOnColumn? column, eSortDirection? direction)
        {
            var backingObject = new SummarySettingsV2BackingObject();
            backingObject.WindowWidth = width;
            backingObject.WindowHeight = height;

            backingObject.SensorNameColumnWidth = columns[0].Width;
            backingObject.SensorNameColumnVisible = columns[0].Width > 0;
            backingObject.SensorNameSortDirection = eSortDirection.None;

            backingObject.SerialNumberColumnWidth = columns[1].Width;
            backingObject.SerialNumberColumnVisible = columns[1].Width > 0;
            backingObject.SerialNumberSortDirection = eSortDirection.None;

            backingObject.HighLimitColumnWidth = columns[2].Width;
            backingObject.HighLimitColumnVisible = columns[2].Width > 0;
            backingObject.HighLimitSortDirection = eSortDirection.None;

            backingObject.LowLimitColumnWidth = columns[3].Width;
            backingObject.LowLimitColumnVisible = columns[3].Width > 0;
            backingObject.LowLimitSortDirection = eSortDirection.None;

            backingObject.ReadingColumnWidth = columns[4].Width;
            backingObject.ReadingColumnVisible = columns[4].Width > 0;
            backingObject.ReadingSortDirection = eSortDirection.None;

            backingObject.LastUpdatedAtColumnWidth = columns[5].Width;
            backingObject.LastUpdatedAtColumnVisible = columns[5].Width > 0;
            backingObject.LastUpdatedAtSortDirection = eSortDirection.None;

            if (column != null && direction != null)
            {
                // The cases are in a different order from the column indexes, but each writes the
                // fields for the same column that LoadFrom reads at that column's index.
                switch (column)
                {
                    case SummaryControl.SortingOnColumn.ProbeName:
                        backingObject.SensorNameSortDirection = direction.Value;
                        break;
                    case SummaryControl.SortingOnColumn.SerialNumber:
                        backingObject.SerialNumberSortDirection = direction.Value;
                        break;
                    case SummaryControl.SortingOnColumn.Reading:
                        backingObject.ReadingSortDirection = direction.Value;
                        break;
                    case SummaryControl.SortingOnColumn.HighLimit:
                        backingObject.HighLimitSortDirection = direction.Value;
                        break;
                    case SummaryControl.SortingOnColumn.LowLimit:
                        backingObject.LowLimitSortDirection = direction.Value;
                        break;
                    case SummaryControl.SortingOnColumn.LastUpdated:
                        backingObject.LastUpdatedAtSortDirection = direction.Value;
                        break;
                }
            }

            return JsonConvert.SerializeObject(backingObject);
        }
    }
}
