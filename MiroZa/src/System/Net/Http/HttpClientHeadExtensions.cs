/*
 * Extends HttpClient with Head, which builds a bodiless HEAD HttpRequest.
 */
using System;

namespace System.Net.Http
{
    public static class HttpClientHeadExtensions
    {
        public static MiroZa.Net.Http.IHttpRequest Head(this HttpClient client, Uri uri) => new MiroZa.Net.Http.HttpRequest(client, HttpMethod.Head, uri);
    }
}
