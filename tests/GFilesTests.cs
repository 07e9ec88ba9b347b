/*
 * Drives the tool's main form through GToolRun on small repositories and checks each outcome in
 * two places: the grid the user sees and the metadata read back through GToolRun. Search covers
 * the search flow, Edit and Answer the edit dialog, and RedPixels the colouring of the expiry
 * cell. Each test builds its own GToolRun in a using block.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Telvovio.WsDms.PubTool.Tests
{
    public class GFilesTests
    {
        /// <summary>
        /// Runs one search with the valid-only box set as given and returns four grid columns, each
        /// an array in row order: shown folder, file, ticket and hidden folder.
        /// </summary>
        private static string[][] Search(GToolRun run, bool validonly)
        {
            string[][] asGrid = null;
            run.Run(oForm =>
            {
                GToolRun.Find<CheckBox>(oForm, "checkBoxSearchValioOnly").Checked = validonly;
                GToolRun.Click(oForm, "buttonStartSearch");
                asGrid = new[] { "FolderName", "FileName", "Ticket", "FolderNameHiden" }.Select(c => GToolRun.Column(oForm, c)).ToArray();
            });
            return asGrid;
        }

        [Fact]
        public void SearchFindsPublishedFilesGroupedByFolderAndValidOnlyKeepsFutureExpiry()
        {
            // The SetPublishing calls address these three files in docs. b.txt gets no ticket, and
            // d.txt gets a ticket but no expiry date.
            using (GToolRun oRun = new GToolRun("a.txt", "b.txt", "e.txt"))
            {
                oRun.AddFile("docs\\sub", "c.txt");
                oRun.AddFile("other", "d.txt");
                oRun.SetPublishing("docs", "a.txt", "TA", DateTime.Now.AddDays(3));
                oRun.SetPublishing("docs", "e.txt", "TE", DateTime.Now.AddDays(5));
                // The leading backslash still reaches docs\sub\c.txt, whose past expiry keeps it
                // out of the valid-only search.
                oRun.SetPublishing("\\docs\\sub", "c.txt", "TC", DateTime.Now.AddDays(-3));
                oRun.SetPublishing("other", "d.txt", "TD", DateTime.MinValue);

                string[][] asAll = Search(oRun, false);
                // b.txt, without a ticket, is absent. Rows sort by folder, then file, and ordinal
                // order puts docs before docs\sub before other. The shown folder appears only on
                // the first row of its folder, while the hidden column repeats it on every row.
                Assert.Equal(new[] { "docs", "", "docs\\sub", "other" }, asAll[0]);
                Assert.Equal(new[] { "a.txt", "e.txt", "c.txt", "d.txt" }, asAll[1]);
                Assert.Equal(new[] { "TA", "TE", "TC", "TD" }, asAll[2]);
                Assert.Equal(new[] { "docs", "docs", "docs\\sub", "other" }, asAll[3]);

                string[][] asValid = Search(oRun, true);
                // Valid-only keeps just the future expiries: c.txt has expired and d.txt has no
                // date.
                Assert.Equal(new[] { "a.txt", "e.txt" }, asValid[1]);
            }
        }

        /// <summary>
        /// Selects every row, opens the edit dialog, lets answer fill it, and returns the Ticket
        /// column as the grid shows it afterwards.
        /// </summary>
        private static string[] Edit(GToolRun run, Action<Form> answer)
        {
            string[] asTickets = null;
            run.Run(oForm =>
            {
                GToolRun.Click(oForm, "buttonSelectAll");
                GToolRun.Click(oForm, "buttonEdit");
                asTickets = GToolRun.Column(oForm, "Ticket");
            }, answer);
            return asTickets;
        }

        /// <summary>
        /// Sets every choice, including the date even when setdate is off, then confirms with the
        /// start button.
        /// </summary>
        private static Action<Form> Answer(bool setticket, bool generate, bool onlyempty, bool setdate, DateTime to)
        {
            return oDialog =>
            {
                GToolRun.Find<CheckBox>(oDialog, "checkBoxSetTicket").Checked = setticket;
                GToolRun.Find<CheckBox>(oDialog, "checkBoxGenerateNewTicket").Checked = generate;
                GToolRun.Find<CheckBox>(oDialog, "checkBoxOnlyEmptyTickets").Checked = onlyempty;
                GToolRun.Find<CheckBox>(oDialog, "checkBoxSetDate").Checked = setdate;
                GToolRun.Find<DateTimePicker>(oDialog, "dateTimePickerTo").Value = to;
                GToolRun.Click(oDialog, "buttonStart");
            };
        }

        [Fact]
        public void NewTicketsGoOnlyToFilesWithoutOneWhenOnlyEmptyIsOn()
        {
            using (GToolRun oRun = new GToolRun("a.txt", "b.txt"))
            {
                oRun.SetPublishing("docs", "a.txt", "OLD", DateTime.MinValue);

                string[] asGrid = Edit(oRun, Answer(true, true, true, false, DateTime.Now));

                Assert.Equal("OLD", oRun.Ticket("a.txt"));
                // A generated ticket is 64 lowercase hex digits, the hex form of a 256-bit hash.
                // a.txt keeps OLD because it already had a ticket, and the grid shows both rows
                // updated.
                Assert.Matches("^[0-9a-f]{64}$", oRun.Ticket("b.txt"));
                Assert.Equal(new[] { "OLD", oRun.Ticket("b.txt") }, asGrid);
            }
        }

        [Fact]
        public void NewTicketsReplaceEveryTicketWhenOnlyEmptyIsOff()
        {
            using (GToolRun oRun = new GToolRun("a.txt", "b.txt"))
            {
                oRun.SetPublishing("docs", "a.txt", "OLD", DateTime.MinValue);

                Edit(oRun, Answer(true, true, false, false, DateTime.Now));

                Assert.Matches("^[0-9a-f]{64}$", oRun.Ticket("a.txt"));
                Assert.Matches("^[0-9a-f]{64}$", oRun.Ticket("b.txt"));
                // Each file gets its own ticket, not one shared by the whole selection.
                Assert.NotEqual(oRun.Ticket("a.txt"), oRun.Ticket("b.txt"));
            }
        }

        [Fact]
        public void SetTicketWithoutGeneratingClearsTheTickets()
        {
            using (GToolRun oRun = new GToolRun("a.txt", "b.txt"))
            {
                oRun.SetPublishing("docs", "a.txt", "OLD", DateTime.MinValue);

                string[] asGrid = Edit(oRun, Answer(true, false, false, false, DateTime.Now));

                // With generating off, setting the ticket empties it. b.txt, which had none, stays
                // empty too.
                Assert.Equal("", oRun.Ticket("a.txt"));
                Assert.Equal(new[] { "", "" }, asGrid);
            }
        }

        [Fact]
        public void SetDateWritesTheDateAndKeepsTheTicket()
        {
            using (GToolRun oRun = new GToolRun("a.txt"))
            {
                oRun.SetPublishing("docs", "a.txt", "OLD", DateTime.MinValue);
                DateTime dTo = new DateTime(2031, 2, 3, 4, 5, 6);

                // Generate is checked but SetTicket is not, so the ticket stays OLD. The expected
                // date keeps its seconds, which the picker's format holds.
                Edit(oRun, Answer(false, true, false, true, dTo));

                Assert.Equal(Tuple.Create("OLD", dTo), oRun.Read("a.txt"));
            }
        }

        [Fact]
        public void CancelWritesNothing()
        {
            using (GToolRun oRun = new GToolRun("a.txt"))
            {
                Edit(oRun, oDialog =>
                {
                    GToolRun.Find<CheckBox>(oDialog, "checkBoxSetTicket").Checked = true;
                    GToolRun.Find<CheckBox>(oDialog, "checkBoxGenerateNewTicket").Checked = true;
                    GToolRun.Click(oDialog, "buttonCancel");
                });

                // The boxes were checked before Cancel, yet the ticket is still empty.
                Assert.Equal("", oRun.Ticket("a.txt"));
            }
        }

        [Fact]
        public void FutureExpiryIsPaintedRedAndPastExpiryIsNot()
        {
            using (GToolRun oRun = new GToolRun("a.txt", "b.txt"))
            {
                oRun.SetPublishing("docs", "a.txt", "TA", DateTime.Now.AddDays(3));
                oRun.SetPublishing("docs", "b.txt", "TB", DateTime.Now.AddDays(-3));
                int[] aiRed = null;

                oRun.Run(oForm =>
                {
                    DataGridView oGrid = GToolRun.Find<DataGridView>(oForm, "dataGridViewFiles");
                    // Without this, the selection colour could cover the cell colour being
                    // measured.
                    oGrid.ClearSelection();
                    using (Bitmap oBitmap = new Bitmap(oGrid.Width, oGrid.Height))
                    {
                        oGrid.DrawToBitmap(oBitmap, new Rectangle(0, 0, oGrid.Width, oGrid.Height));
                        // Row 0 is a.txt with a future expiry and row 1 is b.txt with a past one.
                        // Only pixels inside the PulishedTo cell are counted.
                        aiRed = new[] { 0, 1 }.Select(iRow => RedPixels(oBitmap, oGrid.GetCellDisplayRectangle(oGrid.Columns["PulishedTo"].Index, iRow, false))).ToArray();
                    }
                });

                Assert.True(aiRed[0] > 0);
                Assert.Equal(0, aiRed[1]);
            }
        }

        /// <summary>
        /// Counts strongly red pixels (red above 200, green and blue below 80) inside cell. An
        /// empty rectangle gives 0.
        /// </summary>
        private static int RedPixels(Bitmap bitmap, Rectangle cell)
        {
            int iCount = 0;
            for (int x = cell.Left; x < cell.Right; x++)
            {
                for (int y = cell.Top; y < cell.Bottom; y++)
                {
                    Color oColor = bitmap.GetPixel(x, y);
                    iCount += oColor.R > 200 && oColor.G < 80 && oColor.B < 80 ? 1 : 0;
                }
            }
            return iCount;
        }
    }
}
