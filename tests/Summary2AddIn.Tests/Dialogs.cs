using System.Reflection;
using System.Windows.Forms;
using Xunit;

// Windows Forms under Mono is not safe to use from several threads at once.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Summary2AddIn.Tests
{
    /// <summary>Drives a dialog's controls, found by their designer names, as a user would.</summary>
    internal static class Dialogs
    {
        public static T Find<T>(Form form, string name) where T : Control
        {
            return (T)form.Controls.Find(name, true)[0];
        }

        public static void Press(Form form, string name, char key)
        {
            typeof(Control).GetMethod("OnKeyPress", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(Find<Control>(form, name), new object[] { new KeyPressEventArgs(key) });
        }

        public static void Type(Form form, string name, string text)
        {
            Find<Control>(form, name).Text = text;
        }

        public static void ClickOK(Form form)
        {
            form.Show();
            Find<Button>(form, "buttonOK").PerformClick();
        }
    }
}
