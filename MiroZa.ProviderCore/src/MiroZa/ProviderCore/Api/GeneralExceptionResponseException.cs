using Nav.Gov.Hu.OSA;
using System;

namespace MiroZa.ProviderCore.Api
{
    public class GeneralExceptionResponseException : Exception
    {
        /// <summary>
        /// Private setter, so Response stays fixed after construction.
        /// </summary>
        public GeneralExceptionResponse Response { get; private set; }

        /// <summary>
        /// The exception message is response.message; a null response throws NullReferenceException
        /// in the base call.
        /// </summary>
        public GeneralExceptionResponseException(GeneralExceptionResponse response) : this(response, null) { }

        /// <summary>
        /// Represents errors that occur in the Nav system, but not directly during API calls.
        /// </summary>
        /// <param name="response"></param>
        /// <param name="inner"></param>
        public GeneralExceptionResponseException(GeneralExceptionResponse response, Exception inner) : base(response.message, inner)
        {
            Response = response;
        }
    }
}
