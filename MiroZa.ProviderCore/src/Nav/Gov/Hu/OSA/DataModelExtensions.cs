/*
 * Turns the generated request, invoice and annulment classes into XML text and builds the request
 * signature. Each ToXml overload passes its object and the namespace for its kind to Serialize.
 * GetRequestSignature joins the header's request id, a 14-digit timestamp and the signature key,
 * then appends one hash per operation for the two manage request types, and hashes the whole
 * string with SHA_3_512.
 */
namespace Nav.Gov.Hu.OSA {
    using System;
    using System.IO;
    using System.Linq;
    using System.Xml.Serialization;
    
    
    public static class DataModelExtensions {
        
        /// <summary>
        /// The xmlns argument becomes the default namespace, so its elements carry no prefix, while
        /// the xsi and common namespaces are always declared with fixed prefixes.
        /// </summary>
        private static string Serialize(object obj, string xmlns) {
            XmlSerializerNamespaces namespaces = new XmlSerializerNamespaces();
            namespaces.Add("", xmlns);
            namespaces.Add("xsi", "http://www.w3.org/2001/XMLSchema-instance");
            namespaces.Add("common", "http://schemas.nav.gov.hu/NTCA/1.0/common");
            // The exact-type test means a subclass of InvoiceData does not get the base prefix.
            if (obj.GetType() == typeof(InvoiceData))
                namespaces.Add("base", "http://schemas.nav.gov.hu/OSA/3.0/base");
            var xs = new System.Xml.Serialization.XmlSerializer(obj.GetType()); 
            string xmlData = "";
            using (StringWriterWithEncoding textWriter = new StringWriterWithEncoding())
            using (var xmlWriter = System.Xml.XmlWriter.Create(textWriter))
            {
                xs.Serialize(xmlWriter, obj, namespaces);
                xmlData = textWriter.ToString();
            }
            return xmlData;
        }
        
        /// <summary>
        /// 序列化基本的申请数据头
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public static string ToXml(this BasicOnlineInvoiceRequestType request) {
            return Serialize(request, "http://schemas.nav.gov.hu/OSA/3.0/api");
        }
        
        /// <summary>
        /// 序列化发票
        /// </summary>
        /// <param name="invoice"></param>
        /// <returns></returns>
        public static string ToXml(this InvoiceData invoice) {
            // Failures are written to the console and then rethrown with their original stack, so
            // callers still see the exception.
            try
            {
                return Serialize(invoice, "http://schemas.nav.gov.hu/OSA/3.0/data");
            }
            catch (Exception e)
            {
                Console.WriteLine(e.StackTrace);
                Console.WriteLine(e.Message);
                throw;
            }
        }
        
        public static string ToXml(this InvoiceAnnulment annulment) {
            return Serialize(annulment, "http://schemas.nav.gov.hu/OSA/3.0/annul");
        }
        /// <summary>
        /// The result depends on the timestamp_proxy string, so the header timestamp must be set
        /// before signing; the key goes after the timestamp and before any operation hashes.
        /// </summary>
        public static string GetRequestSignature<T>(this T obj, string technialUserSignatureKey) where T : BasicOnlineInvoiceRequestType
        {
            string text = string.Empty;
            text += obj.header.requestId;
            // Example: a proxy value of 2021-03-04T05:06:07.089Z loses its dashes, colons and T to
            // become 20210304050607.089Z, and the first 14 characters give 20210304050607.
            text += obj.header.timestamp_proxy.Replace("-", "").Replace(":", "").Replace("T", "").Substring(0, 14);
            text += technialUserSignatureKey;
            if (obj.GetType() == typeof(ManageInvoiceRequest))
            {
                var request = obj as ManageInvoiceRequest;
                foreach (var operation in request.invoiceOperations.invoiceOperation)
                {
                    var base64invoice = Convert.ToBase64String(operation.invoiceData);
                    // Each operation contributes the hash of its operation name followed by its
                    // base64 data. Annulments add theirs likewise below; other request types add nothing.
                    text += SHA_3_512($"{operation.invoiceOperation}{base64invoice}");
                }
            }
            else if (obj.GetType() == typeof(ManageAnnulmentRequest))
            {
                var request = obj as ManageAnnulmentRequest;
                foreach (var operation in request.annulmentOperations)
                {
                    var base64invoiceAnnulment = Convert.ToBase64String(operation.invoiceAnnulment);
                    text += SHA_3_512($"{operation.annulmentOperation}{base64invoiceAnnulment}");
                }
            }
            // With no operations, or for any other request type, the hash covers only the id, the
            // timestamp and the key.
            return SHA_3_512(text);
        }

        /// <summary>
        /// Hashes the UTF-8 bytes of the string and returns the 64-byte digest as 128 uppercase
        /// hexadecimal characters, two per byte.
        /// </summary>
        private static string SHA_3_512(string original)
        {
            // Create a SHA3-512   
            using (SHA3.Net.Sha3 sha3Hash = SHA3.Net.Sha3.Sha3512())
            {
                // ComputeHash - returns byte array  
                byte[] bytes = sha3Hash.ComputeHash(System.Text.Encoding.UTF8.GetBytes(original));

                // Convert byte array to a string   
                return string.Join("", bytes.Select(x => x.ToString("x2"))).ToUpper();
            }
        }
    }
}
