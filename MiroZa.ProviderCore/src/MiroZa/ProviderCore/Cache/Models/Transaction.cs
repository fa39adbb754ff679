/*
 * Holds one transactions row, with its rowid, plus the list of its invoices that is filled when
 * rows are joined.
 */
using System;
using System.Collections.Generic;

namespace MiroZa.ProviderCore.Cache.Models
{
    public class Transaction
    {
        public long rowid { get; set; }

        public string ntca_id { get; set; }
        public List<Invoice> invoices { get; set; }

        public DateTime created_at { get; set; }


        public Transaction()
        {
            invoices = new List<Invoice>();
        }
    }
}
