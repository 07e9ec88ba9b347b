/*
 * A modal read-only viewer: ShowResult creates the form, fills the box and blocks in ShowDialog
 * until the user closes it by button, Escape or close box, after which the using block disposes
 * it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Telvovio.WsDms.PubTool
{
    /// <summary>
    /// Shows the generated page text in a read-only box, from which it can be selected and copied.
    /// </summary>
    public class GGenerResultForm : Form
    {
        private TextBox textBoxResult;
        private Button buttonClose;

        public GGenerResultForm()
        {
            InitializeComponent();
        }

        public static void ShowResult(string text)
        {
            using (GGenerResultForm oForm = new GGenerResultForm())
            {
                oForm.textBoxResult.Text = text;
                oForm.ShowDialog();
            }
        }

        private void InitializeComponent()
        {
            this.textBoxResult = new TextBox();
            this.buttonClose = new Button();
            this.SuspendLayout();
            // 
            // textBoxResult
            // 
            this.textBoxResult.Dock = DockStyle.Fill;
            this.textBoxResult.Multiline = true;
            this.textBoxResult.Name = "textBoxResult";
            this.textBoxResult.ReadOnly = true;
            this.textBoxResult.ScrollBars = ScrollBars.Both;
            this.textBoxResult.WordWrap = false;
            // 
            // buttonClose
            // 
            this.buttonClose.DialogResult = DialogResult.Cancel;
            this.buttonClose.Dock = DockStyle.Bottom;
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new Size(800, 32);
            this.buttonClose.Text = "Zavřít";
            // 
            // GGenerResultForm
            // 
            this.CancelButton = this.buttonClose;
            this.ClientSize = new Size(800, 560);
            this.Controls.Add(this.textBoxResult);
            this.Controls.Add(this.buttonClose);
            this.MinimizeBox = false;
            this.Name = "GGenerResultForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Vygenerovaná stránka";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
