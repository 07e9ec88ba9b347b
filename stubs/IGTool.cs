// Stand-in for the host program's tool interface: the host lists each IGTool in its tools and
// calls Run with its configuration.
namespace Telvovio.WsDms.Client
{
    public interface IGTool
    {
        string Caption();

        string Title();

        int Version();

        string[] RequiredLibs();

        void Run(GToolConfig toolconfig);
    }
}
