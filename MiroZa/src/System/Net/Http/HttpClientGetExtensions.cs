using System;
using System.Net.Http.Headers;
using MiroZa.Net.Http;

namespace System.Net.Http
{
    /// <summary>
    /// GET request builders that set the Accept header up front.
    /// </summary>
    public static class HttpClientGetExtensions
    {
        public static MiroZa.Net.Http.IHttpRequest Get(this HttpClient client, Uri uri,
            params MediaTypeWithQualityHeaderValue[] acceptTypes) => new MiroZa.Net.Http.HttpRequest(client, HttpMethod.Get, uri, acceptTypes);

        /// <summary>
        /// Appends the properties or dictionary entries of query to any existing query, URL encoded
        /// and joined with "&amp;".
        /// </summary>
        public static IHttpRequest Get(this HttpClient client, Uri uri, MediaTypeWithQualityHeaderValue[] acceptTypes,
            object query)
        {
            var builder = new UriBuilder(uri);
            // For an existing query "a=1" and an object with B = 2, the result is "a=1&B=2"; the
            // leading "?" the getter returns is dropped, because the setter adds one.
            builder.Query = (builder.Query.Length > 1 ? builder.Query.Substring(1) + "&" : "") + query.ConvertToQueryString();
            return new HttpRequest(client, HttpMethod.Get, builder.Uri, acceptTypes);
        }

        /// <summary>
        /// Requests XML with quality 1.0, so at least one Accept type is always present, as Accept
        /// requires.
        /// </summary>
        public static IHttpRequest GetXml(this HttpClient client, Uri uri) => Get(client, uri, new MediaTypeWithQualityHeaderValue[] {new MediaTypeWithQualityHeaderValue("application/xml", 1.0)});

        public static IHttpRequest GetJson(this HttpClient client, Uri uri) => Get(client, uri, new MediaTypeWithQualityHeaderValue[] {new MediaTypeWithQualityHeaderValue("application/json", 1.0)});
    }
}
