using System;
using System.Collections.Generic;
using System.IO;
using System.Diagnostics;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace MiroZa.Net.Http
{
    /// <summary>
    /// Collects method, headers, Accept types, content and files, and builds the HttpRequestMessage
    /// only when Send runs.
    /// </summary>
    public class HttpRequest : IHttpRequest
    {
        /// <summary>
        /// Gets or sets the headers.
        /// </summary>
        /// <value>
        /// The headers.
        /// </value>
        public IDictionary<string, string> Headers { get; private set; }

        /// <summary>
        /// Gets or sets the HTTP client.
        /// </summary>
        /// <value>
        /// The HTTP client.
        /// </value>
        public HttpClient HttpClient { get; private set; }

        /// <summary>
        /// Gets or sets the HTTP method.
        /// </summary>
        /// <value>
        /// The HTTP method.
        /// </value>
        public HttpMethod HttpMethod { get; private set; }

        /// <summary>
        /// Gets or sets the URI.
        /// </summary>
        /// <value>
        /// The URI.
        /// </value>
        public Uri Uri { get; private set; }

        /// <summary>
        /// Gets or sets the type of the content.
        /// </summary>
        /// <value>
        /// The type of the content.
        /// </value>
        public string ContentType { get; private set; }

        /// <summary>
        /// Gets or sets the content.
        /// </summary>
        /// <value>
        /// The content.
        /// </value>
        public object Content { get; private set; }

        /// <summary>
        /// Gets or sets the accept media types.
        /// </summary>
        /// <value>
        /// The accept media types.
        /// </value>
        public List<MediaTypeWithQualityHeaderValue> AcceptMediaTypes { get; private set; }

        /// <summary>
        /// Lock object for files dictionary.
        /// </summary>
        private object _lock = new object();

        /// <summary>
        /// Creates empty header, file and Accept collections, so the other members can rely on them
        /// never being null.
        /// </summary>
        public HttpRequest(HttpClient httpClient, HttpMethod httpMethod, Uri uri)
        {
            HttpClient = httpClient;
            HttpMethod = httpMethod;
            Uri = uri;
            Headers = new Dictionary<string, string>();
            _files = new Dictionary<string, byte[]>();
            AcceptMediaTypes = new List<MediaTypeWithQualityHeaderValue>();
        }

        public HttpRequest(HttpClient httpClient, HttpMethod httpMethod, Uri uri,
            MediaTypeWithQualityHeaderValue[] accept) : this(httpClient, httpMethod, uri)
        {
            // Fails if the accept array is null or empty, so every constructor that takes Accept
            // types needs at least one.
            Accept(accept);
        }

        public HttpRequest(HttpClient httpClient, HttpMethod httpMethod, Uri uri,
            MediaTypeWithQualityHeaderValue[] accept, string contentType) : this(httpClient, httpMethod, uri, accept)
        {
            ContentType = contentType;
        }

        public HttpRequest(HttpClient httpClient, HttpMethod httpMethod, Uri uri,
            MediaTypeWithQualityHeaderValue[] accept, string contentType, object content) : this(
            httpClient, httpMethod, uri, accept, contentType)
        {
            Content = content;
        }

        /// <summary>
        /// Adds the HTTP header to the request.
        /// </summary>
        /// <param name="header">The HTTP header.</param>
        /// <param name="value">The mapped value.</param>
        public IHttpRequest AddHeader(string header, string value)
        {
            // Keeps the first value when a header is added twice; the later value is silently
            // ignored.
            if (!Headers.ContainsKey(header))
            {
                Headers.Add(header, value);
            }

            return this;
        }

        /// <summary>
        /// Removes the HTTP header from the request.
        /// </summary>
        /// <param name="header">The HTTP header.</param>
        public IHttpRequest RemoveHeader(string header)
        {
            if (Headers.ContainsKey(header))
            {
                Headers.Remove(header);
            }

            return this;
        }

        /// <summary>
        /// Gets or sets the files.
        /// </summary>
        /// <value>
        /// The files.
        /// </value>
        private IDictionary<string, byte[]> _files;

        /// <summary>
        /// Adds a single file by path to the ContentType x-www-form-urlencoded.
        /// </summary>
        /// <param name="name">The name of the file.</param>
        /// <param name="path">The path to the file.</param>
        /// <exception cref="ArgumentException">A file with the same name already exists!</exception>
        public IHttpRequest AddFile(string name, string path)
        {
            // The file is read completely into memory before the stream is disposed, so the
            // request keeps no open file handle.
            using (var fileStream = new FileStream(path, FileMode.Open, FileAccess.Read))
            {
                return AddFile(name, fileStream);
            }
        }

        /// <summary>
        /// Adds a single file as <see cref="List{Byte}"/> to the ContentType x-www-form-urlencoded.
        /// </summary>
        /// <param name="name">The name of the file.</param>
        /// <param name="file">The file as <see cref="byte[]"/> array.</param>
        /// <exception cref="ArgumentException">A file with the same name already exists!</exception>
        public IHttpRequest AddFile(string name, byte[] file)
        {
            if (_files.ContainsKey(name))
            {
                // File names must be unique, because they are the keys of the file dictionary.
                throw new ArgumentException($"File already exists. ({name})", nameof(name));
            }

            _files.Add(name, file);
            return this;
        }

        /// <summary>
        /// Adds a single <see cref="FileStream"/> to the ContentType x-www-form-urlencoded.
        /// </summary>
        /// <param name="name">The name of the file.</param>
        /// <param name="fileStream">The file stream of the file.</param>
        /// <exception cref="ArgumentException">A file with the same name already exists!</exception>
        public IHttpRequest AddFile(string name, FileStream fileStream)
        {
            // Check if file was already added to the list of files.
            if (_files.ContainsKey(name))
            {
                throw new ArgumentException($"File already exists. ({name})", nameof(name));
            }

            ReadFile(name, fileStream);
            return this;
        }

        /// <summary>
        /// Removes a file by the name of the file.
        /// </summary>
        /// <param name="name">The name of the file.</param>
        /// <exception cref="ArgumentException">File does not exist.</exception>
        public IHttpRequest RemoveFile(string name)
        {
            if (!_files.ContainsKey(name))
            {
                throw new ArgumentException($"File does not exist. ({name})", nameof(name));
            }

            // Setting the entry to null before removing it has no effect on what remains in the
            // dictionary.
            _files[name] = null;
            _files.Remove(name);
            return this;
        }

        /// <summary>
        /// Removes all files from the request.
        /// </summary>
        public IHttpRequest RemoveFiles()
        {
            // Replaces the dictionary instead of clearing it.
            _files = new Dictionary<string, byte[]>();
            return this;
        }

        /// <summary>
        /// Sets the value of the Accept header to one or more MIME types.
        /// </summary>
        /// <param name="mediaTypes">One or more MIME types.</param>
        /// <exception cref="ArgumentNullException">The Mime types cannot be null.</exception>
        /// <exception cref="ArgumentException">At least one Mime type has to be specified.</exception>
        public IHttpRequest Accept(params MediaTypeWithQualityHeaderValue[] mediaTypes)
        {
            if (mediaTypes == null)
            {
                throw new ArgumentNullException(nameof(mediaTypes));
            }
            if (mediaTypes.Length == 0)
            {
                throw new ArgumentException("Length cannot be 0.", nameof(mediaTypes));
            }

            // Adds to the existing types, so calling Accept again extends the list rather than
            // replacing it.
            AcceptMediaTypes.AddRange(mediaTypes);
            return this;
        }

        /// <summary>
        /// Sends the request.
        /// </summary>
        /// <returns>An instance of <see cref="HttpResponse"/>.</returns>
        public async Task<IHttpResponse> Send(HttpCompletionOption completionOption = HttpCompletionOption.ResponseContentRead, Func<object, HttpContent> customSerializer = null)
        {
            // Create the request instance.
            var request = CreateRequest(customSerializer);
            // Add the headers to the instance.
            AddHeadersTo(request);

            // Exceptions are written to the trace and the console and then rethrown unchanged.
            try
            {
                // With ResponseHeadersRead the body has not been read yet when this returns, and
                // the stream or string task reads it later.
                var response = await HttpClient.SendAsync(request, completionOption);

                // Determine content type.
                if (response.Content.Headers.ContentType?.MediaType == "application/octet-stream")
                {
                    return new HttpFileResponse
                    {
                        ContentType = response.Content.Headers.ContentType?.MediaType,
                        IsSuccess = response.IsSuccessStatusCode,
                        StatusCode = response.StatusCode,
                        FileStream = response.Content?.ReadAsStreamAsync(),
                        ContentLength = response.Content.Headers.ContentLength ?? 0
                    };
                }

                return new HttpResponse
                {
                    ContentType = response.Content.Headers.ContentType?.MediaType,
                    IsSuccess = response.IsSuccessStatusCode,
                    Response = response.Content?.ReadAsStringAsync(),
                    StatusCode = response.StatusCode,
                    ContentLength = response.Content.Headers.ContentLength ?? 0
                };
            }
            catch (Exception e)
            {
                Trace.WriteLine(e);
                Console.WriteLine(e);
                throw;
            }
        }

        /// <summary>
        /// Adds the headers to the specified request.
        /// </summary>
        /// <param name="request">The request.</param>
        private void AddHeadersTo(HttpRequestMessage request)
        {
            foreach (var header in Headers)
            {
                // Only add the headers if they are not available.
                if (!request.Headers.Contains(header.Key))
                {
                    request.Headers.Add(header.Key, header.Value);
                }
            }

            foreach (var mediaTypeWithQualityHeaderValue in AcceptMediaTypes)
            {
                request.Headers.Accept.Add(mediaTypeWithQualityHeaderValue);
            }
        }

        private HttpRequestMessage CreateRequest(Func<object,HttpContent> customSerializer)
        {
            var request = new HttpRequestMessage(HttpMethod, Uri);

            // Only POST, PUT and PATCH get a body; every other method is sent without content.
            if (HttpMethod.Method == "POST" || HttpMethod.Method == "PUT" || HttpMethod.Method == "PATCH")
            {
                // A custom serializer takes over all body handling, and the content type and files
                // are ignored.
                if (customSerializer != null)
                {
                    request.Content = customSerializer(Content);
                    return request;
                }

                // Check if ContentType == "application/octet-stream" but the dictionary of files is not set.
                if (ContentType == "application/octet-stream")
                {
                    // An octet-stream request needs at least one file.
                    if (_files.Count == 0)
                    {
                        throw new InvalidOperationException("Please specify files for upload!");
                    }

                    // Set the ContentType to "multipart/form-data" if there are more than one file.
                    if (_files.Count > 1)
                    {
                        // With several files the request switches to multipart, and this change
                        // stays on the request for later Send calls.
                        ContentType = "multipart/form-data";
                    }
                    else
                    {
                        // A single file is sent as the raw body with no part name.
                        request.Content = GetStreamContent(_files.First().Value);
                        request.Content.Headers.ContentType = new MediaTypeHeaderValue(ContentType);
                        return request;
                    }
                }

                // Add FormUrlEncodedContent
                if (ContentType == "x-www-form-urlencoded" || ContentType == "application/x-www-form-urlencoded")
                {
                    request.Content = GetFormUrlEncodedContent(Content);
                    return request;
                }

                // Create a new instance of MultipartFormDataContent
                if (ContentType == "multipart/form-data")
                {
                    var content = new MultipartFormDataContent();

                    if (_files.Any())
                    {
                        int i = 0;
                        // Add the file to the HTTP request as StreamContent
                        foreach (var file in _files)
                        {
                            // Parts are named "file0", "file1" and so on in dictionary order; the
                            // names given to AddFile are not sent.
                            content.Add(GetStreamContent(file.Value), "file" + i++);
                        }
                    }

                    // Add the form fields.
                    if (Content != null)
                    {
                        // Each form field is added as its own named part after the files.
                        foreach (var field in Content.ToDictionary())
                            content.Add(new StringContent(field.Value), field.Key);
                    }

                    request.Content = content;
                    return request;
                }

                // Any other content type serializes the content; with null content no body is
                // sent.
                if (Content != null)
                {
                    request.Content = SerializeObject(Content);
                    return request;
                }
            }

            return request;
        }

        private StringContent SerializeObject(object content)
        {
            switch (content)
            {
                // A string is sent as it is, whatever the content type.
                case string _:
                    return GetStringContent((string) content);
                default:
                {
                    switch (ContentType)
                    {
                        case "application/json":
                        {
                            return GetStringContent(JsonConvert.SerializeObject(content));
                        }
                        case "application/xml":
                        case "text/xml":
                        {
                            var contentString = string.Empty;
                            using (var ms = new MemoryStream())
                            {
                                // UTF-8 is written without a byte order mark; leaveOpen keeps the
                                // memory stream open so it can be read back after the writer is
                                // disposed.
                                using (var sw = new StreamWriter(ms, new UTF8Encoding(false), 1024, true))
                                {
                                    var xml = new System.Xml.Serialization.XmlSerializer(content.GetType());
                                    xml.Serialize(sw, content);
                                }

                                // The stream is rewound so the reader starts at the first
                                // serialized byte.
                                ms.Position = 0;
                                using (var reader = new StreamReader(ms))
                                {
                                    contentString = reader.ReadToEnd();
                                }
                            }

                            return GetStringContent(contentString);
                        }
                        case "text/csv":
                        default:
                            // CSV and unknown types fall back to ToString, which gives the type
                            // name for objects that do not override it.
                            return GetStringContent(content.ToString());
                    }
                }
            }
        }

        /// <summary>
        /// StringContent sets the Content-Type to the current ContentType value with a UTF-8
        /// charset.
        /// </summary>
        private StringContent GetStringContent(string content) => new StringContent(content, Encoding.UTF8, ContentType);

        private StreamContent GetStreamContent(byte[] file) => new StreamContent(new MemoryStream(file));

        /// <summary>
        /// Gets the form URL encoded content.
        /// </summary>
        /// <param name="content">The content.</param>
        /// <returns>An instance of <see cref="FormUrlEncodedContent"/>.</returns>
        private FormUrlEncodedContent GetFormUrlEncodedContent(object content)
        {
            IDictionary<string, string> dictionary;

            // Both branches produce the same result, because ToDictionary returns a string
            // dictionary unchanged.
            if (content is IDictionary<string, string> stringDictionary)
            {
                dictionary = stringDictionary;
            }
            else
            {
                // Values are left as they are: FormUrlEncodedContent URL encodes them once, so
                // "a b" is sent as "a+b".
                dictionary = content.ToDictionary();
            }

            // Add form url encoded content.
            return new FormUrlEncodedContent(dictionary);
        }

        private void ReadFile(string name, FileStream fileStream)
        {
            // Get the number of bytes--i.e, the number of bytes to packetize
            int size = (int) fileStream.Length;
            int offset = 0;

            byte[] file = new byte[size];
            while (size > 0)
            {
                // Read can return fewer bytes than requested, so the loop continues until the
                // whole length has been read.
                int packetSize = fileStream.Read(file, offset, size);

                // If the stream ends early, the rest of the buffer stays zero-filled.
                if (packetSize == 0)
                {
                    // Assume end of file has been reached
                    break;
                }

                size -= packetSize;
                offset += packetSize;
            }

            // Only this add is locked; the other members change the file dictionary without the
            // lock.
            lock (_lock)
            {
                _files.Add(name, file);
            }
        }

        public IHttpRequest SetContentType(string contentType)
        {
            // Sets or replaces the content type, including the value an extension method set.
            ContentType = contentType;
            return this;
        }
    }
}
