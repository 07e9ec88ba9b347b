/*
 * Starts the tool on files in the folder docs and checks the file grid and the start and finish
 * notifications. It also checks the error shown when the client has lost its repository, and that
 * a null configuration opens nothing.
 */
using System;
using System.Linq;
using Xunit;

namespace Telvovio.WsDms.PubTool.Tests
{
    public class GStartTests
    {
        [Fact]
        public void RunListsTheGivenFilesWithTicketAndExpiryFromTheServer()
        {
            using (GToolRun oRun = new GToolRun("a.txt", "b.txt"))
            {
                DateTime dTo = new DateTime(2030, 5, 6, 7, 8, 9);
                oRun.SetPublishing("docs", "b.txt", "T-B", dTo);
                string[][] asGrid = null;

                oRun.Run(oForm =>
                {
                    // Columns are read inside the handler because GToolRun disposes every form
                    // when the run ends.
                    asGrid = new[] { "FolderName", "FileName", "PulishedTo", "Ticket", "FolderNameHiden" }
                        .Select(sColumn => GToolRun.Column(oForm, sColumn)).ToArray();
                    GToolRun.Click(oForm, "buttonClose");
                    Assert.True(oForm.IsDisposed || !oForm.Visible);
                });

                Assert.Equal(new[] { "starts", "finished" }, oRun.Events);
                // The folder name is shown only on the first row, while the hidden column holds it
                // for each row.
                Assert.Equal(new[] { "docs", "" }, asGrid[0]);
                Assert.Equal(new[] { "a.txt", "b.txt" }, asGrid[1]);
                // Only b.txt was given a ticket and an expiry, so a.txt shows both empty.
                Assert.Equal(new[] { "", dTo.ToString() }, asGrid[2]);
                Assert.Equal(new[] { "", "T-B" }, asGrid[3]);
                Assert.Equal(new[] { "docs", "docs" }, asGrid[4]);
            }
        }

        [Fact]
        public void NotConnectedClientShowsTheErrorAndTheWindowDoesNotOpen()
        {
            using (GToolRun oRun = new GToolRun("a.txt"))
            {
                // Deleting the repository folder before the run leaves the client without one. The
                // second Dispose from using finds no folder and does nothing.
                oRun.Dispose();
                bool bMainOpened = false;

                oRun.Run(oForm => bMainOpened = true);

                Assert.False(bMainOpened);
                Assert.Single(oRun.Shown);
                Assert.Contains("Klient není napojen na WSDMS server", oRun.Shown[0]);
                // Both notifications are sent even though the main window never opens.
                Assert.Equal(new[] { "starts", "finished" }, oRun.Events);
            }
        }

        [Fact]
        public void NullConfigRunsNothing()
        {
            using (GToolRun oRun = new GToolRun("a.txt"))
            {
                bool bMainOpened = false;
                oRun.Config = null;

                oRun.Run(oForm => bMainOpened = true);

                Assert.False(bMainOpened);
                Assert.Empty(oRun.Shown);
            }
        }
    }
}
