/*
 * Plugs the WSDMS publishing dialog into a host through IGTool, supplying its display texts,
 * version 1 and an empty list of required libraries.
 */
using Telvovio.WsDms.Client;
using System;

namespace Telvovio.WsDms.PubTool
{
    public class GWSDMSClientTool : IGTool
    {
        public string Caption()
        {
            return "Publikování souborů ze systému WSDMS";
        }

        public void Run(GToolConfig toolconfig)
        {
            // With a null config nothing runs; otherwise the optional start and finish callbacks
            // bracket the dialog. ToolFinished is skipped if the dialog throws.
            if (toolconfig != null)
            {
                toolconfig.ToolStarts?.Invoke();
                GPubToolMainForm.RunPubliateDialog(toolconfig);
                toolconfig.ToolFinished?.Invoke();
            }
        }

        public string Title()
        {
            return "Publikování dokumentů";
        }

        public int Version()
        {
            return 1;
        }

        public string[] RequiredLibs()
        {
            return new string[] {};
        }
    }
}
