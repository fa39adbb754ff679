using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;

namespace MiroZa.Net.Http
{
    /// <summary>
    /// Represents an HTTP request.
    /// </summary>
    public interface IHttpRequest
    {
        /// <summary>
        /// Gets or sets the headers.
        /// </summary>
        /// <value>
        /// The headers.
        /// </value>
        IDictionary<string, string> Headers { get; }

        /// <summary>
        /// Gets or sets the HTTP client.
        /// </summary>
        /// <value>
        /// The HTTP client.
        /// </value>
        HttpClient HttpClient { get; }

        /// <summary>
        /// Gets or sets the HTTP method.
        /// </summary>
        /// <value>
        /// The HTTP method.
        /// </value>
        HttpMethod HttpMethod { get; }

        /// <summary>
        /// Gets or sets the URI.
        /// </summary>
        /// <value>
        /// The URI.
        /// </value>
        Uri Uri { get; }

        /// <summary>
        /// Gets or sets the type of the content.
        /// </summary>
        /// <value>
        /// The type of the content.
        /// </value>
        string ContentType { get; }

        /// <summary>
        /// Gets or sets the content.
        /// </summary>
        /// <value>
        /// The content.
        /// </value>
        object Content { get; }

        /// <summary>
        /// Gets or sets the accept media types.
        /// </summary>
        /// <value>
        /// The accept media types.
        /// </value>
        List<MediaTypeWithQualityHeaderValue> AcceptMediaTypes { get; }

        /// <summary>
        /// Adds the HTTP header to the request.
        /// </summary>
        /// <param name="header">The HTTP header.</param>
        /// <param name="value">The mapped value.</param>
        IHttpRequest AddHeader(string header, string value);

        /// <summary>
        /// Removes the HTTP header from the request.
        /// </summary>
        /// <param name="header">The HTTP header.</param>
        IHttpRequest RemoveHeader(string header);

        /// <summary>
        /// Adds a single file by path to the ContentType x-www-form-urlencoded.
        /// </summary>
        /// <param name="name">The name of the file.</param>
        /// <param name="path">The path to the file.</param>
        /// <exception cref="ArgumentException">A file with the same name already exists!</exception>
        IHttpRequest AddFile(string name, string path);

        /// <summary>
        /// Adds a single file as <see cref="List{Byte}"/> to the ContentType x-www-form-urlencoded.
        /// </summary>
        /// <param name="name">The name of the file.</param>
        /// <param name="file">The file as <see cref="byte[]"/> array.</param>
        /// <exception cref="ArgumentException">A file with the same name already exists!</exception>
        IHttpRequest AddFile(string name, byte[] file);

        /// <summary>
        /// Adds a single <see cref="FileStream"/> to the ContentType x-www-form-urlencoded.
        /// </summary>
        /// <param name="name">The name of the file.</param>
        /// <param name="fileStream">The file stream of the file.</param>
        /// <exception cref="ArgumentException">A file with the same name already exists!</exception>
        IHttpRequest AddFile(string name, FileStream fileStream);

        /// <summary>
        /// Removes a file by the name of the file.
        /// </summary>
        /// <param name="name">The name of the file.</param>
        /// <exception cref="ArgumentException">File does not exist.</exception>
        IHttpRequest RemoveFile(string name);

        /// <summary>
        /// Removes all files from the request.
        /// </summary>
        IHttpRequest RemoveFiles();

        /// <summary>
        /// Sets the value of the Accept header to one or more MIME types.
        /// </summary>
        /// <param name="mediaTypes">One or more MIME types.</param>
        /// <exception cref="ArgumentNullException">The Mime types cannot be null.</exception>
        /// <exception cref="ArgumentException">At least one Mime type has to be specified.</exception>
        IHttpRequest Accept(params MediaTypeWithQualityHeaderValue[] mediaTypes);

        /// <summary>
        /// Sends the request.
        /// </summary>
        /// <returns>An instance of <see cref="HttpResponse"/>.</returns>
        Task<IHttpResponse> Send(HttpCompletionOption completionOption = HttpCompletionOption.ResponseContentRead, Func<object,HttpContent> customSerializer = null);

        /// <summary>
        /// Sets the content type of the HTTP request.
        /// </summary>
        /// <param name="contentType"><see cref="string"/></param>
        IHttpRequest SetContentType(string contentType);
    }
}
