/*
 * Tests page generation through the main window and through the generator directly. A helper
 * prepares the form, selects all files and presses generate, then reads the result box of the
 * window that opens. The tests check the expanded begin, loop and end parts, the message for an
 * empty template, and the order in which parameters and file fields are replaced.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Xunit;

namespace Telvovio.WsDms.PubTool.Tests
{
    public class GGenerateTests
    {
        /// <summary>
        /// Returns null if generating opens no window, because only the dialog handler sets the
        /// result.
        /// </summary>
        private static string Generate(GToolRun run, Action<Form> prepare)
        {
            string sResult = null;
            run.Run(oForm =>
            {
                prepare(oForm);
                GToolRun.Click(oForm, "buttonSelectAll");
                GToolRun.Click(oForm, "buttonGener");
            }, oDialog => sResult = GToolRun.Find<TextBox>(oDialog, "textBoxResult").Text);
            return sResult;
        }

        [Fact]
        public void GenerateExpandsBeginEachSelectedFileAndEnd()
        {
            using (GToolRun oRun = new GToolRun("a.txt", "b.txt"))
            {
                oRun.SetPublishing("docs", "a.txt", "TA", DateTime.MinValue);
                oRun.SetPublishing("docs", "b.txt", "TB", DateTime.MinValue);
                DateTime dBefore = DateTime.Now;

                string sPage = Generate(oRun, oForm =>
                {
                    GToolRun.Click(oForm, "buttondefTemplate");
                    DataTable oParams = (DataTable)GToolRun.Find<DataGridView>(oForm, "dataGridViewParams").DataSource;
                    // The built-in template's second parameter row is @PUBLIKOVAL@, so row 1 gets
                    // the publisher's name.
                    oParams.Rows[1]["paramvalue"] = "Jan Novák";
                    // This row repeats the name @TITULEK@, and the heading check expects the first
                    // row's value to win.
                    oParams.Rows.Add("@TITULEK@", "druhý se stejným jménem");
                    GToolRun.Find<TextBox>(oForm, "textBoxPublURL").Text = "http://pub/?t=";
                });

                Assert.StartsWith("<!DOCTYPE html>", sPage);
                Assert.EndsWith("</html>", sPage.TrimEnd());
                Assert.Contains("<h1>Sada publikovaných souborů</h1>", sPage);
                Assert.Contains("Publikoval : Jan Novák", sPage);
                // Only the date part is compared, because the time after the dash is taken during
                // the run.
                Assert.Contains("Datum a čas : " + dBefore.ToShortDateString() + " - ", sPage);
                // One link per selected file shows that the loop part ran once for each of the two
                // files.
                Assert.Equal(2, Regex.Matches(sPage, "<a href").Count);
                Assert.Contains("<a href = \"http://pub/?t=TA\" > a.txt</a>", sPage);
                Assert.Contains("<a href = \"http://pub/?t=TB\" > b.txt</a>", sPage);
                Assert.DoesNotMatch("@[A-Z]+@", sPage);
            }
        }

        [Fact]
        public void EmptyTemplateGivesTheCheckTemplateMessage()
        {
            using (GToolRun oRun = new GToolRun("a.txt"))
            {
                Assert.Equal("Text nebyl vygenerován. Zkontrolujte šablonu", Generate(oRun, oForm => { }));
            }
        }

        [Fact]
        public void GeneratorReplacesParametersFirstAndFileFieldsOnlyForTheLoop()
        {
            Dictionary<string, string> oCustom = new Dictionary<string, string> { { "Oddeleni", "IT" } };
            Dictionary<string, string> oParams = new Dictionary<string, string> { { "@P@", "@FILENAME@" } };
            DateTime dCreated = new DateTime(2020, 1, 2, 3, 4, 5);
            string sTemplate = "@P@|@FILESCOUNT@|@USER@|@SERVERURL@|@CREATED@|@PUBLISHINGTO@|@ODDELENI@|@DOWNFILEURL@";

            // With true, @P@ first becomes @FILENAME@, which is then replaced by a.txt. The unset
            // expiry leaves @PUBLISHINGTO@ empty, the custom key Oddeleni fills @ODDELENI@, and
            // @DOWNFILEURL@ joins the address and ticket T1.
            string sLoop = GGenerator.GenerateForOneFile("http://pub/", "", sTemplate, true, DateTime.Now,
                "docs", "a.txt", "A", "", "", "", "", dCreated, dCreated, "", "T1", DateTime.MinValue, oCustom,
                "jan", 3, "http://srv", oParams);
            // With false, the parameter is still replaced, but every file field stays as written,
            // including the @FILENAME@ it produced.
            string sBegin = GGenerator.GenerateForOneFile("http://pub/", "", sTemplate, false, DateTime.Now,
                "", "", "", "", "", "", "", dCreated, dCreated, "", "", DateTime.Now, null,
                "jan", 3, "http://srv", oParams);

            Assert.Equal("a.txt|3|jan|http://srv|" + dCreated + "||IT|http://pub/T1", sLoop);
            Assert.Equal("@FILENAME@|3|jan|http://srv|@CREATED@|@PUBLISHINGTO@|@ODDELENI@|@DOWNFILEURL@", sBegin);
            // A null template gives an empty string.
            Assert.Equal("", GGenerator.GenerateForOneFile("", "", null, false, DateTime.Now, "", "", "", "", "", "", "",
                dCreated, dCreated, "", "", DateTime.Now, null, "jan", 0, "", oParams));
        }
    }
}
