/*
 * Holds the exchange token decoded from a token exchange response, together with its validity
 * window and a one-time-use flag.
 */
namespace Nav.Gov.Hu.OSA {
    using System;
    
    
    public sealed class DecryptedToken {

        private string decryptedExchangeToken;

        public DateTime ValidFrom { get; private set; }

        public DateTime ValidTo { get; private set; }

        public Boolean IsUsed { get; private set; }

        public Boolean IsValid
        {
            get
            {
                // Both bounds are inclusive and are compared with the current UTC time; reading
                // DecryptedExchangeToken once makes this false for good.
                return (!IsUsed && ValidFrom <= DateTime.UtcNow && DateTime.UtcNow <= ValidTo);
            }
        }

        public string ExchangeKey { get; private set; }

        public string DecryptedExchangeToken
        {
            get
            {
                // Any read, including the first, marks the token used; the constructor's write
                // goes through the setter and leaves IsUsed false.
                IsUsed = true;
                return this.decryptedExchangeToken;
            }
            private set { this.decryptedExchangeToken = value; }
        }

        internal DecryptedToken(TokenExchangeResponse response, string exchangeKey)
        {
            this.ValidFrom = response.tokenValidityFrom;
            this.ValidTo = response.tokenValidityTo;
            this.IsUsed = false;
            this.ExchangeKey = exchangeKey;
            DecryptedExchangeToken = MiroZa.ProviderCore.Api.EncryptionHelper.DecryptToken(response.encodedExchangeToken, exchangeKey);
        }
    }
}
