/*
 * Carries a deep link Uri as a domain event and parses its query string into key/value pairs on
 * first access.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

using TorneVik.Common;

namespace Dice.Client
{
    public class DeepLinkRequestedEvent : IDomainEvent
    {
        private Dictionary<string, string> _queryParameters;

        public Uri Uri { get; set; }

        public Dictionary<string, string> QueryParameters
        {
            get
            {
                // Parsing runs once; if the query is empty, null is returned and the check repeats
                // on every read. A null Uri throws here.
                if (this._queryParameters == null && !string.IsNullOrEmpty(this.Uri.Query))
                {
                    this._queryParameters = new Dictionary<string, string>();
                    // Uri.Query begins with '?', so the first character is dropped.
                    string rawQueryString = this.Uri.Query.Substring(1);
                    string[] keyValuePairs = rawQueryString.Split(new char[] { '&' }, System.StringSplitOptions.RemoveEmptyEntries);
                    for (int i = 0; i < keyValuePairs.Length; ++i )
                    {
                        // Empty pieces are removed, so "a=", "=b" and "a=b=c" give other than two
                        // parts and are skipped. Example: "?x=1&&y=2&z" yields x=1 and y=2. Values
                        // are not URL-decoded.
                        string[] keyAndValue = keyValuePairs[i].Split(new char[] { '=' }, System.StringSplitOptions.RemoveEmptyEntries);
                        if (keyAndValue.Length == 2)
                        {
                            // A repeated key keeps its last value.
                            this._queryParameters[keyAndValue[0]] = keyAndValue[1];
                        }
                    }
                }
                return this._queryParameters;
            }
        }
    }
}
