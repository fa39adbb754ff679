/*
 * Extends HttpClient with POST request builders. The Xml and Json variants use one media type at
 * quality 1.0 for both the Accept header and the content type.
 */
using System;
using System.Net.Http.Headers;

namespace System.Net.Http
{
    public static class HttpClientPostExtensions
    {
        /// <summary>
        /// Calling Post(client, uri) passes an empty params array, which Accept rejects with
        /// ArgumentException.
        /// </summary>
        public static MiroZa.Net.Http.IHttpRequest Post(this HttpClient client, Uri uri, params MediaTypeWithQualityHeaderValue[] acceptTypes) => new MiroZa.Net.Http.HttpRequest(client, HttpMethod.Post, uri, acceptTypes);


        /// <summary>
        /// With "application/octet-stream", Send throws InvalidOperationException unless files were
        /// added, and two or more files switch the body to multipart.
        /// </summary>
        public static MiroZa.Net.Http.IHttpRequest Post(this HttpClient client, Uri uri,
            MediaTypeWithQualityHeaderValue[] acceptTypes, string contentType, object content) => new MiroZa.Net.Http.HttpRequest(client, HttpMethod.Post, uri, acceptTypes, contentType, content);

        public static MiroZa.Net.Http.IHttpRequest
            PostXml(this HttpClient client, Uri uri, object content) => Post(client, uri, new MediaTypeWithQualityHeaderValue[] {new MediaTypeWithQualityHeaderValue("application/xml", 1.0)}, "application/xml", content);

        /// <summary>
        /// Non-string content goes through JsonConvert.SerializeObject when the request is sent.
        /// </summary>
        public static MiroZa.Net.Http.IHttpRequest
            PostJson(this HttpClient client, Uri uri, object content) => Post(client, uri, new MediaTypeWithQualityHeaderValue[] {new MediaTypeWithQualityHeaderValue("application/json", 1.0)}, "application/json", content);
    }
}
