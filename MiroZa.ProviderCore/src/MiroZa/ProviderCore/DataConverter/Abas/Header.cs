/*
 * Names fixed integers, numbered from 1, for header fields. Also maps free-text appearance and
 * payment method strings onto invoice data model enums, matching them in lower case by substring.
 */
using Nav.Gov.Hu.OSA;

namespace MiroZa.ProviderCore.DataConverter.Abas
{
    public static class Header
    {
        public static int InvoiceNumber { get { return 1; } }

        public static int CustomerName { get { return 2; } }
        public static int ZipCode { get { return 3; } }
        public static int Street { get { return 4; } }
        public static int City { get { return 5; } }
        public static int TaxNumber { get { return 6; } }

        public static int IssueDate { get { return 7; } }

        public static int DeliveryDate { get { return 8; } }

        public static int BankAccountType { get { return 9; } }

        public static int PaymentMethod { get { return 10; } }

        public static int InvoiceAppearence { get { return 11; } }

        public static int Currency { get { return 12; } }
        public static int ExchangeRate { get { return 13; } }

        public static int Unknown1 { get { return 14; } }
        public static int Unknown2 { get { return 15; } }

        /// <summary>
        /// The input must not be null, and the checks run in order. For example, "Keine EDI,
        /// Papier" lowers to "keine edi, papier", so the EDI check fails on its exception, the
        /// electronic check finds nothing, and PAPER is returned.
        /// </summary>
        public static InvoiceAppearanceType GetInvoiceAppearance(string appearance)
        {
            appearance = appearance.ToLower();
            // Without the second test, any text containing "keine edi" would also contain "edi"
            // and count as EDI.
            if (appearance.Contains("edi") && !appearance.Contains("keine edi"))
            {
                return InvoiceAppearanceType.EDI;
            }

            if (appearance.Contains("elektronisch"))
            {
                return InvoiceAppearanceType.ELECTRONIC;
            }


            if (appearance.Contains("papier"))
            {
                return InvoiceAppearanceType.PAPER;
            }

            return InvoiceAppearanceType.UNKNOWN;
        }

        /// <summary>
        /// The checks run in order, and the first substring found wins. "Banküberweisung" gives
        /// TRANSFER, "Kreditkarte" gives CARD through karte, and "Bargeld" gives CASH through geld.
        /// Anything unmatched gives OTHER.
        /// </summary>
        public static PaymentMethodType GetPaymentMethod(string method)
        {
            method = method.ToLower();

            if (method.Contains("banküberweisung"))
            {
                return PaymentMethodType.TRANSFER;
            }

            if (method.Contains("karte"))
            {
                return PaymentMethodType.CARD;
            }


            if (method.Contains("cash") || method.Contains("geld"))
            {
                return PaymentMethodType.CASH;
            }

            if (method.Contains("voucher"))
            {
                return PaymentMethodType.VOUCHER;
            }

            return PaymentMethodType.OTHER;
        }
    }
}
