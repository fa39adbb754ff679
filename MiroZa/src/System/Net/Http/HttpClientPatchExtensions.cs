/*
 * Extends HttpClient with PATCH request builders. The Xml and Json variants use one media type at
 * quality 1.0 for both the Accept header and the content type, and pass the content on unchanged.
 */
using System;
using System.Net.Http.Headers;

namespace System.Net.Http
{
    public static class HttpClientPatchExtensions
    {
        /// <summary>
        /// The accept array must be non-null and non-empty, or the HttpRequest constructor throws.
        /// CreateRequest attaches a body because the method name is "PATCH".
        /// </summary>
        public static MiroZa.Net.Http.IHttpRequest Patch(this HttpClient client, Uri uri, MediaTypeWithQualityHeaderValue[] acceptTypes) => new MiroZa.Net.Http.HttpRequest(client, new HttpMethod("PATCH"), uri, acceptTypes);


        /// <summary>
        /// The content is serialized only at Send, as chosen by contentType; a string is sent
        /// unchanged.
        /// </summary>
        public static MiroZa.Net.Http.IHttpRequest Patch(this HttpClient client, Uri uri,
            MediaTypeWithQualityHeaderValue[] acceptTypes, string contentType, object content) => new MiroZa.Net.Http.HttpRequest(client, new HttpMethod("PATCH"), uri, acceptTypes, contentType, content);

        /// <summary>
        /// Non-string content is written with XmlSerializer for its runtime type, as UTF-8 without
        /// a byte order mark.
        /// </summary>
        public static MiroZa.Net.Http.IHttpRequest
            PatchXml(this HttpClient client, Uri uri, object content) => Patch(client, uri, new MediaTypeWithQualityHeaderValue[] {new MediaTypeWithQualityHeaderValue("application/xml", 1.0)}, "application/xml", content);

        public static MiroZa.Net.Http.IHttpRequest
            PatchJson(this HttpClient client, Uri uri, object content) => Patch(client, uri, new MediaTypeWithQualityHeaderValue[] {new MediaTypeWithQualityHeaderValue("application/json", 1.0)}, "application/json", content);
    }
}
