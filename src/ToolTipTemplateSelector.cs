/*
 * Picks tooltip templates for summary rows and turns special row IDs into descriptions. The
 * selector returns ProbeItemTemplate for IDs above 0 and SpecialItemTemplate for 0 and below. It
 * returns null when the item is not a SummaryItem or the container is not a FrameworkElement. The
 * converter maps IDs -1 to -4 to fixed text.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using MSDataViewer.AddInViews;
using Summary2AddIn.Properties;

namespace Summary2AddIn
{
    public class ToolTipTemplateSelector : System.Windows.Controls.DataTemplateSelector
    {
        public override System.Windows.DataTemplate SelectTemplate(
          object item, System.Windows.DependencyObject container)
        {
            FrameworkElement frameworkElement = container as FrameworkElement;

            if (frameworkElement != null && item is SummaryItem)
            {
                SummaryItem summaryItem = item as SummaryItem;

                if (summaryItem.ProbeID > 0) return this.ProbeItemTemplate;
                else return this.SpecialItemTemplate;
            }
            
            return null;
        }

        public System.Windows.DataTemplate ProbeItemTemplate { get; set; }
        public System.Windows.DataTemplate SpecialItemTemplate { get; set; }
    }

    [ValueConversion(typeof(int), typeof(string))]
    class SpecialItemIDToDescriptionConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            string description = string.Empty;

            // Non-int values and IDs outside -1 to -4 give an empty string, never null.
            if (value is int)
                switch ((int)value)
                {
                    case -1:
                        description = "Maximum reading value of all present probes.";
                        break;
                    case -2:
                        description = "Minimum reading value of all present probes.";
                        break;
                    case -3:
                        description = "Average reading value of all present probes.";
                        break;
                    case -4:
                        description = "Span value, the differnce between max and min.";
                        break;
                    default:
                        break;
                }
            return description;
        }

        /// <summary>
        /// One-way only: any value pushed back through the binding becomes null.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return null;
        }
    }
}
