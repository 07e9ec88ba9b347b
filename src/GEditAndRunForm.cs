/*
 * A modal dialog whose properties read and write its controls directly, so a caller presets the
 * choices before ShowDialog and reads them afterwards. Only the start button, also reached by
 * Enter, sets DoStart. ShowDialog returns Cancel even then, since that button has no DialogResult
 * and Close on a modal form gives Cancel, so DoStart is what marks a confirmed start.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Telvovio.WsDms.PubTool
{
    /// <summary>
    /// Asks how the tickets and expiry dates of the selected files are set. DoStart is true only
    /// when the user confirms with the start button.
    /// </summary>
    public class GEditAndRunForm : Form
    {
        private CheckBox checkBoxSetTicket;
        private CheckBox checkBoxGenerateNewTicket;
        private CheckBox checkBoxOnlyEmptyTickets;
        private CheckBox checkBoxSetDate;
        private DateTimePicker dateTimePickerTo;
        private Button buttonStart;
        private Button buttonCancel;

        public GEditAndRunForm()
        {
            InitializeComponent();
        }

        public bool DoStart { get; private set; }

        public bool SetTicket
        {
            get { return checkBoxSetTicket.Checked; }
            set { checkBoxSetTicket.Checked = value; }
        }

        public bool GenerateNewTicket
        {
            get { return checkBoxGenerateNewTicket.Checked; }
            set { checkBoxGenerateNewTicket.Checked = value; }
        }

        public bool OnlyEmptyTickets
        {
            get { return checkBoxOnlyEmptyTickets.Checked; }
            set { checkBoxOnlyEmptyTickets.Checked = value; }
        }

        public bool SetDate
        {
            get { return checkBoxSetDate.Checked; }
            set { checkBoxSetDate.Checked = value; }
        }

        public DateTime DateTo
        {
            get { return dateTimePickerTo.Value; }
            // The picker throws ArgumentOutOfRangeException for a value outside its MinDate and
            // MaxDate, so DateTime.MinValue cannot be assigned here.
            set { dateTimePickerTo.Value = value; }
        }

        private void buttonStart_Click(object sender, EventArgs e)
        {
            DoStart = true;
            this.Close();
        }

        private void InitializeComponent()
        {
            this.checkBoxSetTicket = new CheckBox();
            this.checkBoxGenerateNewTicket = new CheckBox();
            this.checkBoxOnlyEmptyTickets = new CheckBox();
            this.checkBoxSetDate = new CheckBox();
            this.dateTimePickerTo = new DateTimePicker();
            this.buttonStart = new Button();
            this.buttonCancel = new Button();
            this.SuspendLayout();
            // 
            // checkBoxSetTicket
            // 
            this.checkBoxSetTicket.AutoSize = true;
            this.checkBoxSetTicket.Location = new Point(16, 16);
            this.checkBoxSetTicket.Name = "checkBoxSetTicket";
            this.checkBoxSetTicket.Text = "Nastavit tiket (bez generování se tiket smaže)";
            // 
            // checkBoxGenerateNewTicket
            // 
            this.checkBoxGenerateNewTicket.AutoSize = true;
            this.checkBoxGenerateNewTicket.Location = new Point(40, 44);
            this.checkBoxGenerateNewTicket.Name = "checkBoxGenerateNewTicket";
            this.checkBoxGenerateNewTicket.Text = "Generovat nový tiket";
            // 
            // checkBoxOnlyEmptyTickets
            // 
            this.checkBoxOnlyEmptyTickets.AutoSize = true;
            this.checkBoxOnlyEmptyTickets.Location = new Point(40, 72);
            this.checkBoxOnlyEmptyTickets.Name = "checkBoxOnlyEmptyTickets";
            this.checkBoxOnlyEmptyTickets.Text = "Pouze soubory bez tiketu";
            // 
            // checkBoxSetDate
            // 
            this.checkBoxSetDate.AutoSize = true;
            this.checkBoxSetDate.Location = new Point(16, 108);
            this.checkBoxSetDate.Name = "checkBoxSetDate";
            this.checkBoxSetDate.Text = "Nastavit datum platnosti do";
            // 
            // dateTimePickerTo
            // 
            this.dateTimePickerTo.CustomFormat = "dd.MM.yyyy HH:mm:ss";
            this.dateTimePickerTo.Format = DateTimePickerFormat.Custom;
            this.dateTimePickerTo.Location = new Point(40, 136);
            this.dateTimePickerTo.Name = "dateTimePickerTo";
            this.dateTimePickerTo.Size = new Size(220, 23);
            // 
            // buttonStart
            // 
            this.buttonStart.Location = new Point(176, 180);
            this.buttonStart.Name = "buttonStart";
            this.buttonStart.Size = new Size(110, 28);
            this.buttonStart.Text = "Spustit";
            this.buttonStart.Click += new EventHandler(this.buttonStart_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.buttonCancel.Location = new Point(294, 180);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new Size(110, 28);
            this.buttonCancel.Text = "Storno";
            // 
            // GEditAndRunForm
            // 
            this.AcceptButton = this.buttonStart;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new Size(420, 224);
            this.Controls.Add(this.checkBoxSetTicket);
            this.Controls.Add(this.checkBoxGenerateNewTicket);
            this.Controls.Add(this.checkBoxOnlyEmptyTickets);
            this.Controls.Add(this.checkBoxSetDate);
            this.Controls.Add(this.dateTimePickerTo);
            this.Controls.Add(this.buttonStart);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "GEditAndRunForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Nastavení tiketů a platnosti";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
