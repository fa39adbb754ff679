using Nav.Gov.Hu.OSA;
using System;
using System.Linq;

namespace MiroZa.ProviderCore.Api
{
    public class GeneralErrorResponseException : Exception
    {
        public GeneralErrorResponse Response { get; set; }

        /// <summary>
        /// The message is result.message, a colon, then comma-joined validation messages:
        /// "Bad:a,b", or "Bad:" when the list is null. A null response throws before Response is
        /// set.
        /// </summary>
        public GeneralErrorResponseException(GeneralErrorResponse response) : this(response, null) { }

        /// <summary>
        /// Represents errors that occur when attempting to makes API calls and NAV returns an error. Errors detected by NAV models and validation are not represented here.
        /// </summary>
        /// <param name="response"></param>
        /// <param name="inner"></param>
        public GeneralErrorResponseException(GeneralErrorResponse response, Exception inner) : base(response.result.message + ":" + (response.technicalValidationMessages == null ? "" : string.Join(",", response.technicalValidationMessages.Select(x => x.message))), inner)
        {
            Response = response;
        }
    }
}
