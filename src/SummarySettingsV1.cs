/*
 * Reads and writes version-1 settings text: a header of 1|width|height, then one
 * name|position|width entry per column, with every part separated by ¬. LoadFrom parses that text
 * into columnsSaved, keyed by list position, then applies the stored control size and each
 * column's width by grid index. Save with columns rebuilds columnsSaved from the live grid and
 * passes on to the parameterless Save, which writes the same layout back.
 */
using System.Collections.Concurrent;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using DevComponents.AdvTree;

namespace Summary2AddIn
{
    internal class SummarySettingsV1 : ISummarySettings
    {
        class ColumnSettingsToSave
        {
            public int listPosition;
            public int width;
            public string FieldName;
            public int visiblePosition = 0;
            public bool visible = false;
        }

        /// <summary>
        /// Keyed by list position. LoadFrom and the column-based Save both clear it before
        /// refilling.
        /// </summary>
        private readonly ConcurrentDictionary<int, ColumnSettingsToSave> columnsSaved;
        internal Size FormSize;

        #region Constructors
        public SummarySettingsV1()
        {
            columnsSaved = new ConcurrentDictionary<int, ColumnSettingsToSave>();
        }
        #endregion

        #region ISummarySettings Members

        public void LoadFrom(string value, SummaryControl theView)
        {
            if (string.IsNullOrEmpty(value))
                return;

            // Segment 0 is the header and every later segment is one column entry. If the header's
            // version is not 1, parsing is skipped and FormSize and columnsSaved keep their
            // earlier contents.
            string[] prefixSeparated = value.Split('¬');
            string[] prefixValues = prefixSeparated[0].Split('|');

            if (int.Parse(prefixValues[0]) == 1)
            {
                columnsSaved.Clear();
                FormSize = new Size(double.Parse(prefixValues[1]), double.Parse(prefixValues[2]));
                for (int i = 1; i < prefixSeparated.Length; i++)
                {

                    ParseLoadedLineV1(prefixSeparated[i]);

                }


            }

            // A zero size means none was stored, so the view keeps its default size.
            if (FormSize.Width > 0)
            {
                theView.Width = FormSize.Width;
                theView.Height = FormSize.Height;
            }


            var columns = ((GridView)theView.listView1.View).Columns;

            foreach (GridViewColumn column in columns)
            {

                // A grid column with no saved entry keyed by its index keeps its width.
                if (columnsSaved.TryGetValue(columns.IndexOf(column), out ColumnSettingsToSave columnSetting))
                    column.Width = columnSetting.width;

            }
        }
        private void ParseLoadedLineV1(string value)
        {
            string[] elements = value.Split('|');

            // Expects at least three |-separated parts, and int.Parse throws on non-numeric
            // position or width text.
            ColumnSettingsToSave columnSettings = new ColumnSettingsToSave
            {
                FieldName = elements[0],
                listPosition = int.Parse(elements[1]),
                width = int.Parse(elements[2])

            };

            // For a repeated list position, TryAdd keeps the first entry and drops later ones.
            columnsSaved.TryAdd(columnSettings.listPosition, columnSettings);

        }

        internal string Save()
        {
            //we just want to save the column pos of each item in the list with the width
            //as well as the width and height of the control.
            StringBuilder resultLine = new StringBuilder();

            // this means version 1
            resultLine.Append("1|");
            //the size of the summary control
            resultLine.Append(FormSize.Width.ToString());
            resultLine.Append("|");
            resultLine.Append(FormSize.Height.ToString());
            resultLine.Append("¬");

            //then the columns - there are columnsSaved.Count
            foreach (var item in columnsSaved)
            {
                resultLine.Append(item.Value.FieldName);
                resultLine.Append("|");
                resultLine.Append(item.Value.listPosition);
                resultLine.Append("|");
                resultLine.Append(item.Value.width);
                resultLine.Append("¬");

            }

            // Drops the trailing ¬. For example, size 800x600 with columns Name at 180 and Serial
            // at 90 yields 1|800|600¬Name|0|180¬Serial|1|90. Entry order follows dictionary
            // enumeration, which LoadFrom does not rely on because it keys by position.
            return resultLine.ToString(0, resultLine.Length - 1);

        }
        /// <summary>
        /// These accessors index the dictionary directly and throw KeyNotFoundException for a
        /// column ID with no entry.
        /// </summary>
        internal int ListPositionOfColumn(int columnID)
        {
            return columnsSaved[columnID].listPosition;
        }

        internal int WidthOfColumn(int columnID)
        {
            return columnsSaved[columnID].width;
        }

        internal int VisiblePositionOfColumn(int columnID)
        {
            return columnsSaved[columnID].visiblePosition;
        }

        internal bool VisibilityOfColumn(int columnID)
        {
            return columnsSaved[columnID].visible;
        }

        internal string fieldName(int columnID)
        {
            return columnsSaved[columnID].FieldName;
        }

        public string Save(GridViewColumnCollection columns, double width, double height, SummaryControl.SortingOnColumn? column, eSortDirection? direction)
        {
            FormSize = new Size(width, height);
            columnsSaved.Clear();

            for (int i = 0; i < columns.Count; i++)
            {
                GridViewColumn column1 = columns[i];
                // Widths are truncated to int. The header is cast to string, so a non-string
                // header throws InvalidCastException.
                columnsSaved.TryAdd(i,
                    new ColumnSettingsToSave
                    {
                        FieldName = (string)column1.Header,
                        listPosition = i,
                        width = (int)column1.Width
                    });
            }

            return this.Save();
        }
        #endregion

    }
}
