/*
 * Hands out the cache as a new SQLiteDatabaseCache with its default file paths on every call.
 */
namespace MiroZa.ProviderCore.Cache
{
    public static class CacheFactory
    {
        public static ICache GetCache()
        {
            return new SQLiteDatabaseCache();
        }
    }
}
