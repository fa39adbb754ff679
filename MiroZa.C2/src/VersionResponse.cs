/*
 * Latest release's name and version; IsUpToDate compares the version string.
 */
namespace MiroZa.C2
{
    public class VersionResponse
    {
        public string name { get; set; }
        public string version { get; set; }
    }
}
