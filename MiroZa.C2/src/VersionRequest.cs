/*
 * Version lookup inputs; GetLatestVersion reads only build from them.
 */
namespace MiroZa.C2
{
    public class VersionRequest
    {
        public string software { get; set; }
        public Build build { get; set; }
    }
}
