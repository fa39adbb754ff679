using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace MiroZa.Net.Http
{
    /// <summary>
    /// Contains the response of the executed web request. Represents an <see cref="IHttpResponse"/>.
    /// </summary>
    public class HttpResponse : IHttpResponse
    {
        /// <summary>
        /// Gets or sets the HTTP status code.
        /// </summary>
        /// <value>
        /// HTTP status code.
        /// </value>
        public HttpStatusCode StatusCode { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the HTTP request was successful based on <see cref="StatusCode"/>.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is success; otherwise, <c>false</c>.
        /// </value>
        public bool IsSuccess { get; set; }

        /// <summary>
        /// Gets or sets the response HTTP content type.
        /// </summary>
        /// <value>
        /// HTTP content type.
        /// </value>
        public string ContentType { get; set; }

        /// <summary>
        /// Gets or sets the response HTTP content.
        /// </summary>
        public Task<string> Response { get; set; }

        /// <summary>
        /// Gets the response HTTP content deserialized to T.
        /// </summary>
        public async Task<T> GetResponse<T>()
        {
            // Checks the type by substring, so "application/problem+json" also counts as JSON; a
            // null ContentType throws here.
            if (ContentType.Contains("json"))
            {
                return JsonConvert.DeserializeObject<T>(await Response);
            }

            if (ContentType.Contains("xml"))
            {
                using (var ms = new MemoryStream())
                {
                    // The text is written back as BOM-less UTF-8 so that XmlSerializer can read it
                    // from a stream.
                    using (var sw = new StreamWriter(ms, new UTF8Encoding(false), 1024, true))
                    {
                        sw.Write(await Response);
                        sw.Flush();
                    }

                    ms.Position = 0;
                    using (var streamReader = new StreamReader(ms))
                    {
                        var typeSerializer = new System.Xml.Serialization.XmlSerializer(typeof(T));
                        // Reads from the memory stream directly; the StreamReader itself is never
                        // used.
                        var result = typeSerializer.Deserialize(ms);

                        // An exact type match is required, so a subtype of T is rejected.
                        if (result.GetType() == typeof(T))
                        {
                            return (T) result;
                        }

                        throw new InvalidOperationException("Failed to deserialize object!");
                    }
                }
            }

            // Any content type that contains neither "json" nor "xml" cannot be read by this
            // method.
            throw new InvalidOperationException("Unable to deserialize response. (ContentType: " + ContentType + ")");
        }

        /// <summary>
        /// Gets the response with an custom deserializer.
        /// </summary>
        public async Task<T> GetResponse<T>(System.Func<string, T> deserializer)
        {
            // Waits for the body text and passes it to the caller's deserializer, with no check of
            // the content type.
            return deserializer(await Response);
        }

        /// <summary>
        /// Gets or sets the length of the content.
        /// </summary>
        /// <value>
        /// The length of the content.
        /// </value>
        public long ContentLength { get; set; }
    }
}
