/*
 * Turns an object into a string dictionary or URL query text. ToDictionary passes a string
 * dictionary through or reads public properties, ToUrlSafeDictionary URL-encodes keys and values,
 * and ConvertToQueryString joins the encoded pairs with "&". HttpRequest's form body uses
 * ToDictionary without the encoding step.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Web;

namespace MiroZa.Net.Http
{
    internal static class QueryStringConverters
    {
        internal static string ConvertToQueryString(this object obj)
        {
            // For new { A = "x y", B = 2 } this yields "A=x+y&B=2".
            return string.Join("&", obj.ToDictionary().ToUrlSafeDictionary().Select(x => x.Key + "=" + x.Value));
        }

        internal static IDictionary<string, string> ToUrlSafeDictionary(this IDictionary<string, string> dictionary)
        {
            var urlSafe = new Dictionary<string, string>();
            foreach (var pair in dictionary)
                urlSafe.Add(HttpUtility.UrlEncode(pair.Key), HttpUtility.UrlEncode(pair.Value));
            return urlSafe;
        }

        internal static IDictionary<string, string> ToDictionary(this object obj)
        {
            // A string dictionary comes back as the same instance, not a copy; a null obj throws
            // at GetType.
            if (!(obj is IDictionary<string, string> dictionary))
            {
                dictionary = new Dictionary<string, string>();
                // Null property values become empty strings.
                foreach (var prop in obj.GetType().GetProperties())
                    dictionary.Add(prop.Name, prop.GetValue(obj)?.ToString() ?? string.Empty);
            }

            return dictionary;
        }
    }
}
