/*
 * Maps each release channel to the lowercase segment used in version request paths.
 */
namespace MiroZa.C2
{
    public static class BuildExtension
    {
        public static string ToStr(this Build build)
        {
            switch (build)
            {
                case Build.PreRelease:
                    return "prev";
                case Build.DevRelease:
                    return "dev";
                case Build.Stable:
                    return "stable";
                // Reached only by a value cast from an integer outside the three named members.
                default:
                    throw new System.Exception("Unknown build type...");
            }
        }

    }
}
