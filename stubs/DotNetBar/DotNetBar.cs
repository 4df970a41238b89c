// Stand-in for DevComponents DotNetBar, a commercial library no registry here serves:
// only the types that Summary2AddIn uses, as plain Windows Forms types.
namespace DevComponents.DotNetBar
{
    /// <summary>Stand-in for the Office 2007 styled form: a plain Form.</summary>
    public class Office2007Form : System.Windows.Forms.Form
    {
    }

    /// <summary>Stand-in for the styled button: a plain Button.</summary>
    public class ButtonX : System.Windows.Forms.Button
    {
    }
}

namespace DevComponents.AdvTree
{
    /// <summary>Sort direction of a column; None means not sorted.</summary>
    public enum eSortDirection
    {
        None,
        Ascending,
        Descending
    }
}
