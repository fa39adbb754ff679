/*
 * Release channels whose URL segments BuildExtension supplies for version lookups.
 */
namespace MiroZa.C2
{
    public enum Build
    {
        PreRelease,
        DevRelease,
        Stable
    }
}
