/*
 * Names fixed integers, numbered from 1, for line fields and maps unit names onto the invoice data
 * model's units.
 */
using Nav.Gov.Hu.OSA;

namespace MiroZa.ProviderCore.DataConverter.Abas
{
    public static class Line
    {
        public static int LineNumber { get { return 1; } }
        public static int ProductName { get { return 2; } }
        public static int Quantity { get { return 3; } }
        public static int UnitOfMeasurement { get { return 4; } }
        public static int GrossSubTotal { get { return 5; } }
        public static int GrossUnitPrice { get { return 6; } }
        public static int VatPercent { get { return 7; } }

        /// <summary>
        /// Lowers and trims the text, so " KG " gives (KILOGRAM, true). Any name outside the five
        /// cases gives OWN with false, so the flag tells whether the unit was recognised. A null
        /// input throws.
        /// </summary>
        public static (UnitOfMeasureType, bool) GetNTCAUnit(string abasUnit)
        {
            switch (abasUnit.ToLower().Trim())
            {
                case "stück":
                    return (UnitOfMeasureType.PIECE, true);
                case "m":
                    return (UnitOfMeasureType.METER, true);
                case "kg":
                    return (UnitOfMeasureType.KILOGRAM, true);
                case "l":
                    return (UnitOfMeasureType.LITER, true);
                case "karton":
                    return (UnitOfMeasureType.CARTON, true);
            }

            return (UnitOfMeasureType.OWN, false);
        }
    }
}
