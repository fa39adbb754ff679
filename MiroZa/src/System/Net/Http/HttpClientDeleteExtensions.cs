/*
 * Extends HttpClient with Delete, which builds a bodiless DELETE HttpRequest.
 */
using System;

namespace System.Net.Http
{
    public static class HttpClientDeleteExtensions
    {
        public static MiroZa.Net.Http.IHttpRequest Delete(this HttpClient client, Uri uri) => new MiroZa.Net.Http.HttpRequest(client, HttpMethod.Delete, uri);
    }
}
