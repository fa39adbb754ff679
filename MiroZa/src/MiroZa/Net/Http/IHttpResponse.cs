using System.Net;
namespace MiroZa.Net.Http
{
    /// <summary>
    /// Contains the response of the executed web request.
    /// </summary>
    public interface IHttpResponse
    {
        /// <summary>
        /// Gets or sets the HTTP status code.
        /// </summary>
        /// <value>
        /// HTTP status code.
        /// </value>
        HttpStatusCode StatusCode { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the HTTP request was successful based on <see cref="StatusCode"/>.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is success; otherwise, <c>false</c>.
        /// </value>
        bool IsSuccess { get; set; }

        /// <summary>
        /// Gets or sets the response HTTP content type.
        /// </summary>
        /// <value>
        /// HTTP content type.
        /// </value>
        string ContentType { get; set; }

        /// <summary>
        /// Gets or sets the length of the content.
        /// </summary>
        /// <value>
        /// The length of the content.
        /// </value>
        long ContentLength { get; set; }
    }
}
