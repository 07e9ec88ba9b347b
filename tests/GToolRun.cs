using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Telvovio.WsDms.Client;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Telvovio.WsDms.PubTool.Tests
{
    /// <summary>
    /// Plays the host: a repository folder with the folder "docs", the stand-in client on it and
    /// the tool run on the given files, with a timer answering each window that opens.
    /// </summary>
    public sealed class GToolRun : IDisposable
    {
        public readonly string Repository = Path.Combine(Path.GetTempPath(), "pubtool-" + Guid.NewGuid().ToString("N"));
        public readonly GWsDmsClient Client;
        public GToolConfig Config = new GToolConfig();
        public readonly List<string> Events = new List<string>();
        // The texts of the windows other than the main one, in the order they opened.
        public readonly List<string> Shown = new List<string>();

        public GToolRun(params string[] files)
        {
            Directory.CreateDirectory(Path.Combine(Repository, "docs"));
            foreach (string sFile in files)
            {
                AddFile("docs", sFile);
            }
            Client = new GWsDmsClient(Repository, "http://localhost/wsdms", "tester");
            Config.WsDmsClient = Client;
            Config.ServerFolder = "\\docs";
            Config.ServerFiles = files;
            Config.ToolStarts = () => Events.Add("starts");
            Config.ToolFinished = () => Events.Add("finished");
        }

        public void AddFile(string folder, string file)
        {
            string sFolder = Path.Combine(Repository, folder.Replace('\\', Path.DirectorySeparatorChar));
            Directory.CreateDirectory(sFolder);
            File.WriteAllText(Path.Combine(sFolder, file), file);
        }

        public void SetPublishing(string folder, string file, string ticket, DateTime to)
        {
            Assert.True(Client.SetMetadata(folder, file, file, "", "", "", "", DateTime.Now, DateTime.Now, "", ticket, to, null));
        }

        public string Ticket(string file)
        {
            return Read(file).Item1;
        }

        public Tuple<string, DateTime> Read(string file)
        {
            string sName = "", sCategory = "", sTitle = "", sDmsTitle = "", sShared = "", sCripted = "", sTicket = "";
            DateTime dCreated = DateTime.MinValue, dModified = DateTime.MinValue, dTo = DateTime.MinValue;
            Dictionary<string, string> oCustom = null;
            Assert.True(Client.GetMetadata("docs", file, ref sName, ref sCategory, ref sTitle, ref sDmsTitle, ref sShared,
                ref dCreated, ref dModified, ref sCripted, ref sTicket, ref dTo, ref oCustom));
            return Tuple.Create(sTicket, dTo);
        }

        /// <summary>
        /// Runs the tool as the host does. The main window goes to main, any other window to
        /// dialog; each is closed when its handler returns, unless the handler closed it.
        /// </summary>
        public void Run(Action<GPubToolMainForm> main, Action<Form> dialog = null)
        {
            HashSet<Form> lSeen = new HashSet<Form>();
            List<Timer> lTimers = new List<Timer>();
            Action fWatch = null;
            // A timer does not tick again while its handler runs, so each window handled starts a
            // new timer for the windows that its handler opens.
            fWatch = () =>
            {
                Timer oTimer = new Timer();
                lTimers.Add(oTimer);
                oTimer.Interval = 100;
                oTimer.Tick += (s, e) =>
                {
                    foreach (Form oForm in Application.OpenForms.Cast<Form>().ToList())
                    {
                        if (!oForm.Visible || !lSeen.Add(oForm))
                        {
                            continue;
                        }
                        fWatch();
                        if (oForm is GPubToolMainForm)
                        {
                            main((GPubToolMainForm)oForm);
                        }
                        else
                        {
                            Shown.Add(Texts(oForm));
                            dialog?.Invoke(oForm);
                        }
                        if (!oForm.IsDisposed && oForm.Visible)
                        {
                            oForm.Close();
                        }
                    }
                };
                oTimer.Start();
            };
            fWatch();
            try
            {
                new GWSDMSClientTool().Run(Config);
            }
            finally
            {
                lTimers.ForEach(oTimer => oTimer.Dispose());
                Application.OpenForms.Cast<Form>().ToList().ForEach(oForm => oForm.Dispose());
            }
        }

        // The caption, the controls' texts and the window's own text fields (a message box keeps
        // its message in one).
        private static string Texts(Form form)
        {
            IEnumerable<string> lFields = form.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic)
                .Where(f => f.FieldType == typeof(string)).Select(f => (string)f.GetValue(form));
            IEnumerable<string> lControls = All(form).Select(c => c.Text);
            return string.Join("|", new[] { form.Text }.Concat(lFields).Concat(lControls));
        }

        public static IEnumerable<Control> All(Control parent)
        {
            return parent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(All(c)));
        }

        public static T Find<T>(Control form, string name) where T : Control
        {
            return (T)form.Controls.Find(name, true).Single();
        }

        /// <summary>
        /// Shows the tab page that holds the button, as a user does, and clicks it.
        /// </summary>
        public static void Click(Control form, string name)
        {
            Button oButton = Find<Button>(form, name);
            ShowTab(oButton);
            oButton.PerformClick();
        }

        public static void ShowTab(Control control)
        {
            for (Control oParent = control.Parent; oParent != null; oParent = oParent.Parent)
            {
                if (oParent is TabPage)
                {
                    ((TabControl)oParent.Parent).SelectedTab = (TabPage)oParent;
                }
            }
        }

        public static string[] Column(Control form, string column)
        {
            return Find<DataGridView>(form, "dataGridViewFiles").Rows.Cast<DataGridViewRow>()
                .Select(r => Convert.ToString(r.Cells[column].Value)).ToArray();
        }

        public void Dispose()
        {
            if (Directory.Exists(Repository))
            {
                Directory.Delete(Repository, true);
            }
        }
    }
}
