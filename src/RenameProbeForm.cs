/*
 * Dialog that edits a probe name and reports it through FinalName. OK stays disabled until the
 * text changes, and Enter or Escape in the text box closes the dialog as well.
 */
using System;
using System.Windows.Forms;

namespace Summary2AddIn
{
    public partial class RenameProbeForm : DevComponents.DotNetBar.Office2007Form
    {
        public RenameProbeForm(string probeName)
        {
            InitializeComponent();
            // Seeding _finalName here means FinalName returns the original name if the dialog is
            // cancelled.
            textBox1.Text = _finalName = probeName;
            buttonOK.Enabled = false;
        }

        public string FinalName
        {
            get { return _finalName; }
        }

        private string _finalName;

        private void buttonOK_Click(object sender, EventArgs e)
        {
            _finalName = textBox1.Text;
        }

        private void textBox1_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            switch (e.KeyChar)
            {
                case '\r':
                    // Marks the key as handled so the text box does no further processing of
                    // Enter.
                    e.Handled = true;
                    // The button's enabled state stands for "edited": Enter before any change
                    // cancels rather than confirming the unchanged name.
                    if (buttonOK.Enabled)
                    {
                        _finalName = textBox1.Text;
                        this.DialogResult = System.Windows.Forms.DialogResult.OK;
                    }
                    else
                    {
                        this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
                    }
                    break;
                case '\x1b':
                    this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
                    break;
            }
        }

        private void textBox1_TextChanged(object sender, EventArgs e)
        {
            // Once enabled it is never disabled again, even if the text is edited back to the
            // original.
            if (!buttonOK.Enabled)
            {
                buttonOK.Enabled = true;
            }
        }
    }
}
