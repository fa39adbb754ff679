/*
 * Single-method contract in which Callback receives a list of transaction models.
 */
using System.Collections.Generic;
using MiroZa.ProviderCore.Models;

namespace MiroZa.ProviderCore.Hooks
{
    public interface IPostSyncHook
    {
        void Callback(List<Transaction> transactions);
    }
}
