/*
 * Channel and installed version that IsUpToDate compares with the latest release.
 */
namespace MiroZa.C2
{

    public class IsUpToDateRequest
    {
        public Build Build { get; set; }
        public string Version { get; set; }
    }
}
