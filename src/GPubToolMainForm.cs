/*
 * Runs a dialog for preparing published files from a document server: it lists files with their
 * publishing ticket and expiry date, edits those two metadata fields in bulk, and renders a text
 * (an HTML page by default) from a three-part template. The file list comes from the caller's
 * preselected files via Populate, or from a metadata search; both fill the same DataTable behind
 * the grid. Edits go through GetMetadata and SetMetadata on the client held in moToolconfig, and
 * the grid is then refreshed from the server. Generation renders a Begin part once, a Loop part
 * once per selected row and an End part once, all appended into GeneratedText. The template and
 * its user parameters are kept in GenTemlate and in the parameters table, which are loaded from
 * and saved to a file whose path is kept in user settings.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using System.Data;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices.ComTypes;
using Telvovio.WsDms.Client;

namespace Telvovio.WsDms.PubTool
{
    /// <summary>
    /// Dialog whose fields hold the bulk-edit options, the loaded template and the two tables bound
    /// to the grids; RunPubliateDialog is the entry point that builds, fills and shows it.
    /// </summary>
    public class GPubToolMainForm : Form
    {

        /// <summary>
        /// Bulk-edit options, copied to and from GEditAndRunForm in buttonEdit_Click and read by
        /// ModifOneFile; mbSetOnlyEmptyTicket starts true, so by default existing tickets are kept.
        /// </summary>
        private bool mbSetTicket;
        private bool mbSetDate;
        private bool mbGenerateNewTicket;
        private bool mbSetOnlyEmptyTicket = true;

        /// <summary>
        /// Expiry date written when mbSetDate is on; it starts at the moment the form is
        /// constructed.
        /// </summary>
        private DateTime mdDateTo = DateTime.Now;

        private GToolConfig moToolconfig;

        /// <summary>
        /// Rows are (FolderNameHiden, FolderName, FileName, PulishedTo, Ticket) in that order, and
        /// every Rows.Add call passes values positionally in the same order.
        /// </summary>
        private DataTable DataTableFiles;

        /// <summary>
        /// User parameter pairs (paramname, paramvalue), serialized into the template as XML and
        /// passed to the generator as replacements.
        /// </summary>
        private DataTable DataTableParams;

        /// <summary>
        /// Accumulator for the generated text; RunGenerate resets it and the Begin, Loop and End
        /// renderings are appended to it in turn.
        /// </summary>
        String GeneratedText = "";

        /// <summary>
        /// Template shared by the settings tab and generation; text box edits reach it only through
        /// SetTemplate.
        /// </summary>
        private GGenerateTemplate GenTemlate = new GGenerateTemplate();

        // One bold font for all expiry cells, made at the first paint and disposed with the window.
        private Font moBoldFont;

        private IContainer components;
        private Panel panel1;
        private Panel panel2;
        private TabControl tabControl1;
        private TabPage tabPageTools;
        private TabPage tabPageSettings;
        private Button buttonClose;
        private Panel panel10;
        private Panel panel9;
        private TableLayoutPanel tableLayoutPanel1;
        private Panel panel11;
        private Panel panel12;
        private Panel panel13;
        private Panel panel14;
        private Panel panel15;
        private Panel panel16;
        private TextBox textBoxTemplateBegin;
        private TextBox textBoxTemplateLoop;
        private TextBox textBoxTemplateEnd;
        private Panel panel17;
        private Panel panel22;
        private DataGridView dataGridViewFiles;
        private Panel panel23;
        private Label label8;
        private Panel panel21;
        private Button buttonEdit;
        private Button buttonSelectAll;
        private Panel panel18;
        private GroupBox groupBox1;
        private Button buttonStartSearch;
        private CheckBox checkBoxSearchValioOnly;
        private Panel panel3;
        private TextBox textBoxFileName;
        private Label label1;
        private Button buttonOpenTemplate;
        private Button buttonSaveTemplate;
        private Panel panel4;
        private TextBox textBoxPublURL;
        private Label label2;
        private SaveFileDialog saveFileDlg;
        private OpenFileDialog openFileDlg;
        private Button buttonTemplBegin;
        private Button buttonTemplLoop;
        private Button buttonTemplEnd;
        private Button buttondefTemplate;
        private TabPage tabPage1;
        private Panel panel6;
        private Panel panel5;
        private Label label4;
        private Label label3;
        private Button buttonTemplBeginPrm;
        private Button buttonTemplLoopPrm;
        private Button buttonTemplEndPrm;
        private DataGridView dataGridViewParams;
        private DataGridViewTextBoxColumn paramname;
        private DataGridViewTextBoxColumn paramvalue;
        private ContextMenuStrip contextMenuParams;
        private Button buttonHelp;
        private DataGridViewTextBoxColumn FolderName;
        private DataGridViewTextBoxColumn FileName;
        private DataGridViewTextBoxColumn PulishedTo;
        private DataGridViewTextBoxColumn Ticket;
        private DataGridViewTextBoxColumn FolderNameHiden;
        private Button buttonGener;
        private Panel panel7;
        private Button buttonDefAdr;

        /// <summary>
        /// Both tables need their columns before LoadTemplate runs, because SetTemplateParams reads
        /// XML rows into DataTableParams.
        /// </summary>
        public GPubToolMainForm()
        {
            InitializeComponent();

            DataTableParams = new DataTable("paramstable");
            DataTableParams.Columns.Add("paramname", typeof(string));
            DataTableParams.Columns.Add("paramvalue", typeof(string));

            dataGridViewParams.DataSource = DataTableParams;


            DataTableFiles = new DataTable("filestable");
            DataTableFiles.Columns.Add("FolderNameHiden", typeof(string));
            DataTableFiles.Columns.Add("FolderName", typeof(string));
            DataTableFiles.Columns.Add("FileName", typeof(string));
            DataTableFiles.Columns.Add("PulishedTo", typeof(string));
            DataTableFiles.Columns.Add("Ticket", typeof(string));

            // The path saved by the last open or save is reloaded here, so the last template
            // reappears on every start.
            textBoxFileName.Text = Telvovio.WsDms.PubTool.Properties.Settings.Default.TemplateFileName;

            LoadTemplate();
        }

        /// <summary>
        /// Copies a loaded template file into the settings controls and parameter table; a blank
        /// path leaves all of them unchanged.
        /// </summary>
        private void LoadTemplate()
        {           
            String filename = textBoxFileName.Text;
            if (filename.Trim().Length > 0)
            {
                GenTemlate.LoadFile(filename);
                textBoxPublURL.Text = GenTemlate.PubAddress;
                textBoxTemplateBegin.Text = GenTemlate.tBegin;
                textBoxTemplateLoop.Text = GenTemlate.tLoop;
                textBoxTemplateEnd.Text = GenTemlate.tEnd;
                SetTemplateParams(GenTemlate.tParams);
            }
        }



        /// <summary>
        /// Builds the form, fills it, and shows it modally only if Populate did not close it.
        /// </summary>
        public static void RunPubliateDialog(GToolConfig toolconfig)
        {
            GPubToolMainForm oDialog;

            oDialog = new GPubToolMainForm();

            oDialog.Populate (toolconfig);

            if (!oDialog.IsDisposed)
            {
                oDialog.ShowDialog();
            }
        }

        /// <summary>
        /// Keeps the configuration and fills the file list from its folder and file names; a null
        /// file array becomes empty, so the grid then starts with no rows.
        /// </summary>
        public void Populate (GToolConfig toolconfig)
        {
            moToolconfig = toolconfig;

            // ShowError closes the form and Populate stops there, so the dialog is not shown.
            if (moToolconfig == null)
            {
                 ShowError ("Konfigurační data nejsou nastavena", true);
                 return;
            }

            if (!moToolconfig.WsDmsClient.Connected)
            {
                 ShowError ("Klient není napojen na WSDMS server", true);
                 return;
            }

            if (moToolconfig.ServerFiles == null)
            {
                moToolconfig.ServerFiles = new string[0]; 
            }

            PopulateSelectedFiles (moToolconfig.ServerFolder);

        }

        /// <summary>
        /// Lists the configured files of one folder; one leading backslash is stripped, for example
        /// "\docs\a" becomes "docs\a", and that form is used both for the metadata reads and for
        /// the stored folder.
        /// </summary>
        private void PopulateSelectedFiles (string argfolder)
        {
            string sFolder;

            if (argfolder.StartsWith("\\"))
            {
                sFolder = argfolder.Substring(1);
            }
            else
            {
                sFolder = argfolder;
            }

            string sTicket = "";
            DateTime dTo = DateTime.MinValue;

            bool bFirstFile;

            DataTableFiles.Clear ();

            for (int i = 0; i < moToolconfig.ServerFiles.Length; i++)
            {
                GetMetadata(sFolder, moToolconfig.ServerFiles[i], out sTicket, out dTo);
                bFirstFile = i == 0;
                // The hidden column carries the folder on every row, while the visible FolderName
                // shows it only on the first row, so the grid reads as one group; an unset expiry
                // date becomes an empty cell.
                DataTableFiles.Rows.Add(sFolder, bFirstFile ? sFolder : "", moToolconfig.ServerFiles[i], dTo == DateTime.MinValue ? "" : dTo.ToString(), sTicket);                
            }

            dataGridViewFiles.DataSource = DataTableFiles;
            dataGridViewFiles.ColumnHeadersDefaultCellStyle.BackColor = Color.WhiteSmoke;

        }
               
        /// <summary>
        /// Reduces the full metadata read to ticket and expiry date; when the read fails both stay
        /// at "" and MinValue, which the callers show as empty cells.
        /// </summary>
        private void GetMetadata(String sfolder, String sfile, out String ticket, out DateTime to)
        {

            ticket = "";
            to = DateTime.MinValue;

            String stitle;
            String scategory;
            String sName;
            String sSharedFor;
            String sCripted;
            DateTime dCreated;
            DateTime dModify;
            DateTime dTo;
            String sDmsTitle;
            String sTicket;
            Dictionary<string, string> oCustom;
            if (GetMetadata(sfolder, sfile, 
                                    out sName, out scategory, out stitle, out sDmsTitle,
                                    out sSharedFor,
                                    out dCreated, out dModify, out sCripted,
                                    out sTicket, out dTo, out oCustom))
            {
                ticket = sTicket;
                to = dTo;
            }
        }


        /// <summary>
        /// Sets every out value to an empty default and then lets the client fill them by ref, so a
        /// failed read still leaves defined values; the client's bool result is returned.
        /// </summary>
        private bool GetMetadata(String folder, String file,
            out String name, out String category, out String title, out String dmstitle, out String sharedfor,
            out DateTime created, out DateTime modified, out String cripted,
            out string publishingticket, out DateTime publishingto, out Dictionary<string, string> Custom)
        {
            name = "";
            category = "";
            title = "";
            dmstitle = "";
            sharedfor = "";
            created = DateTime.MinValue;
            modified = DateTime.MinValue;
            cripted = "";
            publishingticket = "";
            publishingto = DateTime.MinValue;
            Custom = new Dictionary<string, string>();

            return moToolconfig.WsDmsClient.GetMetadata(folder, file, ref name, ref category,
                ref title , ref dmstitle , ref sharedfor,
                ref created , ref modified , ref cripted ,
                ref publishingticket, ref publishingto, ref Custom);
        }


        /// <summary>
        /// Writes the full metadata set back through the client and returns its result; callers
        /// pass the values they read first, so the fields they did not change keep their values.
        /// </summary>
        private bool SetMetadata(String folder, String file,
            String name, String category, String title, String dmstitle, String sharedfor,
            DateTime created, DateTime modified, String cripted,
            string publishingticket, DateTime publishingto, Dictionary<string, string> Custom)
        {
            return moToolconfig.WsDmsClient.SetMetadata(folder, file, name, category,
                title, dmstitle, sharedfor,
                created, modified, cripted,
                publishingticket, publishingto, Custom);
        }


        /// <summary>
        /// Shows a modal error box owned by this form and, when asked, closes the form.
        /// </summary>
        private void ShowError(string errtext, bool closeform)
        {             
            MessageBox.Show (this, errtext, "Chyba", MessageBoxButtons.OK, MessageBoxIcon.Error);

            if (closeform)
            {
                this.Close ();
            }
        }

        private void buttonClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }


        /// <summary>
        /// Applies the bulk-edit options to each selected row that has both a folder and a
        /// non-blank file name.
        /// </summary>
        private void RunEdit()
        {

            int iSelectedRows = 0;
            DataGridViewRow SelectedRow;
            String sFileFolder;
            String sFileName;

            GeneratedText = "";
            // With FullRowSelect the selected row count equals SelectedRows.Count, so the index
            // below stays in range.
            iSelectedRows = dataGridViewFiles.Rows.GetRowCount(DataGridViewElementStates.Selected);
            if (iSelectedRows > 0)
            {
                for (int i = 0; i < iSelectedRows; i++)
                {
                    SelectedRow = dataGridViewFiles.SelectedRows[i];

                    sFileFolder = null;
                    sFileName = null;

                    // A null cell value throws on ToString; the catch turns that into null, and
                    // such a row is skipped below.
                    try
                    {
                        sFileFolder = SelectedRow.Cells["FolderNameHiden"].Value.ToString();
                    }
                    catch
                    {
                        sFileFolder = null;
                    }

                    try
                    {
                        sFileName = SelectedRow.Cells["FileName"].Value.ToString();
                    }
                    catch
                    {
                        sFileName = null;
                    }


                    if (sFileFolder != null)
                    {
                        if (sFileName != null && sFileName.Trim().Length > 0)
                        {
                            ModifOneFile(GenTemlate, sFileFolder, sFileName, iSelectedRows);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Renders the template for the selected rows and shows the result; with no selection
        /// nothing is rendered and no window opens.
        /// </summary>
        private void RunGenerate()
        {

            int iSelectedRows = 0;
            DataGridViewRow SelectedRow;
            String sFileFolder;
            String sFileName;

            GeneratedText = "";
            iSelectedRows = dataGridViewFiles.Rows.GetRowCount(DataGridViewElementStates.Selected);
            if (iSelectedRows > 0)
            {
                // One timestamp is taken here and used for all three parts, so every part shows
                // the same current date and time.
                DateTime CurentDt = DateTime.Now;

                // Copies the text boxes into GenTemlate first, so unsaved edits on the settings
                // tab are what get rendered.
                SetTemplate();

                Dictionary<string, string> UsrParams = new Dictionary<string, string>();

                foreach (DataRow oRow in DataTableParams.Rows)
                {

                    object oSection = oRow["paramname"];
                    object oValue = oRow["paramvalue"];

                    string sSection = null;
                    string sValue = null;

                    if (oSection != null && oValue != null)
                    {
                        sSection = oSection as string;
                        sValue = oValue as string;
                    }

                    // Rows with an empty name or a missing value are left out. Of rows with the
                    // same name only the first is used; a repeated value is kept.
                    if (sSection != null && sSection.Trim().Length > 0 && sValue != null && !UsrParams.ContainsKey(sSection))
                    {
                        UsrParams.Add(sSection, sValue);
                    }
                }


                // The Begin part is rendered with the per-file arguments empty and false as the
                // fourth argument, while the Loop part passes true with a file's real metadata;
                // the selected row count is passed so the template can show it.
                GeneratedText = GGenerator.GenerateForOneFile(GenTemlate.PubAddress, GenTemlate.tEOL, GenTemlate.tBegin, false, CurentDt,
                        "", "", 
                        "", "",
                        "", "",
                        "", DateTime.Now, DateTime.Now, "",
                        "", System.DateTime.Now, null,
                        moToolconfig.WsDmsClient.ConnectedUser, iSelectedRows, moToolconfig.WsDmsClient.ServerURL, UsrParams);

                // Each selected row appends one rendering of the Loop part through
                // GenerateOneFile, using the same parameters dictionary.
                for (int i = 0; i < iSelectedRows; i++)
                {
                    SelectedRow = dataGridViewFiles.SelectedRows[i];

                    sFileFolder = null;
                    sFileName = null;

                    try
                    {
                        sFileFolder = SelectedRow.Cells["FolderNameHiden"].Value.ToString();
                    }
                    catch
                    {
                        sFileFolder = null;
                    }

                    try
                    {
                        sFileName = SelectedRow.Cells["FileName"].Value.ToString();
                    }
                    catch
                    {
                        sFileName = null;
                    }


                    if (sFileFolder != null)
                    {
                        if (sFileName != null && sFileName.Trim().Length > 0)
                        {
                            GenerateOneFile(GenTemlate, CurentDt, sFileFolder, sFileName, iSelectedRows, UsrParams);
                        }
                    }
                }

                // The End part is rendered with the same empty file arguments as the Begin part
                // and appended last.
                GeneratedText += GGenerator.GenerateForOneFile(GenTemlate.PubAddress, GenTemlate.tEOL, GenTemlate.tEnd, false, CurentDt,
                  "", "",
                  "", "",
                  "", "",
                  "", DateTime.Now, DateTime.Now, "",
                  "", System.DateTime.Now, null,
                  moToolconfig.WsDmsClient.ConnectedUser, iSelectedRows, moToolconfig.WsDmsClient.ServerURL, UsrParams);


                // An empty or whitespace-only result is replaced by a message before it is shown.
                if (GeneratedText == null || GeneratedText.Trim().Length == 0)
                {
                    GeneratedText = "Text nebyl vygenerován. Zkontrolujte šablonu";
                }

                GGenerResultForm.ShowResult(GeneratedText);
            }
        }


        private void Generate()
        {
        }

        /// <summary>
        /// Reads one file's metadata, changes the ticket and/or expiry date according to the option
        /// fields, and writes the whole set back.
        /// </summary>
        private void ModifOneFile(GGenerateTemplate template, String fldrname, String filename, int filescount)
        {
            Telvovio.Security.Service.GHash oHash = new Telvovio.Security.Service.GHash(null);
            String name;
            String category;
            String title;
            String dmstitle;
            String sharedfor;
            DateTime created;
            DateTime modified ;
            String cripted;
            String publishingticket;
            DateTime publishingto;

            Dictionary<string, string> Custom;

            // If the read fails, nothing is written, so the wrapper's defaults (empty strings,
            // MinValue, an empty dictionary) never replace the file's metadata.
            if (!GetMetadata(fldrname , filename,
                        out name , out category , out title , out dmstitle , out sharedfor,
                        out created , out modified , out cripted ,
                        out publishingticket , out publishingto, out Custom))
            {
                return;
            }


            // With ticket setting on: generate mode creates a ticket as the SHA-256 hex string of
            // a new Guid's bytes, for a file with no ticket, or for any file when
            // mbSetOnlyEmptyTicket is false; otherwise the ticket is cleared.
            if (mbSetTicket)
            {
                if (mbGenerateNewTicket)
                {
                    if (publishingticket == null || publishingticket.Trim().Length == 0)
                    {
                        Guid myGuid = Guid.NewGuid();
                        publishingticket = oHash.ComputeToHexa (myGuid.ToByteArray(), Telvovio.General.ApplicationInterface.GHashAlgEnum.ALG_SHA_256);
                    }
                    else if (mbSetOnlyEmptyTicket == false)
                    {
                        Guid myGuid = Guid.NewGuid();
                        publishingticket = oHash.ComputeToHexa(myGuid.ToByteArray(), Telvovio.General.ApplicationInterface.GHashAlgEnum.ALG_SHA_256);
                    }
                }
                else
                {
                    publishingticket = "";
                }
            }

            // The same expiry date goes to every file of the run.
            if (mbSetDate)
            {
                publishingto = mdDateTo;
            }

            // With both options off nothing is written, so the read above has no effect on the
            // server.
            if (mbSetTicket || mbSetDate)
            {
                SetMetadata(fldrname, filename,
                            name, category, title, dmstitle, sharedfor,
                            created, modified, cripted,
                            publishingticket, publishingto, Custom);
            }

            return;
        }

        /// <summary>
        /// Renders the Loop part for one file from its current metadata and appends it to
        /// GeneratedText; the read result is not checked, so a failed read renders the wrapper's
        /// empty defaults.
        /// </summary>
        private void GenerateOneFile(GGenerateTemplate template, DateTime CurentDt, String fldrname, String filename, int filescount, Dictionary<string, string> replaceparams)
        {
            String name;
            String category;
            String title;
            String dmstitle;
            String sharedfor;
            DateTime created;
            DateTime modified;
            String cripted;
            String publishingticket;
            DateTime publishingto;
            Dictionary<string, string> Custom;

            GetMetadata(fldrname, filename,
                        out name, out category, out title, out dmstitle, out sharedfor,
                        out created, out modified, out cripted,
                        out publishingticket, out publishingto, out Custom);

            GeneratedText += GGenerator.GenerateForOneFile (template.PubAddress, template.tEOL, template.tLoop, true, CurentDt, 
                        fldrname , filename , name, category , 
                        title ,  dmstitle, sharedfor,
                        created, modified, cripted,
                        publishingticket, publishingto, Custom,
                        moToolconfig.WsDmsClient.ConnectedUser, filescount, moToolconfig.WsDmsClient.ServerURL, replaceparams);
        }

        private void dataGridViewFiles_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
        }

        /// <summary>
        /// Custom painting for the files grid: merges the folder cells visually and highlights
        /// expiry dates that lie in the future.
        /// </summary>
        private void dataGridViewFiles_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            if (e.RowIndex >= 0)
            {
                // The top border is drawn only above a cell that shows a folder name and never at
                // the bottom, so the blank cells below a folder name join it as one block.
                if (dataGridViewFiles.Columns["FolderName"].Index == e.ColumnIndex)
                {
                    if (e.Value == null)
                    {
                        e.AdvancedBorderStyle.Top = DataGridViewAdvancedCellBorderStyle.None;
                    }
                    else if (e.Value.ToString() == "")
                    {
                        e.AdvancedBorderStyle.Top = DataGridViewAdvancedCellBorderStyle.None;
                    }
                    else
                    {
                        e.AdvancedBorderStyle.Top = DataGridViewAdvancedCellBorderStyle.Single;
                    }
                    e.AdvancedBorderStyle.Bottom = DataGridViewAdvancedCellBorderStyle.None;

                    return;
                }


                // Highlights only expiry dates later than now; an empty cell or any text that does
                // not parse ends at MinValue and keeps the default style.
                if (dataGridViewFiles.Columns["PulishedTo"].Index == e.ColumnIndex && e.Value != null)
                {
                    DateTime dTo = DateTime.MinValue;

                    try
                    {
                        // Parses with the current culture, the same one that DateTime.ToString
                        // used when the cell was filled.
                        dTo = DateTime.Parse((string)e.Value);
                    }
                    catch
                    {
                        dTo = DateTime.MinValue;
                    }

                    if (dTo != DateTime.MinValue)
                    {
                        if (DateTime.Compare(dTo, DateTime.Now) > 0)
                        {
                            e.CellStyle.ForeColor = Color.Red;
                            e.CellStyle.SelectionForeColor = Color.Coral;
                            // The bold font is made once from the first highlighted cell's font
                            // and reused for every later cell, then disposed in Dispose.
                            if (moBoldFont == null)
                            {
                                moBoldFont = new Font(e.CellStyle.Font, FontStyle.Bold);
                            }
                            e.CellStyle.Font = moBoldFont;
                        }

                    }
                }

            }

        }

        /// <summary>
        /// Opens the options dialog pre-filled with the current options, and only if it reports
        /// DoStart keeps the new options and runs the edit.
        /// </summary>
        private void buttonEdit_Click(object sender, EventArgs e)
        {
            GEditAndRunForm oEditAndRunForm = new GEditAndRunForm();

            // nastavit pocatecni hodnoty
            oEditAndRunForm.SetTicket = mbSetTicket;
            oEditAndRunForm.OnlyEmptyTickets = mbSetOnlyEmptyTicket;
            oEditAndRunForm.SetDate = mbSetDate;
            oEditAndRunForm.GenerateNewTicket = mbGenerateNewTicket;
            oEditAndRunForm.DateTo = mdDateTo;
            
            oEditAndRunForm.ShowDialog();

            if (oEditAndRunForm.DoStart)
            {

                // precist hodnoty
                mbSetTicket = oEditAndRunForm.SetTicket;
                mbSetOnlyEmptyTicket = oEditAndRunForm.OnlyEmptyTickets;
                mbSetDate = oEditAndRunForm.SetDate;
                mbGenerateNewTicket = oEditAndRunForm.GenerateNewTicket;
                mdDateTo = oEditAndRunForm.DateTo;

                RunEdit();

                // The grid is re-read from the server only when an option could have changed
                // metadata, so it shows the values actually stored.
                if (mbSetTicket || mbSetDate)
                {
                    DoRepopulate();
                }
                
            }
        }

        /// <summary>
        /// Re-reads ticket and expiry date for every row in the grid, not only the selected ones,
        /// and writes them into the bound cells; rows without folder or file are skipped.
        /// </summary>
        private void DoRepopulate()
        {
            string sFileFolder;
            string sFileName;

            foreach (DataGridViewRow oRow in dataGridViewFiles.Rows)
            {

                sFileFolder = null;
                sFileName = null;

                try
                {
                    sFileFolder = oRow.Cells["FolderNameHiden"].Value.ToString();
                }
                catch
                {
                    sFileFolder = null;
                }

                try
                {
                    sFileName = oRow.Cells["FileName"].Value.ToString();
                }
                catch
                {
                    sFileName = null;
                }


                if (sFileFolder != null && sFileName != null)
                {
                    string sPublTicket = "";
                    DateTime dPublTo = DateTime.MinValue;

                    GetMetadata(sFileFolder, sFileName, out sPublTicket, out dPublTo);

                    oRow.Cells["Ticket"].Value = sPublTicket;
                    oRow.Cells["PulishedTo"].Value = dPublTo == DateTime.MinValue ? "" : dPublTo.ToString();
                }
            }            
        }



        /// <summary>
        /// Replaces the grid contents with the files whose metadata match the conditions, searched
        /// from the empty root path.
        /// </summary>
        private void buttonStartSearch_Click(object sender, EventArgs e)
        {
            

            DataTableFiles.Clear();

            string[] asMetadataConditions;

            // Without the check box the only condition is a non-empty ticket; with it a second
            // condition on publishingto is added, compared against the current time as formatted
            // by the current culture.
            if (checkBoxSearchValioOnly.Checked)
            {
                asMetadataConditions = new string[] {
                "publishingticket @ISNOTEMPTY",
                "publishingto @ISEARLIER=" + DateTime.Now.ToString()
                };
            }
            else
            {
                asMetadataConditions = new string[] {
                "publishingticket @ISNOTEMPTY"
                };
            }



            string[] asFiles = new string[0];
            string[] asFolders = new string[0];
            string ssubFolder = "";

            // The client fills asFiles and asFolders, which are read below as parallel arrays:
            // entry i of each names one file.
            moToolconfig.WsDmsClient.FilesFindByMeta("", asMetadataConditions, ref asFiles, ref asFolders, ref ssubFolder);

            string sFolderLast = null;

            // Groups consecutive hits by folder: the visible folder name is written on the first
            // row and on each row where the folder differs from the previous row, and left blank
            // otherwise. For folders A, A, B the visible column reads A, "", B, while the hidden
            // column always holds the folder.
            for (int i = 0; i < asFolders.Length; i++)
            {

                string sPublTicket = "";
                DateTime dPublTo = DateTime.MinValue;

                string sfolder = asFolders[i];
                string sfile = asFiles[i];

                GetMetadata(sfolder, sfile, out sPublTicket, out dPublTo);

                if (sFolderLast == null)
                {
                    DataTableFiles.Rows.Add(sfolder, sfolder, sfile, dPublTo == DateTime.MinValue ? "" : dPublTo.ToString(), sPublTicket);
                    sFolderLast = sfolder;
                }
                else if (sFolderLast == sfolder)
                {
                    DataTableFiles.Rows.Add(sfolder, "", sfile, dPublTo == DateTime.MinValue ? "" : dPublTo.ToString(), sPublTicket);
                }
                else
                {
                    DataTableFiles.Rows.Add(sfolder, sfolder, sfile, dPublTo == DateTime.MinValue ? "" : dPublTo.ToString(), sPublTicket);
                    sFolderLast = sfolder;
                }
            }

            dataGridViewFiles.DataSource = DataTableFiles;
            dataGridViewFiles.ColumnHeadersDefaultCellStyle.BackColor = Color.WhiteSmoke;

        }



        /// <summary>
        /// Serializes the parameters table, schema included, to an XML string that SetTemplate
        /// stores in the template.
        /// </summary>
        private String GetTemplateParams()
        {
            StringWriter stringWriter = new StringWriter();
            DataTableParams.WriteXml(stringWriter, true);
            String sWXmlDef = stringWriter.ToString();
            stringWriter.Close();

            return sWXmlDef;
        }

        /// <summary>
        /// Replaces the parameter rows with those in the XML string; a null or blank string just
        /// empties the table.
        /// </summary>
        private void SetTemplateParams(String srcstring)
        {
            if (srcstring != null && srcstring.Trim().Length > 0)
            {
                StringReader stringReader = new StringReader(srcstring);
                DataTableParams.Clear();
                DataTableParams.ReadXml(stringReader);
                stringReader.Close();
            }
            else
            {
                DataTableParams.Clear();
            }
        }





        /// <summary>
        /// After a confirmed save the chosen path is shown, the current controls are copied into
        /// the template and written, and the path is stored in user settings for the next start.
        /// </summary>
        private void buttonSaveTemplate_Click(object sender, EventArgs e)
        {
            saveFileDlg.FileName = textBoxFileName.Text;
            if (saveFileDlg.ShowDialog() == DialogResult.OK)
            {
                textBoxFileName.Text = saveFileDlg.FileName;
                SetTemplate();
                GenTemlate.SaveToFile(textBoxFileName.Text);


                Telvovio.WsDms.PubTool.Properties.Settings.Default.TemplateFileName = textBoxFileName.Text;
                Telvovio.WsDms.PubTool.Properties.Settings.Default.Save();

            }
        }

        /// <summary>
        /// Copies every template setting from the controls and the parameter table into GenTemlate;
        /// it must run before saving or generating so that neither uses stale values.
        /// </summary>
        private void SetTemplate()
        {
            GenTemlate.PubAddress = textBoxPublURL.Text;
            GenTemlate.tBegin = textBoxTemplateBegin.Text;
            GenTemlate.tLoop = textBoxTemplateLoop.Text;
            GenTemlate.tEnd = textBoxTemplateEnd.Text;
            GenTemlate.tParams = GetTemplateParams();
        }

        /// <summary>
        /// Loads the chosen template into the controls and stores its path in user settings for the
        /// next start.
        /// </summary>
        private void buttonOpenTemplate_Click(object sender, EventArgs e)
        {
            if (openFileDlg.ShowDialog() == DialogResult.OK)
            {
                textBoxFileName.Text = openFileDlg.FileName;

                LoadTemplate();

                Telvovio.WsDms.PubTool.Properties.Settings.Default.TemplateFileName = textBoxFileName.Text;
                Telvovio.WsDms.PubTool.Properties.Settings.Default.Save();

            }
        }

        private void dataGridViewParams_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            if (dataGridViewParams.Columns["paramname"].Index == e.ColumnIndex)
            {
                string sAllowedChars = "_ABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789";

                string sOut = "";
                string sInp = "";

                try
                {
                    sInp = dataGridViewParams[e.ColumnIndex, e.RowIndex].Value.ToString();
                }
                catch
                {
                    sInp = "";
                }

                if (sInp != null && sInp.Trim().Length > 0)
                {
                    foreach (char oChar in sInp)
                    {
                        string sChar = oChar.ToString();
                        if (sAllowedChars.Contains(sChar.ToUpper()))
                        {
                            sOut = sOut + sChar;
                        }
                    }
                }
                else
                {
                    sOut = "";
                }

                if (sOut.Length > 0)
                {
                    sOut = "@" + sOut + "@";
                }

                dataGridViewParams[e.ColumnIndex, e.RowIndex].Value = sOut.ToUpper();

            }
        }

        private MenuItem CreateMenuItem()
        {
            return null;
        }

        /// <summary>
        /// Inserts a chosen menu entry into the text box stored in the item's Tag, at the caret
        /// position; only the text before the first '-' is inserted, for example "ABC-def" inserts
        /// "ABC".
        /// </summary>
        private void ParamItem_Click(object sender, EventArgs e)
        {
            string sTxtCont = "";
            int iCurpos = 0;
            string sTxtToPaste;
            ToolStripItem tsmItem = (ToolStripItem)sender;
            TextBox otxbTarget = (TextBox)tsmItem.Tag;

            sTxtToPaste = tsmItem.Text;

            if (sTxtToPaste.Contains("-"))
            {
                sTxtToPaste = sTxtToPaste.Substring(0, sTxtToPaste.IndexOf('-')); 
            }

            sTxtCont = otxbTarget.Text;

            // An empty text box simply takes the text; otherwise it is inserted at SelectionStart,
            // which leaves the existing text in place.
            if (sTxtCont.Length == 0)
            {
                otxbTarget.Text = sTxtToPaste;
            }
            else
            {
                iCurpos = otxbTarget.SelectionStart;
                sTxtCont= sTxtCont.Insert(iCurpos, sTxtToPaste);
                otxbTarget.Text = sTxtCont;
            }
        }

        /// <summary>
        /// Pops up a menu of the non-blank parameter names; each item carries the template text box
        /// of the pressed button in its Tag for ParamItem_Click.
        /// </summary>
        private void buttonTemplXCustomPrm_Click(object sender, EventArgs e)
        {

            object otarget = null;


            if(sender == buttonTemplBeginPrm)
            {
                otarget = textBoxTemplateBegin;
            }
            else if(sender == buttonTemplLoopPrm)
            {
                otarget = textBoxTemplateLoop;
            }
            else if(sender == buttonTemplEndPrm)
            {
                otarget = textBoxTemplateEnd;
            }

            // The menu is shared by both buttons types, so it is cleared and rebuilt on every
            // press.
            contextMenuParams.Items.Clear();

            foreach (DataRow oRow in DataTableParams.Rows)
            {
                object oSection = oRow["paramname"];
                if (oSection != null)
                {
                    string sSection = oSection as string;

                    if (sSection != null && sSection.Trim().Length > 0)
                    {
                        ToolStripItem oItem = contextMenuParams.Items.Add(sSection);
                        oItem.Tag = otarget;
                        oItem.Click += new EventHandler(ParamItem_Click);
                    }
                }
            }

            contextMenuParams.Show((Control)sender, new Point(5, 5));

        }

        /// <summary>
        /// Pops up a menu of the generator's placeholders for the pressed template part; the Begin
        /// and End buttons list BeginEndItems only, and the Loop button also gets a "-" entry and
        /// then the LoopItems.
        /// </summary>
        private void buttonTempl_Click(object sender, EventArgs e)
        {
            object otarget = null;


            if(sender == buttonTemplBegin)
            {
                otarget = textBoxTemplateBegin;
            }
            else if(sender == buttonTemplLoop)
            {
                otarget = textBoxTemplateLoop;
            }
            else if(sender == buttonTemplEnd)
            {
                otarget = textBoxTemplateEnd;
            }



            string[] sTemplateItem = GGenerator.BeginEndItems;
            string[] sCustomParam;

            contextMenuParams.Items.Clear();

            foreach (string sItem in sTemplateItem)
            {
                ToolStripItem oItem = contextMenuParams.Items.Add(sItem);
                oItem.Tag = otarget;
                oItem.Click += new EventHandler(ParamItem_Click);
            }


            if (sender == buttonTemplLoop)
            {
                sCustomParam = GGenerator.LoopItems;
                contextMenuParams.Items.Add("-");

                foreach (string sItem in sCustomParam)
                {
                    ToolStripItem oItem = contextMenuParams.Items.Add(sItem);
                    oItem.Tag = otarget;
                    oItem.Click += new EventHandler(ParamItem_Click);
                }
            }

            contextMenuParams.Show((Control)sender, new Point(5, 5));

        }




        /// <summary>
        /// Selects every row, so the edit and generate runs cover the whole list.
        /// </summary>
        private void buttonSelectAll_Click(object sender, EventArgs e)
        {
            dataGridViewFiles.SelectAll();
        }

        /// <summary>
        /// Fills the three template parts with a default HTML page, one link line per file in the
        /// loop part, and resets the parameters to the two placeholders the page uses; the
        /// publishing address and the template file are left as they are.
        /// </summary>
        private void buttondefTemplate_Click(object sender, EventArgs e)
        {
            textBoxTemplateBegin.Text =
                @"<!DOCTYPE html>
<html>
<head><meta charset=""utf-8"" /> <title></title>
</head>
<body style=""font-family: Arial, Helvetica, sans-serif; font-size: 14px; height: 348px; "" > 
    <div style=""height: 20px; "" ></div>
    <div class=""DivTop"" > 
        <div class=""DivTopInner"" > 
            <table style=""width: 80%; height: 11% "" > 
            <tr>
                <td style=""width: 36px;"" ></td>
                <td><h1>@TITULEK@</h1></td>
            </tr>
            <tr>
                <td style=""width: 36px;"" ></td>
                <td style=""color: gray"" ><h3>Datum a čas : @CURRENTDATE@ - @CURRENTTIME@</h3></td>
            </tr>
        </table>
        </div>
    </div>
    <div style=""height: 20px;"" ></div>
    <div class=""DivLoop"" > 
        <div class=""DivLoopInner"" > 
            <table style=""width: 80%; height: 11% "" > 
";

            textBoxTemplateLoop.Text =
@"<tr>
<td style = ""width: 36px;"" ></td>
<td style = ""color:blue""><h4><a href = ""@DOWNFILEURL@"" > @FILENAME@</a></h4></td>
</tr>";

            textBoxTemplateEnd.Text =
@"        </table>
        </div>
    </div>
    <div style=""height: 20px; "" ></div>
    <div class=""BottomLoop"" > 
        <div class=""BottomLoopInner"" > 
            <table style=""width: 80%; height: 11% "" > 
            <tr>
                <td style=""width: 36px;"" ></td>
                <td style=""color: gray"" ><h3>Publikoval : @PUBLIKOVAL@</h3></td>
            </tr>
        </table>
        </div>
    </div>
</body>
</html>
";

            // These names are already in the @NAME@ form that the parameter editor produces, so
            // they match the placeholders in the page above.
            DataTableParams.Clear();
            DataTableParams.Rows.Add("@TITULEK@", "Sada publikovaných souborů");
            DataTableParams.Rows.Add("@PUBLIKOVAL@", "Name of publisher !!!");
        }

        private void buttonGener_Click(object sender, EventArgs e)
        {
            RunGenerate();
        }



        /// <summary>
        /// Replaces the publishing address with the one the connected client returns.
        /// </summary>
        private void buttonDefAdr_Click(object sender, EventArgs e)
        {
            textBoxPublURL.Text = moToolconfig.WsDmsClient.GetPublisherAdr();
        }

        /// <summary>
        /// Disposes the designer components and the bold font made by the painting handler, then
        /// the base form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            if (disposing && moBoldFont != null)
            {
                moBoldFont.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the controls; grid columns bind to the DataTable columns through their
        /// DataPropertyName, so those names must stay equal to the column names added in the
        /// constructor, and the event handlers used above are attached here.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(GPubToolMainForm));
            DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle3 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle4 = new DataGridViewCellStyle();
            this.panel1 = new Panel();
            this.buttonHelp = new Button();
            this.buttonClose = new Button();
            this.panel2 = new Panel();
            this.tabControl1 = new TabControl();
            this.tabPageTools = new TabPage();
            this.panel22 = new Panel();
            this.dataGridViewFiles = new DataGridView();
            this.FolderName = new DataGridViewTextBoxColumn();
            this.FileName = new DataGridViewTextBoxColumn();
            this.PulishedTo = new DataGridViewTextBoxColumn();
            this.Ticket = new DataGridViewTextBoxColumn();
            this.FolderNameHiden = new DataGridViewTextBoxColumn();
            this.panel23 = new Panel();
            this.label8 = new Label();
            this.panel21 = new Panel();
            this.buttonGener = new Button();
            this.panel7 = new Panel();
            this.buttonEdit = new Button();
            this.buttonSelectAll = new Button();
            this.panel18 = new Panel();
            this.groupBox1 = new GroupBox();
            this.buttonStartSearch = new Button();
            this.checkBoxSearchValioOnly = new CheckBox();
            this.tabPageSettings = new TabPage();
            this.panel10 = new Panel();
            this.tableLayoutPanel1 = new TableLayoutPanel();
            this.panel11 = new Panel();
            this.buttonTemplBeginPrm = new Button();
            this.buttonTemplBegin = new Button();
            this.panel12 = new Panel();
            this.buttonTemplLoopPrm = new Button();
            this.buttonTemplLoop = new Button();
            this.panel13 = new Panel();
            this.buttonTemplEndPrm = new Button();
            this.buttonTemplEnd = new Button();
            this.panel14 = new Panel();
            this.textBoxTemplateBegin = new TextBox();
            this.panel15 = new Panel();
            this.textBoxTemplateLoop = new TextBox();
            this.panel16 = new Panel();
            this.textBoxTemplateEnd = new TextBox();
            this.panel9 = new Panel();
            this.panel4 = new Panel();
            this.buttondefTemplate = new Button();
            this.textBoxPublURL = new TextBox();
            this.label2 = new Label();
            this.panel3 = new Panel();
            this.textBoxFileName = new TextBox();
            this.label1 = new Label();
            this.buttonOpenTemplate = new Button();
            this.buttonSaveTemplate = new Button();
            this.panel17 = new Panel();
            this.tabPage1 = new TabPage();
            this.panel6 = new Panel();
            this.dataGridViewParams = new DataGridView();
            this.paramname = new DataGridViewTextBoxColumn();
            this.paramvalue = new DataGridViewTextBoxColumn();
            this.panel5 = new Panel();
            this.label4 = new Label();
            this.label3 = new Label();
            this.saveFileDlg = new SaveFileDialog();
            this.openFileDlg = new OpenFileDialog();
            this.contextMenuParams = new ContextMenuStrip(this.components);
            this.buttonDefAdr = new Button();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabPageTools.SuspendLayout();
            this.panel22.SuspendLayout();
            ((ISupportInitialize)(this.dataGridViewFiles)).BeginInit();
            this.panel23.SuspendLayout();
            this.panel21.SuspendLayout();
            this.panel18.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.tabPageSettings.SuspendLayout();
            this.panel10.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.panel11.SuspendLayout();
            this.panel12.SuspendLayout();
            this.panel13.SuspendLayout();
            this.panel14.SuspendLayout();
            this.panel15.SuspendLayout();
            this.panel16.SuspendLayout();
            this.panel9.SuspendLayout();
            this.panel4.SuspendLayout();
            this.panel3.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.panel6.SuspendLayout();
            ((ISupportInitialize)(this.dataGridViewParams)).BeginInit();
            this.panel5.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.buttonHelp);
            this.panel1.Controls.Add(this.buttonClose);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // buttonHelp
            // 
            resources.ApplyResources(this.buttonHelp, "buttonHelp");
            this.buttonHelp.ForeColor = Color.DarkRed;
            this.buttonHelp.Name = "buttonHelp";
            this.buttonHelp.UseVisualStyleBackColor = true;
            // 
            // buttonClose
            // 
            resources.ApplyResources(this.buttonClose, "buttonClose");
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.UseVisualStyleBackColor = true;
            this.buttonClose.Click += new EventHandler(this.buttonClose_Click);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.tabControl1);
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.Name = "panel2";
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPageTools);
            this.tabControl1.Controls.Add(this.tabPageSettings);
            this.tabControl1.Controls.Add(this.tabPage1);
            resources.ApplyResources(this.tabControl1, "tabControl1");
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            // 
            // tabPageTools
            // 
            this.tabPageTools.Controls.Add(this.panel22);
            this.tabPageTools.Controls.Add(this.panel21);
            this.tabPageTools.Controls.Add(this.panel18);
            resources.ApplyResources(this.tabPageTools, "tabPageTools");
            this.tabPageTools.Name = "tabPageTools";
            this.tabPageTools.UseVisualStyleBackColor = true;
            // 
            // panel22
            // 
            this.panel22.Controls.Add(this.dataGridViewFiles);
            this.panel22.Controls.Add(this.panel23);
            resources.ApplyResources(this.panel22, "panel22");
            this.panel22.Name = "panel22";
            // 
            // dataGridViewFiles
            // 
            this.dataGridViewFiles.AllowUserToAddRows = false;
            this.dataGridViewFiles.AllowUserToDeleteRows = false;
            this.dataGridViewFiles.AllowUserToResizeRows = false;
            this.dataGridViewFiles.BackgroundColor = Color.White;
            this.dataGridViewFiles.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;
            this.dataGridViewFiles.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewFiles.Columns.AddRange(new DataGridViewColumn[] {
            this.FolderName,
            this.FileName,
            this.PulishedTo,
            this.Ticket,
            this.FolderNameHiden});
            dataGridViewCellStyle1.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = Color.White;
            dataGridViewCellStyle1.Font = new Font("Segoe UI", 9.75F);
            dataGridViewCellStyle1.ForeColor = SystemColors.ControlText;
            dataGridViewCellStyle1.SelectionBackColor = SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = DataGridViewTriState.False;
            this.dataGridViewFiles.DefaultCellStyle = dataGridViewCellStyle1;
            resources.ApplyResources(this.dataGridViewFiles, "dataGridViewFiles");
            this.dataGridViewFiles.Name = "dataGridViewFiles";
            this.dataGridViewFiles.RowHeadersVisible = false;
            this.dataGridViewFiles.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.dataGridViewFiles.RowTemplate.Height = 24;
            this.dataGridViewFiles.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dataGridViewFiles.ShowCellErrors = false;
            this.dataGridViewFiles.ShowCellToolTips = false;
            this.dataGridViewFiles.ShowEditingIcon = false;
            this.dataGridViewFiles.ShowRowErrors = false;
            this.dataGridViewFiles.CellFormatting += new DataGridViewCellFormattingEventHandler(this.dataGridViewFiles_CellFormatting);
            this.dataGridViewFiles.CellPainting += new DataGridViewCellPaintingEventHandler(this.dataGridViewFiles_CellPainting);
            // 
            // FolderName
            // 
            this.FolderName.DataPropertyName = "FolderName";
            dataGridViewCellStyle2.Alignment = DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle2.BackColor = Color.WhiteSmoke;
            dataGridViewCellStyle2.Font = new Font("Segoe UI", 10.2F, FontStyle.Bold, GraphicsUnit.Point, 238);
            dataGridViewCellStyle2.SelectionBackColor = Color.DarkGray;
            this.FolderName.DefaultCellStyle = dataGridViewCellStyle2;
            resources.ApplyResources(this.FolderName, "FolderName");
            this.FolderName.Name = "FolderName";
            this.FolderName.ReadOnly = true;
            this.FolderName.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // FileName
            // 
            this.FileName.DataPropertyName = "FileName";
            resources.ApplyResources(this.FileName, "FileName");
            this.FileName.Name = "FileName";
            this.FileName.ReadOnly = true;
            this.FileName.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // PulishedTo
            // 
            this.PulishedTo.DataPropertyName = "PulishedTo";
            resources.ApplyResources(this.PulishedTo, "PulishedTo");
            this.PulishedTo.Name = "PulishedTo";
            this.PulishedTo.ReadOnly = true;
            this.PulishedTo.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // Ticket
            // 
            this.Ticket.DataPropertyName = "Ticket";
            resources.ApplyResources(this.Ticket, "Ticket");
            this.Ticket.Name = "Ticket";
            this.Ticket.ReadOnly = true;
            this.Ticket.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // FolderNameHiden
            // 
            this.FolderNameHiden.DataPropertyName = "FolderNameHiden";
            resources.ApplyResources(this.FolderNameHiden, "FolderNameHiden");
            this.FolderNameHiden.Name = "FolderNameHiden";
            this.FolderNameHiden.ReadOnly = true;
            // 
            // panel23
            // 
            this.panel23.Controls.Add(this.label8);
            resources.ApplyResources(this.panel23, "panel23");
            this.panel23.Name = "panel23";
            // 
            // label8
            // 
            resources.ApplyResources(this.label8, "label8");
            this.label8.Name = "label8";
            // 
            // panel21
            // 
            this.panel21.Controls.Add(this.buttonGener);
            this.panel21.Controls.Add(this.panel7);
            this.panel21.Controls.Add(this.buttonEdit);
            this.panel21.Controls.Add(this.buttonSelectAll);
            resources.ApplyResources(this.panel21, "panel21");
            this.panel21.Name = "panel21";
            // 
            // buttonGener
            // 
            resources.ApplyResources(this.buttonGener, "buttonGener");
            this.buttonGener.Name = "buttonGener";
            this.buttonGener.UseVisualStyleBackColor = true;
            this.buttonGener.Click += new EventHandler(this.buttonGener_Click);
            // 
            // panel7
            // 
            resources.ApplyResources(this.panel7, "panel7");
            this.panel7.Name = "panel7";
            // 
            // buttonEdit
            // 
            resources.ApplyResources(this.buttonEdit, "buttonEdit");
            this.buttonEdit.Name = "buttonEdit";
            this.buttonEdit.UseVisualStyleBackColor = true;
            this.buttonEdit.Click += new EventHandler(this.buttonEdit_Click);
            // 
            // buttonSelectAll
            // 
            resources.ApplyResources(this.buttonSelectAll, "buttonSelectAll");
            this.buttonSelectAll.Name = "buttonSelectAll";
            this.buttonSelectAll.UseVisualStyleBackColor = true;
            this.buttonSelectAll.Click += new EventHandler(this.buttonSelectAll_Click);
            // 
            // panel18
            // 
            this.panel18.BackColor = Color.WhiteSmoke;
            this.panel18.Controls.Add(this.groupBox1);
            resources.ApplyResources(this.panel18, "panel18");
            this.panel18.Name = "panel18";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.buttonStartSearch);
            this.groupBox1.Controls.Add(this.checkBoxSearchValioOnly);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // buttonStartSearch
            // 
            resources.ApplyResources(this.buttonStartSearch, "buttonStartSearch");
            this.buttonStartSearch.Name = "buttonStartSearch";
            this.buttonStartSearch.UseVisualStyleBackColor = true;
            this.buttonStartSearch.Click += new EventHandler(this.buttonStartSearch_Click);
            // 
            // checkBoxSearchValioOnly
            // 
            resources.ApplyResources(this.checkBoxSearchValioOnly, "checkBoxSearchValioOnly");
            this.checkBoxSearchValioOnly.Name = "checkBoxSearchValioOnly";
            this.checkBoxSearchValioOnly.UseVisualStyleBackColor = true;
            // 
            // tabPageSettings
            // 
            this.tabPageSettings.Controls.Add(this.panel10);
            this.tabPageSettings.Controls.Add(this.panel9);
            resources.ApplyResources(this.tabPageSettings, "tabPageSettings");
            this.tabPageSettings.Name = "tabPageSettings";
            this.tabPageSettings.UseVisualStyleBackColor = true;
            // 
            // panel10
            // 
            this.panel10.Controls.Add(this.tableLayoutPanel1);
            resources.ApplyResources(this.panel10, "panel10");
            this.panel10.Name = "panel10";
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.panel11, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.panel12, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.panel13, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.panel14, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.panel15, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.panel16, 1, 2);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // panel11
            // 
            this.panel11.BorderStyle = BorderStyle.FixedSingle;
            this.panel11.Controls.Add(this.buttonTemplBeginPrm);
            this.panel11.Controls.Add(this.buttonTemplBegin);
            resources.ApplyResources(this.panel11, "panel11");
            this.panel11.Name = "panel11";
            // 
            // buttonTemplBeginPrm
            // 
            this.buttonTemplBeginPrm.BackColor = Color.WhiteSmoke;
            resources.ApplyResources(this.buttonTemplBeginPrm, "buttonTemplBeginPrm");
            this.buttonTemplBeginPrm.FlatAppearance.BorderSize = 0;
            this.buttonTemplBeginPrm.ForeColor = Color.DimGray;
            this.buttonTemplBeginPrm.Name = "buttonTemplBeginPrm";
            this.buttonTemplBeginPrm.UseVisualStyleBackColor = false;
            this.buttonTemplBeginPrm.Click += new EventHandler(this.buttonTemplXCustomPrm_Click);
            // 
            // buttonTemplBegin
            // 
            this.buttonTemplBegin.BackColor = Color.WhiteSmoke;
            resources.ApplyResources(this.buttonTemplBegin, "buttonTemplBegin");
            this.buttonTemplBegin.FlatAppearance.BorderSize = 0;
            this.buttonTemplBegin.Name = "buttonTemplBegin";
            this.buttonTemplBegin.UseVisualStyleBackColor = false;
            this.buttonTemplBegin.Click += new EventHandler(this.buttonTempl_Click);
            // 
            // panel12
            // 
            this.panel12.BorderStyle = BorderStyle.FixedSingle;
            this.panel12.Controls.Add(this.buttonTemplLoopPrm);
            this.panel12.Controls.Add(this.buttonTemplLoop);
            resources.ApplyResources(this.panel12, "panel12");
            this.panel12.Name = "panel12";
            // 
            // buttonTemplLoopPrm
            // 
            this.buttonTemplLoopPrm.BackColor = Color.WhiteSmoke;
            resources.ApplyResources(this.buttonTemplLoopPrm, "buttonTemplLoopPrm");
            this.buttonTemplLoopPrm.FlatAppearance.BorderSize = 0;
            this.buttonTemplLoopPrm.ForeColor = Color.DimGray;
            this.buttonTemplLoopPrm.Name = "buttonTemplLoopPrm";
            this.buttonTemplLoopPrm.UseVisualStyleBackColor = false;
            this.buttonTemplLoopPrm.Click += new EventHandler(this.buttonTemplXCustomPrm_Click);
            // 
            // buttonTemplLoop
            // 
            this.buttonTemplLoop.BackColor = Color.WhiteSmoke;
            resources.ApplyResources(this.buttonTemplLoop, "buttonTemplLoop");
            this.buttonTemplLoop.FlatAppearance.BorderSize = 0;
            this.buttonTemplLoop.Name = "buttonTemplLoop";
            this.buttonTemplLoop.UseVisualStyleBackColor = false;
            this.buttonTemplLoop.Click += new EventHandler(this.buttonTempl_Click);
            // 
            // panel13
            // 
            this.panel13.BorderStyle = BorderStyle.FixedSingle;
            this.panel13.Controls.Add(this.buttonTemplEndPrm);
            this.panel13.Controls.Add(this.buttonTemplEnd);
            resources.ApplyResources(this.panel13, "panel13");
            this.panel13.Name = "panel13";
            // 
            // buttonTemplEndPrm
            // 
            this.buttonTemplEndPrm.BackColor = Color.WhiteSmoke;
            resources.ApplyResources(this.buttonTemplEndPrm, "buttonTemplEndPrm");
            this.buttonTemplEndPrm.FlatAppearance.BorderSize = 0;
            this.buttonTemplEndPrm.ForeColor = Color.DimGray;
            this.buttonTemplEndPrm.Name = "buttonTemplEndPrm";
            this.buttonTemplEndPrm.UseVisualStyleBackColor = false;
            this.buttonTemplEndPrm.Click += new EventHandler(this.buttonTemplXCustomPrm_Click);
            // 
            // buttonTemplEnd
            // 
            this.buttonTemplEnd.BackColor = Color.WhiteSmoke;
            resources.ApplyResources(this.buttonTemplEnd, "buttonTemplEnd");
            this.buttonTemplEnd.FlatAppearance.BorderSize = 0;
            this.buttonTemplEnd.Name = "buttonTemplEnd";
            this.buttonTemplEnd.UseVisualStyleBackColor = false;
            this.buttonTemplEnd.Click += new EventHandler(this.buttonTempl_Click);
            // 
            // panel14
            // 
            this.panel14.Controls.Add(this.textBoxTemplateBegin);
            resources.ApplyResources(this.panel14, "panel14");
            this.panel14.Name = "panel14";
            // 
            // textBoxTemplateBegin
            // 
            resources.ApplyResources(this.textBoxTemplateBegin, "textBoxTemplateBegin");
            this.textBoxTemplateBegin.Name = "textBoxTemplateBegin";
            // 
            // panel15
            // 
            this.panel15.Controls.Add(this.textBoxTemplateLoop);
            resources.ApplyResources(this.panel15, "panel15");
            this.panel15.Name = "panel15";
            // 
            // textBoxTemplateLoop
            // 
            resources.ApplyResources(this.textBoxTemplateLoop, "textBoxTemplateLoop");
            this.textBoxTemplateLoop.Name = "textBoxTemplateLoop";
            // 
            // panel16
            // 
            this.panel16.Controls.Add(this.textBoxTemplateEnd);
            resources.ApplyResources(this.panel16, "panel16");
            this.panel16.Name = "panel16";
            // 
            // textBoxTemplateEnd
            // 
            resources.ApplyResources(this.textBoxTemplateEnd, "textBoxTemplateEnd");
            this.textBoxTemplateEnd.Name = "textBoxTemplateEnd";
            // 
            // panel9
            // 
            this.panel9.BackColor = Color.WhiteSmoke;
            this.panel9.Controls.Add(this.panel4);
            this.panel9.Controls.Add(this.panel3);
            this.panel9.Controls.Add(this.panel17);
            resources.ApplyResources(this.panel9, "panel9");
            this.panel9.Name = "panel9";
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.textBoxPublURL);
            this.panel4.Controls.Add(this.buttonDefAdr);
            this.panel4.Controls.Add(this.buttondefTemplate);
            this.panel4.Controls.Add(this.label2);
            resources.ApplyResources(this.panel4, "panel4");
            this.panel4.Name = "panel4";
            // 
            // buttondefTemplate
            // 
            resources.ApplyResources(this.buttondefTemplate, "buttondefTemplate");
            this.buttondefTemplate.Name = "buttondefTemplate";
            this.buttondefTemplate.UseVisualStyleBackColor = true;
            this.buttondefTemplate.Click += new EventHandler(this.buttondefTemplate_Click);
            // 
            // textBoxPublURL
            // 
            resources.ApplyResources(this.textBoxPublURL, "textBoxPublURL");
            this.textBoxPublURL.Name = "textBoxPublURL";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.textBoxFileName);
            this.panel3.Controls.Add(this.label1);
            this.panel3.Controls.Add(this.buttonOpenTemplate);
            this.panel3.Controls.Add(this.buttonSaveTemplate);
            resources.ApplyResources(this.panel3, "panel3");
            this.panel3.Name = "panel3";
            // 
            // textBoxFileName
            // 
            resources.ApplyResources(this.textBoxFileName, "textBoxFileName");
            this.textBoxFileName.Name = "textBoxFileName";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // buttonOpenTemplate
            // 
            resources.ApplyResources(this.buttonOpenTemplate, "buttonOpenTemplate");
            this.buttonOpenTemplate.Name = "buttonOpenTemplate";
            this.buttonOpenTemplate.UseVisualStyleBackColor = true;
            this.buttonOpenTemplate.Click += new EventHandler(this.buttonOpenTemplate_Click);
            // 
            // buttonSaveTemplate
            // 
            resources.ApplyResources(this.buttonSaveTemplate, "buttonSaveTemplate");
            this.buttonSaveTemplate.Name = "buttonSaveTemplate";
            this.buttonSaveTemplate.UseVisualStyleBackColor = true;
            this.buttonSaveTemplate.Click += new EventHandler(this.buttonSaveTemplate_Click);
            // 
            // panel17
            // 
            this.panel17.BackColor = Color.Gray;
            resources.ApplyResources(this.panel17, "panel17");
            this.panel17.Name = "panel17";
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.panel6);
            this.tabPage1.Controls.Add(this.panel5);
            resources.ApplyResources(this.tabPage1, "tabPage1");
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // panel6
            // 
            this.panel6.Controls.Add(this.dataGridViewParams);
            resources.ApplyResources(this.panel6, "panel6");
            this.panel6.Name = "panel6";
            // 
            // dataGridViewParams
            // 
            this.dataGridViewParams.AllowUserToResizeColumns = false;
            this.dataGridViewParams.AllowUserToResizeRows = false;
            this.dataGridViewParams.BackgroundColor = Color.White;
            this.dataGridViewParams.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;
            this.dataGridViewParams.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewParams.Columns.AddRange(new DataGridViewColumn[] {
            this.paramname,
            this.paramvalue});
            dataGridViewCellStyle3.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = Color.White;
            dataGridViewCellStyle3.Font = new Font("Segoe UI", 9.75F);
            dataGridViewCellStyle3.ForeColor = SystemColors.ControlText;
            dataGridViewCellStyle3.SelectionBackColor = SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = DataGridViewTriState.False;
            this.dataGridViewParams.DefaultCellStyle = dataGridViewCellStyle3;
            resources.ApplyResources(this.dataGridViewParams, "dataGridViewParams");
            this.dataGridViewParams.Name = "dataGridViewParams";
            this.dataGridViewParams.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.dataGridViewParams.RowTemplate.Height = 30;
            this.dataGridViewParams.ShowCellToolTips = false;
            this.dataGridViewParams.ShowRowErrors = false;
            this.dataGridViewParams.CellEndEdit += new DataGridViewCellEventHandler(this.dataGridViewParams_CellEndEdit);
            // 
            // paramname
            // 
            this.paramname.DataPropertyName = "paramname";
            dataGridViewCellStyle4.Alignment = DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle4.Format = "XXXXXXXXXX";
            dataGridViewCellStyle4.NullValue = null;
            this.paramname.DefaultCellStyle = dataGridViewCellStyle4;
            resources.ApplyResources(this.paramname, "paramname");
            this.paramname.Name = "paramname";
            this.paramname.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // paramvalue
            // 
            this.paramvalue.DataPropertyName = "paramvalue";
            resources.ApplyResources(this.paramvalue, "paramvalue");
            this.paramvalue.Name = "paramvalue";
            this.paramvalue.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // panel5
            // 
            this.panel5.BackColor = Color.WhiteSmoke;
            this.panel5.Controls.Add(this.label4);
            this.panel5.Controls.Add(this.label3);
            resources.ApplyResources(this.panel5, "panel5");
            this.panel5.Name = "panel5";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // saveFileDlg
            // 
            resources.ApplyResources(this.saveFileDlg, "saveFileDlg");
            // 
            // openFileDlg
            // 
            resources.ApplyResources(this.openFileDlg, "openFileDlg");
            // 
            // contextMenuParams
            // 
            this.contextMenuParams.ImageScalingSize = new Size(20, 20);
            this.contextMenuParams.Name = "contextMenuParams";
            resources.ApplyResources(this.contextMenuParams, "contextMenuParams");
            // 
            // buttonDefAdr
            // 
            resources.ApplyResources(this.buttonDefAdr, "buttonDefAdr");
            this.buttonDefAdr.Name = "buttonDefAdr";
            this.buttonDefAdr.UseVisualStyleBackColor = true;
            this.buttonDefAdr.Click += new EventHandler(this.buttonDefAdr_Click);
            // 
            // GPubToolMainForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "GPubToolMainForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.tabControl1.ResumeLayout(false);
            this.tabPageTools.ResumeLayout(false);
            this.panel22.ResumeLayout(false);
            ((ISupportInitialize)(this.dataGridViewFiles)).EndInit();
            this.panel23.ResumeLayout(false);
            this.panel21.ResumeLayout(false);
            this.panel18.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.tabPageSettings.ResumeLayout(false);
            this.panel10.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.panel11.ResumeLayout(false);
            this.panel12.ResumeLayout(false);
            this.panel13.ResumeLayout(false);
            this.panel14.ResumeLayout(false);
            this.panel14.PerformLayout();
            this.panel15.ResumeLayout(false);
            this.panel15.PerformLayout();
            this.panel16.ResumeLayout(false);
            this.panel16.PerformLayout();
            this.panel9.ResumeLayout(false);
            this.panel4.ResumeLayout(false);
            this.panel4.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.tabPage1.ResumeLayout(false);
            this.panel6.ResumeLayout(false);
            ((ISupportInitialize)(this.dataGridViewParams)).EndInit();
            this.panel5.ResumeLayout(false);
            this.panel5.PerformLayout();
            this.ResumeLayout(false);

        }
    }
}
