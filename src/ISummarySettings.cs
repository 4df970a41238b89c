/*
 * Declares how summary view column and size settings become a string and are loaded back.
 */
using System;
using System.Windows.Controls;
using System.Windows;
using DevComponents.AdvTree;

namespace Summary2AddIn
{
    interface ISummarySettings
    {
        void LoadFrom(String value, SummaryControl theView);
        /// <summary>
        /// Sort column and direction are nullable, so callers may save without any sort state.
        /// </summary>
        String Save(GridViewColumnCollection columns, double width, double height, SummaryControl.SortingOnColumn? column, eSortDirection? direction);
    }
}
