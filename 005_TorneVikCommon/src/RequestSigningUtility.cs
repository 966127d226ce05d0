using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
namespace TorneVik.Common
{
    public static class RequestSigningUtility
    {
        private const string DefaultSessionToken = "<default-session-token>";
        private const string SharedSecret = "<shared-secret>";
        /// <summary>
        /// Every BuildMessageString call clears and reuses this one builder, so calls must not run
        /// concurrently.
        /// </summary>
        private static StringBuilder _singleThreadBuilder = new StringBuilder();
        /// <summary>
        /// Compute a signature given a secret key and a message string
        /// </summary>
        /// <param name="signingKey">Secret key used to sign the request</param>
        /// <param name="message">Message used to build the signature.</param>
        public static string ComputeSignature(string signingKey, string message)
        {
            var encoding = new UTF8Encoding();
            // The key is uppercased before encoding, so keys that differ only in letter case give
            // the same signature.
            var secretBytes = encoding.GetBytes(signingKey.ToUpper());

            string signature;
            using (var hmac = new HMACSHA256(secretBytes))
            {
                var outputBytes = hmac.ComputeHash(encoding.GetBytes(message));

                // HMAC-SHA256 yields 32 bytes, which become a 44-character Base64 string.
                signature = Convert.ToBase64String(outputBytes);
            }
            return signature;
        }
        /// <summary>
        /// Build the message string that will be used to generate the signature
        /// </summary>
        /// <param name="methodType">Type of http method</param>
        /// <param name="uri">uri of the request</param>
        /// <param name="queryParams">query parameters (optional)</param>
        /// <param name="obfuscated">is this request obfuscated</param>
        /// <param name="contentBytes">Byte array of the contents in the POST/PUT request (optional)</param>
        public static string BuildMessageString(string methodType, string uri, string queryParams, bool obfuscated, byte[] contentBytes, int offset, int length)
        {
            // The returned string is copied out by ToString, so clearing the builder on the next
            // call does not change it.
            var output = _singleThreadBuilder;
            output.Length = 0;
            // uri can be defined with or without the leading /. Either way, we want it to be
            // present in the message string.
            if (!uri.StartsWith("/"))
            {
                uri = String.Format("/{0}", uri);
            }

            // TrimStart removes every leading '?', so "??a=1" becomes "a=1". A null query appends
            // nothing but keeps its line break.
            if (queryParams != null && queryParams.StartsWith("?"))
            {
                queryParams = queryParams.TrimStart(new[] { '?' });
            }

            var obs = @obfuscated ? "obfuscated" : string.Empty;

            output.Append(methodType.ToUpper());
            output.Append("\n");
            output.Append(uri);
            output.Append("\n");
            output.Append(queryParams);
            output.Append("\n");
            output.Append(obs);

            // offset and length must stay inside contentBytes, or indexing throws.
            if (contentBytes != null)
                LeanBitConverter.ToString(contentBytes, offset, length, output);

            return output.ToString();
        }
        /// <summary>
        /// Expose the default session token.
        /// </summary>
        public static string GetDefaultSessionToken()
        {
            return DefaultSessionToken;
        }
        private static void AddNameValuesToCollection(List<KeyValuePair<string, string>> parameterCollection, NameValueCollection nameValueCollection)
        {
            if (!nameValueCollection.AllKeys.Any())
                return;
            foreach (var key in nameValueCollection.AllKeys)
            {
                // The indexer returns all values of a repeated key joined by commas, so each key
                // adds one pair.
                var value = nameValueCollection[key];
                var pair = new KeyValuePair<string, string>(key, value);
                parameterCollection.Add(pair);
            }
        }
        private static List<KeyValuePair<string, string>> BuildParameterCollection(NameValueCollection queryParams)
        {
            var parameterCollection = new List<KeyValuePair<string, string>>();
            AddNameValuesToCollection(parameterCollection, queryParams);

            // The API require parameters to be in alphabetical order, so order by the key.
            return parameterCollection.OrderBy(pair => pair.Key).ToList();
        }
        /// <summary>
        /// Derive the signing key from the session token path (or default)
        /// These to peices of information sent in the header of a request provide a unique key to encode the signature with.
        /// </summary>
        /// <param name="sessionToken">Session Token (default: DefaultSessionToken)</param>
        public static string DeriveSigningKey(string sessionToken)
        {
            // This is the way the key is derived.
            return SharedSecret + sessionToken;
        }
    }
}
