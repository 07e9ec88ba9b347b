/*
 * Tests saving, opening and loading templates, the built-in template, the default address,
 * parameter name cleanup and the placeholder menus. Each test drives the main window through
 * GToolRun and answers file dialogs by typing a path. Private fields such as the dialogs and the
 * context menu are reached by reflection. Dispose clears the stored template path, so the next
 * start does not load a file from the deleted repository.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace Telvovio.WsDms.PubTool.Tests
{
    public class GTemplateTests : IDisposable
    {
        /// <summary>
        /// xUnit creates a new instance for each test, so each test gets its own repository holding
        /// a.txt.
        /// </summary>
        private readonly GToolRun moRun = new GToolRun("a.txt");

        public void Dispose()
        {
            Properties.Settings.Default.TemplateFileName = "";
            Properties.Settings.Default.Save();
            moRun.Dispose();
        }

        private static string[] Boxes(Form form)
        {
            // Tests compare against arrays in this order: begin, loop, end, publishing address,
            // template file name.
            return new[] { "textBoxTemplateBegin", "textBoxTemplateLoop", "textBoxTemplateEnd", "textBoxPublURL", "textBoxFileName" }
                .Select(sName => GToolRun.Find<TextBox>(form, sName).Text).ToArray();
        }

        private static DataTable Params(Form form)
        {
            return (DataTable)GToolRun.Find<DataGridView>(form, "dataGridViewParams").DataSource;
        }

        private static string[] ParamRows(Form form)
        {
            // Each row is flattened to name=value, so a whole parameter table compares as one
            // array.
            return Params(form).Rows.Cast<DataRow>().Select(r => r["paramname"] + "=" + r["paramvalue"]).ToArray();
        }

        // Mono's file dialogs start in the folder they showed last, which an earlier test may have
        // deleted, and then refuse any file name.
        private void StartDialogsIn(Form form)
        {
            // These are the form's private dialog fields, and a renamed field makes this line
            // throw.
            foreach (string sDialog in new[] { "openFileDlg", "saveFileDlg" })
            {
                ((FileDialog)typeof(GPubToolMainForm).GetField(sDialog, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form)).InitialDirectory = moRun.Repository;
            }
        }

        // Answers the file dialog as a user does: types the path into the file name box and confirms.
        private static Action<Form> AnswerFile(string path)
        {
            return oDialog =>
            {
                // The file name box is taken to be the first combo box with an editable drop-down.
                ComboBox oName = GToolRun.All(oDialog).OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown);
                oName.Text = path;
                ((Button)oDialog.AcceptButton).PerformClick();
            };
        }

        [Fact]
        public void TemplateIsSavedOpenedAgainAndLoadedAtTheNextStart()
        {
            string sFile = Path.Combine(moRun.Repository, "sablona.xml");
            // The begin part holds a CRLF line end and Czech letters, so the round trip must keep
            // both. The last entry is the path the file name box should show.
            string[] asExpected = { "<b>\r\nčeský začátek", "<i>@FILENAME@</i>", "konec", "http://pub/?t=", sFile };
            string[] asOpened = null;

            // AnswerFile answers both the save dialog and the open dialog with the same path.
            moRun.Run(oForm =>
            {
                StartDialogsIn(oForm);
                GToolRun.Find<TextBox>(oForm, "textBoxTemplateBegin").Text = asExpected[0];
                GToolRun.Find<TextBox>(oForm, "textBoxTemplateLoop").Text = asExpected[1];
                GToolRun.Find<TextBox>(oForm, "textBoxTemplateEnd").Text = asExpected[2];
                GToolRun.Find<TextBox>(oForm, "textBoxPublURL").Text = asExpected[3];
                Params(oForm).Rows.Add("@AUTOR@", "Jan Novák");
                GToolRun.Click(oForm, "buttonSaveTemplate");

                // Loading the built-in template first overwrites the boxes and parameters.
                // Whatever the open then restores can only come from the file.
                GToolRun.Click(oForm, "buttondefTemplate");
                GToolRun.Click(oForm, "buttonOpenTemplate");
                asOpened = Boxes(oForm).Concat(ParamRows(oForm)).ToArray();
            }, AnswerFile(sFile));

            // The built-in parameters are gone, because opening replaces the table rather than
            // adding to it.
            Assert.Equal(asExpected.Concat(new[] { "@AUTOR@=Jan Novák" }), asOpened);
            Assert.Equal(sFile, Properties.Settings.Default.TemplateFileName);

            string[] asNextStart = null;
            // A fresh start, with no dialog, loads the template named in the settings.
            moRun.Run(oForm => asNextStart = Boxes(oForm).Concat(ParamRows(oForm)).ToArray());
            Assert.Equal(asOpened, asNextStart);
        }

        [Fact]
        public void LoadingAndSavingKeepTheAddressAndTheLineEndApart()
        {
            string sFile = Path.Combine(moRun.Repository, "eol.xml");
            string sSaved = Path.Combine(moRun.Repository, "eol2.xml");
            // The file is written directly with the address and the line end in separate fields.
            // The setting makes the tool load it at start, so only the save dialog opens.
            GGenerateTemplate oTemplate = new GGenerateTemplate { PubAddress = "http://pub/?t=", tEOL = "\r\n", tBegin = "b" };
            oTemplate.SaveToFile(sFile);
            Properties.Settings.Default.TemplateFileName = sFile;
            string sAddress = null;

            moRun.Run(oForm =>
            {
                StartDialogsIn(oForm);
                sAddress = GToolRun.Find<TextBox>(oForm, "textBoxPublURL").Text;
                GToolRun.Click(oForm, "buttonSaveTemplate");
            }, AnswerFile(sSaved));

            oTemplate = new GGenerateTemplate();
            oTemplate.LoadFile(sSaved);
            Assert.Equal("http://pub/?t=", sAddress);
            // Reloading the saved copy must give back the address without the line end attached to
            // it.
            Assert.Equal(new[] { "http://pub/?t=", "\r\n", "b" }, new[] { oTemplate.PubAddress, oTemplate.tEOL, oTemplate.tBegin });
        }

        [Fact]
        public void MalformedTemplateFileLeavesEmptyPartsAndNoParameters()
        {
            string sFile = Path.Combine(moRun.Repository, "spatna.xml");
            File.WriteAllText(sFile, "<template><begin>QUJD</begin><loop></loop></template>");
            string[] asOpened = null;

            moRun.Run(oForm =>
            {
                StartDialogsIn(oForm);
                GToolRun.Click(oForm, "buttondefTemplate");
                GToolRun.Click(oForm, "buttonOpenTemplate");
                asOpened = Boxes(oForm).Concat(ParamRows(oForm)).ToArray();
            }, AnswerFile(sFile));

            // Even the begin element's text is not shown, and no parameter rows come back; only
            // the file name box takes the path.
            Assert.Equal(new[] { "", "", "", "", sFile }, asOpened);
        }

        [Fact]
        public void BuiltInTemplateFillsThePartsAndReplacesTheParameters()
        {
            string[] asBoxes = null;
            string[] asParams = null;

            moRun.Run(oForm =>
            {
                Params(oForm).Rows.Add("@STARY@", "x");
                GToolRun.Click(oForm, "buttondefTemplate");
                asBoxes = Boxes(oForm);
                asParams = ParamRows(oForm);
            });

            Assert.StartsWith("<!DOCTYPE html>", asBoxes[0]);
            Assert.Contains("@TITULEK@", asBoxes[0]);
            Assert.Contains("<a href = \"@DOWNFILEURL@\" > @FILENAME@</a>", asBoxes[1]);
            Assert.Contains("</html>", asBoxes[2]);
            // The built-in template brings exactly these two parameters in this order, and the
            // earlier @STARY@ row is dropped.
            Assert.Equal(new[] { "@TITULEK@=Sada publikovaných souborů", "@PUBLIKOVAL@=Name of publisher !!!" }, asParams);
        }

        [Fact]
        public void DefaultAddressComesFromTheClient()
        {
            string sAddress = null;

            moRun.Run(oForm =>
            {
                GToolRun.Click(oForm, "buttonDefAdr");
                sAddress = GToolRun.Find<TextBox>(oForm, "textBoxPublURL").Text;
            });

            Assert.Equal("http://localhost/wsdms/publish/?ticket=", sAddress);
        }

        [Fact]
        public void ParameterNameKeepsLettersDigitsAndUnderscoreInCapitalsBetweenAts()
        {
            string[] asNames = null;

            moRun.Run(oForm =>
            {
                DataGridView oGrid = GToolRun.Find<DataGridView>(oForm, "dataGridViewParams");
                Params(oForm).Rows.Add("ti-tle 1", "a");
                Params(oForm).Rows.Add("-+ ", "b");
                // The grid's tab is shown, and each name cell goes into and out of edit mode so
                // the form rewrites the name. "ti-tle 1" loses the dash and space and gains
                // capitals and at-signs, while "-+ " keeps nothing and becomes empty.
                GToolRun.ShowTab(oGrid);
                foreach (int iRow in new[] { 0, 1 })
                {
                    oGrid.CurrentCell = oGrid[0, iRow];
                    oGrid.BeginEdit(true);
                    oGrid.EndEdit();
                }
                asNames = Params(oForm).Rows.Cast<DataRow>().Select(r => Convert.ToString(r["paramname"])).Take(2).ToArray();
            });

            Assert.Equal(new[] { "@TITLE1@", "" }, asNames);
        }

        private static ContextMenuStrip Menu(Form form)
        {
            return (ContextMenuStrip)typeof(GPubToolMainForm)
                .GetField("contextMenuParams", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
        }

        private static string[] MenuAfter(Form form, string button)
        {
            // Each placeholder button fills this one shared menu. It is closed after reading so
            // the next button opens it afresh.
            ContextMenuStrip oMenu = Menu(form);
            GToolRun.Click(form, button);
            string[] asItems = oMenu.Items.Cast<ToolStripItem>().Select(i => i.Text).ToArray();
            oMenu.Close();
            return asItems;
        }

        [Fact]
        public void PlaceholderMenusListTheirItemsAndInsertAtTheCaret()
        {
            string[] asBegin = null, asLoop = null, asParams = null;
            string sLoop = null;

            moRun.Run(oForm =>
            {
                Params(oForm).Rows.Add("@AUTOR@", "x");
                asBegin = MenuAfter(oForm, "buttonTemplBegin");
                asParams = MenuAfter(oForm, "buttonTemplEndPrm");
                TextBox oLoop = GToolRun.Find<TextBox>(oForm, "textBoxTemplateLoop");
                oLoop.Text = "<a></a>";
                // The caret sits between the tags, at index 3 of "<a></a>".
                oLoop.SelectionStart = 3;
                asLoop = MenuAfter(oForm, "buttonTemplLoop");
                // An item's text starts with its placeholder. Clicking it inserts the placeholder
                // and a space at the caret.
                Menu(oForm).Items.Cast<ToolStripItem>().First(i => i.Text.StartsWith("@FILENAME@")).PerformClick();
                sLoop = oLoop.Text;
            });

            Assert.Equal(GGenerator.BeginEndItems, asBegin);
            // The loop menu lists the begin and end items, then one item with empty text, then the
            // loop items.
            Assert.Equal(GGenerator.BeginEndItems.Concat(new[] { "" }).Concat(GGenerator.LoopItems), asLoop);
            Assert.Equal(new[] { "@AUTOR@" }, asParams);
            Assert.Equal("<a>@FILENAME@ </a>", sLoop);
        }
    }
}
