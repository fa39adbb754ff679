/*
 * Raised when the service rejects the current token; Token holds that token's text when the
 * two-argument constructor is used.
 */
using System;

namespace MiroZa.C2
{

    public class TokenValidationException : Exception
    {
        public string Token { get; private set; }

        public TokenValidationException(string msg) : base(msg)
        {
        }
        public TokenValidationException(string msg, string token) : base(msg)
        {
            this.Token = token;
        }
    }
}
