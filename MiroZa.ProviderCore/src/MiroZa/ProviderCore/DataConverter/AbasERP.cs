/*
 * Reads ABAS ERP semicolon-separated exports, one invoice per file, into the OSA invoice model.
 * GetInvoices checks that SupplierInfo is set, lists the top-level files of BaseDirectory whose
 * path matches FileRegex, and passes them to ParseFiles. ParseFiles parses each one with ParseFile
 * and drops those whose invoice number is in the ignore list. ParseFile dispatches on each line's
 * first character: an 'H' record fills the header and sets the exchange rate, and 'T' records
 * become invoice lines whose amounts are derived from gross value and VAT percent, converted to
 * HUF, summed into invoice totals and per-rate summaries, and rounded at the end. GetDecimal and
 * ConvertDateString normalise the export's number and date text.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Globalization;
using Nav.Gov.Hu.OSA;
using System.Text.RegularExpressions;

namespace MiroZa.ProviderCore.DataConverter
{
    /// <summary>
    /// Converter for <b>ABAS ERP .csv output files</b>.
    /// You need to let us know your SupplierInfo.
    /// Note that invoice categories are not yet supported, everything is regarded as NORMAL.
    /// </summary>
    public class AbasERP : ConverterBase
    {
        /// <summary>
        /// SupplierInfo, set publicly. *Required*.
        /// </summary>
        public SupplierInfoType SupplierInfo { get; set; }

        /// <summary>
        /// Initialize with base directory.
        /// </summary>
        /// <param name="baseDirectory"></param>
        public AbasERP(string baseDirectory) : base(baseDirectory)
        {
        }

        /// <summary>
        /// Initialize with default base directory.
        /// </summary>
        public AbasERP() : base() { }

        /// <summary>
        /// Gets Invoices based on the provided parameters 
        /// </summary>
        /// <returns>List of invoices with the given criteria</returns>
        public override List<InvoiceData> GetInvoices(List<string> ignoredInvoices=null)
        {
            // SupplierInfo is copied into every parsed header, so it is checked before any file is
            // read.
            if(SupplierInfo==null)
            {
                throw new InvalidOperationException("SupplierInfo unknown. Please check your settings.");
            }
            var files = GetInvoiceFiles();
            // The ignore list is only applied after parsing, so ignored files are still read in
            // full.
            return ParseFiles(files, ignoredInvoices);
        }

        /// <summary>
        /// Parses files
        /// </summary>
        /// <param name="files">Files to parse.</param>
        /// <param name="ignoredInvoices">Ignore invoices in this array.</param>
        /// <returns>Parsed invoices</returns>
        public List<InvoiceData> ParseFiles(List<string> files, List<string> ignoredInvoices = null)
        {
            List<InvoiceData> result = new List<InvoiceData>();
            foreach (var file in files)
            {
                // ParseFile has no error handling, so an unreadable file, a bad number or a zero
                // quantity throws out of this loop and no partial list is returned.
                var parsedInvoice = ParseFile(file);
                // A null list keeps every invoice. Matching uses exact, case-sensitive string
                // equality against the number read from the 'H' record.
                if(ignoredInvoices != null)
                {
                    if (!ignoredInvoices.Contains(parsedInvoice.invoiceNumber))
                    {
                        result.Add(parsedInvoice);
                    }
                }
                else
                {
                    result.Add(parsedInvoice);
                }
            }
            return result;
        }

        /// <summary>
        /// Tested against the full path returned by Directory.GetFiles, case-insensitively, so for
        /// example "INVOICE123.csv" matches.
        /// </summary>
        private static Regex FileRegex = new Regex(@"invoice(.+)\.csv$", RegexOptions.IgnoreCase);

        /// <summary>
        /// Parse one single file.
        /// </summary>
        /// <param name="fileName">File path.</param>
        /// <returns>Parsed invoice</returns>
        public InvoiceData ParseFile(string fileName)
        {
            var input = File.ReadAllLines(fileName);

            List<LineType> lines = new List<LineType>();
            InvoiceData invoiceData = new InvoiceData
            {
                invoiceMain = new InvoiceMainType()
            };
            InvoiceType invoice = new InvoiceType
            {
                invoiceSummary = new SummaryType()
            };

            // Stays 1 until an 'H' record is read, so 'T' lines before the header get HUF amounts
            // equal to their own amounts.
            decimal exchangeRate = (decimal)1.0;
            decimal invoiceNetAmount = (decimal)0.0;
            decimal invoiceNetAmountHUF = (decimal)0.0;
            decimal invoiceVatAmount = (decimal)0.0;
            decimal invoiceVatAmountHUF = (decimal)0.0;

            // Counts only 'T' records, so output line numbers run 1, 2, 3 with no gaps for skipped
            // records.
            int lineNumber = 1;

            // Keyed by the multiplier 1 + percent/100. For example, 27% gives 1.27. Lines whose
            // percent parses to the same value share one summary.
            Dictionary<decimal, SummaryByVatRateType> summaryByVatRate 
                = new Dictionary<decimal, SummaryByVatRateType>();

            foreach (string line in input)
            {
                // Fields are split on ';' with no quoting. The column indexes from the Abas
                // classes therefore assume that no field contains a semicolon.
                var splittedLine = line.Split(';');
                Console.WriteLine("Parsing: " + fileName);
                // Only the first character selects the record type. An empty line gives '\0' and
                // is skipped.
                switch (line.FirstOrDefault())
                {
                    // If a file has several 'H' records, each one replaces the header, and its
                    // exchange rate applies only to the 'T' lines after it.
                    case 'H':
                        invoiceData.invoiceNumber = splittedLine[Abas.Header.InvoiceNumber];
                        invoice.invoiceHead = new InvoiceHeadType
                        {
                            supplierInfo = SupplierInfo,
                            customerInfo = new CustomerInfoType
                            {
                                customerName = splittedLine[Abas.Header.CustomerName],
                                customerAddress = new AddressType
                                {
                                    Item = new SimpleAddressType
                                    {
                                        countryCode = "HU",
                                        postalCode = splittedLine[Abas.Header.ZipCode],
                                        additionalAddressDetail = splittedLine[Abas.Header.Street],
                                        city = splittedLine[Abas.Header.City]
                                    }
                                },
                                customerVatData = new CustomerVatDataType
                                {
                                    ItemElementName = ItemChoiceType.customerTaxNumber,
                                    Item = new CustomerTaxNumberType
                                    {
                                        taxpayerId = splittedLine[Abas.Header.TaxNumber]
                                    }
                                },
                            },
                            invoiceDetail = new InvoiceDetailType
                            {
                                invoiceCategory = InvoiceCategoryType.NORMAL,
                                exchangeRate = GetDecimal(splittedLine[Abas.Header.ExchangeRate], 6),
                                currencyCode = splittedLine[Abas.Header.Currency],
                                invoiceDeliveryDate = ConvertDateString(splittedLine[Abas.Header.DeliveryDate]),
                                paymentMethod = Abas.Header.GetPaymentMethod(splittedLine[Abas.Header.PaymentMethod]),
                                paymentMethodSpecified = true,
                                invoiceAppearance = Abas.Header.GetInvoiceAppearance(splittedLine[Abas.Header.InvoiceAppearence])
                            }
                        };
                        // The header rate, already rounded to 6 digits by GetDecimal, converts the
                        // amounts of every following line to HUF.
                        exchangeRate = invoice.invoiceHead.invoiceDetail.exchangeRate;
                        // ConvertDateString returns null for unparseable text, so a bad issue date
                        // leaves this field null instead of throwing.
                        invoiceData.invoiceIssueDate = ConvertDateString(splittedLine[Abas.Header.IssueDate]);
                        continue;
                    case 'S':
                        //Shipping if existent
                        continue;
                    case 'E':
                        //Extension if existent
                        continue;
                    // Only 'T' reaches the line-handling code below; every other case continues to
                    // the next input line.
                    case 'T':
                        //Handled after the switch
                        break;
                    default:
                        continue;
                }
                // The default is written back into the split array, so both the mapped unit and
                // unitOfMeasureOwn carry it.
                if (String.IsNullOrEmpty(splittedLine[Abas.Line.UnitOfMeasurement]))
                {
                    splittedLine[Abas.Line.UnitOfMeasurement] = "stück";
                }
                (var unit, var isLineExpression) = Abas.Line.GetNTCAUnit(splittedLine[Abas.Line.UnitOfMeasurement]);
                // Post-increment: the first 'T' line gets "1" and the counter then moves to 2.
                var invoiceLine = new LineType
                {
                    lineNumber = (lineNumber++).ToString(),
                    unitOfMeasure = unit,
                    unitOfMeasureOwn = splittedLine[Abas.Line.UnitOfMeasurement],
                    lineExpressionIndicator = isLineExpression,
                    unitOfMeasureSpecified = true,
                    quantity = GetDecimal(splittedLine[Abas.Line.Quantity]),
                    quantitySpecified = true,

                    
                    lineDescription = splittedLine[Abas.Line.ProductName],
                };

                // A percent of "27" gives 1 + 27/100 = 1.27, and "5" gives 1.05. The percent
                // itself is rounded to 2 digits by GetDecimal.
                decimal vatRate = 1 + GetDecimal(splittedLine[Abas.Line.VatPercent]) / 100;
                decimal lineGrossAmount = GetDecimal(splittedLine[Abas.Line.GrossSubTotal]);
                decimal lineGrossAmountHUF = lineGrossAmount * exchangeRate;
                // The net unit price is worked back from the gross subtotal. For example, gross
                // 127.00, multiplier 1.27 and quantity 2 give 50. A quantity of 0 throws
                // DivideByZeroException.
                decimal unitPrice = lineGrossAmount / vatRate / invoiceLine.quantity;
                // Only the stored copies are rounded. The unrounded unitPrice feeds the amounts
                // below so that rounding errors are not multiplied by the quantity.
                invoiceLine.unitPrice = Math.Round(unitPrice, 6);
                invoiceLine.unitPriceSpecified = true;
                decimal unitPriceHUF = unitPrice * exchangeRate;
                invoiceLine.unitPriceHUF = Math.Round(unitPriceHUF, 6);
                invoiceLine.unitPriceHUFSpecified = true;
                // Continuing the example, net = 50 × 2 = 100 and VAT = 127 − 100 = 27. VAT is the
                // remainder of the gross, so net plus VAT equals the gross before rounding.
                decimal lineNetAmount = unitPrice * invoiceLine.quantity;
                decimal lineNetAmountHUF = lineNetAmount * exchangeRate;
                decimal lineVatAmount = lineGrossAmount - lineNetAmount;
                decimal lineVatAmountHUF = lineVatAmount * exchangeRate;

                // The totals add up unrounded values and are rounded once at the end. They can
                // therefore differ by a cent from the sum of the rounded line amounts.
                invoiceNetAmount += lineNetAmount;
                invoiceNetAmountHUF += lineNetAmountHUF;
                invoiceVatAmount += lineVatAmount;
                invoiceVatAmountHUF += lineVatAmountHUF;

                // The rate is stored as a fraction (1.27 − 1 = 0.27), not as 27.
                var lineAmountsNormal = new LineAmountsNormalType
                {
                    lineNetAmountData = new LineNetAmountDataType
                    {
                        lineNetAmount = Math.Round(lineNetAmount, 2),
                        lineNetAmountHUF = Math.Round(lineNetAmountHUF, 2)
                    },
                    lineVatRate = new VatRateType
                    {
                        ItemElementName = ItemChoiceType2.vatPercentage,
                        Item = vatRate - 1
                    },
                    lineVatData = new LineVatDataType
                    {
                        lineVatAmount = Math.Round(lineVatAmount, 2),
                        lineVatAmountHUF = Math.Round(lineVatAmountHUF, 2)
                    },
                    lineGrossAmountData = new LineGrossAmountDataType
                    {
                        lineGrossAmountNormal = Math.Round(lineGrossAmount, 2),
                        lineGrossAmountNormalHUF = Math.Round(lineGrossAmountHUF, 2)
                    }
                };
                invoiceLine.Item = lineAmountsNormal;

                // The null-conditional operator means only an empty string is replaced. Fields
                // produced by Split are never null.
                if (invoiceLine.lineDescription?.Length == 0)
                {
                    invoiceLine.lineDescription = "UNNAMED PRODUCT";
                }

                // The first line with a given rate creates that rate's summary with zeroed
                // amounts, which the additions below then build on.
                if (!summaryByVatRate.ContainsKey(vatRate))
                {
                    summaryByVatRate.Add(vatRate,
                        new SummaryByVatRateType()
                        {
                            vatRate = new VatRateType
                            {
                                ItemElementName = ItemChoiceType2.vatPercentage,
                                Item = vatRate - 1
                            },
                            vatRateVatData = new VatRateVatDataType
                            {
                                vatRateVatAmount = 0,
                                vatRateVatAmountHUF = 0
                            },
                            vatRateGrossData = new VatRateGrossDataType
                            {
                                vatRateGrossAmount = 0,
                                vatRateGrossAmountHUF = 0
                            },
                            vatRateNetData = new VatRateNetDataType
                            {
                                vatRateNetAmount = 0,
                                vatRateNetAmountHUF = 0
                            }
                        });
                }

                // Per-rate sums are also kept unrounded until every line has been read.
                summaryByVatRate[vatRate].vatRateGrossData.vatRateGrossAmount
                        += lineGrossAmount;
                summaryByVatRate[vatRate].vatRateGrossData.vatRateGrossAmountHUF
                        += lineGrossAmountHUF;
                summaryByVatRate[vatRate].vatRateNetData.vatRateNetAmount
                        += lineNetAmount;
                summaryByVatRate[vatRate].vatRateNetData.vatRateNetAmountHUF
                        += lineNetAmountHUF;
                summaryByVatRate[vatRate].vatRateVatData.vatRateVatAmount
                        += lineVatAmount;
                summaryByVatRate[vatRate].vatRateVatData.vatRateVatAmountHUF
                        += lineVatAmountHUF;

                lines.Add(invoiceLine);
            }

            // Rounding happens here, after the loop, so each per-rate figure is rounded once from
            // its exact sum.
            foreach (var summary in summaryByVatRate.Values)
            {
                summary.vatRateGrossData.vatRateGrossAmount = 
                    Math.Round(summary.vatRateGrossData.vatRateGrossAmount, 2);
                summary.vatRateGrossData.vatRateGrossAmountHUF = 
                    Math.Round(summary.vatRateGrossData.vatRateGrossAmountHUF, 2);
                summary.vatRateNetData.vatRateNetAmount = 
                    Math.Round(summary.vatRateNetData.vatRateNetAmount, 2);
                summary.vatRateNetData.vatRateNetAmountHUF = 
                    Math.Round(summary.vatRateNetData.vatRateNetAmountHUF, 2);
                summary.vatRateVatData.vatRateVatAmount = 
                    Math.Round(summary.vatRateVatData.vatRateVatAmount, 2);
                summary.vatRateVatData.vatRateVatAmountHUF = 
                    Math.Round(summary.vatRateVatData.vatRateVatAmountHUF, 2);
            }

            // A single normal summary holds all the VAT rates and the invoice-level totals.
            invoice.invoiceSummary.Items = new SummaryNormalType[]
            {
                new SummaryNormalType
                {
                    summaryByVatRate = summaryByVatRate.Values.ToArray(),
                    invoiceNetAmount = Math.Round(invoiceNetAmount, 2),
                    invoiceNetAmountHUF = Math.Round(invoiceNetAmountHUF, 2),
                    invoiceVatAmount = Math.Round(invoiceVatAmount, 2),
                    invoiceVatAmountHUF = Math.Round(invoiceVatAmountHUF, 2)
                }
            };

            invoice.invoiceLines = new LinesType
            {
                line = lines.ToArray()
            };

            // Each file yields exactly one invoice inside invoiceMain.
            invoiceData.invoiceMain.Items = new object[] { invoice };
            return invoiceData;
        }

        /// <summary>
        /// Filter files by name.
        /// </summary>
        private List<string> GetInvoiceFiles()
        {
            // Directory.GetFiles without a search option lists only the top level of
            // BaseDirectory, not subfolders.
            return Directory.GetFiles(BaseDirectory).Where(file => FileRegex.IsMatch(file)).ToList();
        }

        /// <summary>
        /// Get a 'decimal' parsed from a string that can contain a comma as the decimal seperator,
        /// and a full-stop(.) as the thousand seperator.
        /// </summary>
        /// <param name="str">The string to parse</param>
        /// <param name="digits">The number of digits to round</param>
        /// <returns>the parsed number</returns>
        public static decimal GetDecimal(string str, int digits = 2)
        {
            // The untouched input is kept for the error message, because str is rewritten below.
            var original = str.Clone();
            // Inner spaces are removed too, so "1 234,50" becomes "1234,50".
            str = str.Trim().Replace(" ", "");
            Console.WriteLine("GetDecimal: " + str);
            // When a comma is present it is the decimal separator and every dot is a thousands
            // separator. For example, "1.234,56" becomes "1234.56".
            if (str.Contains(","))
            {
                if (str.Contains("."))
                {
                    str = str.Replace(".", "");
                }
                str = str.Replace(',', '.');
            }
            else if(str.Contains("."))
            {
                // check for $dkk .995
                var lastIndex = str.LastIndexOf('.');
                System.Diagnostics.Trace.WriteLine(str.Length - lastIndex);
                // With only dots, more than two digits after the last dot mark the dots as
                // thousands separators. So "1.234" becomes 1234 and "0.995" becomes 995, while
                // "12.50" stays 12.50.
                if(str.Length - 1 -lastIndex > 2)
                {
                    str = str.Replace(".", "");
                }
            }
            decimal result;
            try
            {
                // NumberStyles.Float accepts a sign, a decimal point and an exponent but no
                // thousands separators, which is why those were removed above.
                result = decimal.Parse(str, NumberStyles.Float, CultureInfo.InvariantCulture);
            }
            catch(Exception e)
            {
                // Any parse failure, including an empty field, becomes an ArgumentException
                // quoting the original text. A null input already throws at Clone, before this
                // point.
                throw new ArgumentException($"The string \"{original}\" could not be parsed into a valid number.", e);
            }
            // Math.Round(decimal, int) rounds midpoints to even, so 2.345 becomes 2.34. The
            // rounding calls in ParseFile behave the same way.
            return Math.Round(result, digits);
        }

        private static string ConvertDateString(string date)
        {
            // The de-DE culture reads day-first dates separated by dots, and
            // DateTimeStyles.AssumeLocal treats the value as local time.
            if (DateTime.TryParse(date, new CultureInfo("de-DE"), DateTimeStyles.AssumeLocal, out DateTime parsedDate))
            {
                // The output is the service's date format (yyyy-MM-dd), whatever the current culture.
                return parsedDate.ToString(DateTimeFormats.ShortFormat, CultureInfo.InvariantCulture);
            }
            // Callers store this null as a missing date instead of failing.
            return null;
        }
    }
}
