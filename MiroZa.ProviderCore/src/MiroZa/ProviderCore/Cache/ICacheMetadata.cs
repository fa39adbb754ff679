/*
 * Cache metadata holding one readable and writable timestamp, LastSyncAt.
 */
using System;

namespace MiroZa.ProviderCore.Cache
{
    public interface ICacheMetadata
    {
        DateTime LastSyncAt { get; set; }
    }
}
