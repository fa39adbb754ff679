/*
 * Failure for a non-success HTTP reply, with a message built from the status: NotFound with body
 * "x" reads "NotFound (404): x".
 */
using System;
using System.Net;
namespace MiroZa.C2
{

    public class RequestFailedException : Exception
    {
        public RequestFailedException() : base() { }
        /// <summary>
        /// Without a body the message ends after the number, for example "Forbidden (403)".
        /// </summary>
        public RequestFailedException(HttpStatusCode statusCode) : base($"{statusCode} ({(int)statusCode})") { }
        public RequestFailedException(HttpStatusCode statusCode, string responseText) : base($"{statusCode} ({(int)statusCode}): {responseText}") { }
        public RequestFailedException(HttpStatusCode statusCode, string responseText, Exception innerException) : base($"{statusCode} ({(int)statusCode}): {responseText}", innerException) { }
    }

}
