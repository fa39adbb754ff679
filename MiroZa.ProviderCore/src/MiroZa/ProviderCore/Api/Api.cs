/*
 * Sends single HTTP requests and returns the response body as a string. Each method builds and
 * disposes its own HttpClient, checks the status code and throws RequestFailedException, built
 * from the response, for any non-success status before it reads the body. Put and Post send their
 * text body labelled application/xml. Get, Delete and Put give up after 15 seconds.
 */
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;

namespace MiroZa.ProviderCore.Api
{
    public static class Api
    {
        public static async Task<string> Delete(Uri uri)
        {
            using (var client = new HttpClient())
            {
                // When the 15 seconds pass, HttpClient cancels the request and the await throws
                // instead of returning.
                client.Timeout = TimeSpan.FromSeconds(15);

                var response = await client.DeleteAsync(uri);

                if (!response.IsSuccessStatusCode)
                {
                    throw new RequestFailedException(response);
                }

                // The body is read inside the using block, so it is read before the client is
                // disposed.
                return await response.Content.ReadAsStringAsync();
            }
        }

        public static async Task<string> Get(Uri uri)
        {
            using (var client = new HttpClient())
            {
                client.Timeout = TimeSpan.FromSeconds(15);

                var response = await client.GetAsync(uri);

                if (!response.IsSuccessStatusCode)
                {
                    throw new RequestFailedException(response);
                }

                return await response.Content.ReadAsStringAsync();
            }
        }


        /// <summary>
        /// No timeout is set; the client is disposed on return. Network errors are traced and
        /// rethrown unchanged.
        /// </summary>
        public static async Task<string> Post(Uri uri, string postData)
        {
            using var client = new HttpClient();

            HttpContent content = new StringContent(postData);
            // StringContent labels text as plain text by default. This replaces that header, so
            // the header that is sent has no charset parameter, although the text is still encoded
            // as UTF-8.
            content.Headers.ContentType = new MediaTypeHeaderValue("application/xml");
            HttpResponseMessage response;
            try
            {
                response = await client.PostAsync(uri.ToString(), content);

            }
            catch (System.Net.Http.HttpRequestException req)
            {
                System.Diagnostics.Trace.WriteLine(req.StackTrace);
                System.Diagnostics.Trace.WriteLine(req.Message);
                // A bare throw keeps the original exception and its stack trace for the caller.
                throw;
            }

            if (!response.IsSuccessStatusCode)
            {
                throw new RequestFailedException(response);
            }

            return await response.Content.ReadAsStringAsync();
        }

        public static async Task<string> Put(Uri uri, string updateData)
        {
            using (var client = new HttpClient())
            {
                client.Timeout = TimeSpan.FromSeconds(15);

                HttpContent content = new StringContent(updateData);
                content.Headers.ContentType = new MediaTypeHeaderValue("application/xml");
                var response = await client.PutAsync(uri, content);

                if (!response.IsSuccessStatusCode)
                {
                    throw new RequestFailedException(response);
                }

                return await response.Content.ReadAsStringAsync();
            }
        }
    }
}
