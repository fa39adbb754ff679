/*
 * The flag values are distinct powers of two, so they combine: SyncTransactions | RemoveAborted
 * gives 18, and None is 0.
 */
using System;

namespace MiroZa.ProviderCore
{
    [Flags]
    public enum FilterOptions
    {
        None = 0,
        Default = 1,
        SyncTransactions = 2,
        RemoveSucessful = 4,
        RemoveInconclusive = 8,
        RemoveAborted = 16
    }
}
