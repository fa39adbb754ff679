/*
 * Splits a JSON Web Token into its three dot-separated parts. It decodes the middle part's claims
 * into a string dictionary and keeps the raw text for the bearer header.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Text;

namespace MiroZa.C2
{
    public class JWT
    {
        public string Head { get; private set; }
        public IDictionary<string,string> Payload { get; private set; }
        public string Signature { get; private set; }
        public string Token { get; private set; }

        public JWT(string token)
        {
            this.Token = token;
            string[] tokenSegments = token.Split('.');
            // Any count other than three segments is rejected before decoding begins.
            if (tokenSegments.Length != 3)
                throw new ArgumentException("The token is invalid.");

            this.Head = tokenSegments[0];
            // Turns base64url characters into standard base64 ones before decoding.
            string payload = tokenSegments[1].Replace('-', '+').Replace('_', '/');
            // Pads to a multiple of 4: a 10-character payload gets (4 - 10 % 4) % 4 = 2 "=" signs,
            // and a 12-character one gets none.
            string paddedPayload = payload.PadRight(payload.Length + (4 - payload.Length % 4) % 4, '=');
            this.Payload = JsonConvert.DeserializeObject<Dictionary<string, string>>(Encoding.UTF8.GetString(Convert.FromBase64String(paddedPayload)));

            this.Signature = tokenSegments[2];
        }

        public static implicit operator JWT(string token) => new JWT(token);

        public override string ToString()
        {
            return Token;
        }
    }



}
