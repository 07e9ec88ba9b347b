// Stand-in for the host program's tool configuration: the connected client, the folder the user
// is in, the files selected there and the start and finish notifications.
using System;

namespace Telvovio.WsDms.Client
{
    public class GToolConfig
    {
        public Action ToolStarts;
        public Action ToolFinished;
        public GWsDmsClient WsDmsClient;
        public string ServerFolder = "";
        public string[] ServerFiles;
    }
}
