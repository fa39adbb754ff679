using System.IO;
using System.Net;
using System.Threading.Tasks;

namespace MiroZa.Net.Http
{
    /// <summary>
    /// Contains the response of the executed web request as stream. Represents an <see cref="IHttpResponse"/>.
    /// </summary>
    public class HttpFileResponse : IHttpFileResponse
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
        /// Gets or sets the resulting file as <see cref="Task{Stream}"/>.
        /// </summary>
        public Task<Stream> FileStream { get; set; }

        /// <summary>
        /// Gets or sets the length of the content.
        /// </summary>
        /// <value>
        /// The length of the content.
        /// </value>
        public long ContentLength { get; set; }
    }
}
