using System;
using System.Linq;
using System.Windows.Forms;
using Telvovio.WsDms.Client;
using Telvovio.WsDms.PubTool;

namespace Telvovio.WsDms.PubTool.Example
{
    /// <summary>
    /// Plays the host program's part: makes the stand-in client on a repository folder and runs
    /// the tool for a folder and files of that repository.
    /// </summary>
    internal static class Program
    {
        [STAThread]
        private static void Main(string[] args)
        {
            if (args.Length < 2)
            {
                Console.WriteLine("Použití: Example.exe <složka repozitáře> <složka> [soubor ...]");
                return;
            }

            GToolConfig oConfig = new GToolConfig();
            oConfig.WsDmsClient = new GWsDmsClient(args[0], "http://localhost/wsdms", Environment.UserName);
            oConfig.ServerFolder = args[1];
            oConfig.ServerFiles = args.Skip(2).ToArray();
            oConfig.ToolStarts = () => Console.WriteLine("ToolStarts");
            oConfig.ToolFinished = () => Console.WriteLine("ToolFinished");

            Application.EnableVisualStyles();
            new GWSDMSClientTool().Run(oConfig);
        }
    }
}
