using System;
using UnityEngine;
using UnityEngine.UI;

namespace RentaFen
{
	[RequireComponent(typeof(Text))]
	public class TextBinding : PropertyBinding
	{
		public string format;

		//The text will be terminated when we encounter a substring - useful for hiding debug variables
		//containing invalid characters from people who shouldn't see them
		public string terminator;

		//Truncate at length characters - will apply the truncateSuffix too
		public int truncateLength;
		public string truncateSuffix;

		protected Text text;

		protected override void Start()
		{
			text = GetComponent<Text>();
			base.Start();
		}

		/// <summary>
		/// A null value clears the text.
		/// </summary>
		protected override void ReceiveValue(object val) {
			var modifiedVal = string.Empty;
			if(val != null)
            {
				//Format
				if (!String.IsNullOrEmpty(format)){

					//If it looks like the provided format string is a Sprint F like format string
					//use that - but break to our own formatting system if simple formatting is invalid.
					if (!format.Contains("{") || !format.Contains("}") || !format.Contains("0"))
					{
						// A format lacking any of "{", "}" or "0" is taken as a bare specifier and
						// wrapped, so "N2" becomes "{0:N2}"; otherwise it is used as a composite
						// format such as "{0} pts".
						modifiedVal = string.Format("{0:" + format + "}", val);
					}else{
                    	modifiedVal = string.Format(format, val);
					}
				}else{
					modifiedVal = val.ToString();
				}

				//Terminate
				if (!String.IsNullOrEmpty(terminator)) {
					// Lets the inspector hold a newline or tab terminator typed as a backslash
					// sequence.
					string realVal = terminator.Replace("\\n", "\n").Replace("\\t", "\t");

					int terminatePos = modifiedVal.IndexOf(realVal);
					if (terminatePos >= 0) {
						modifiedVal = modifiedVal.Substring(0, terminatePos);
					}
				}

                //Truncate
                if (truncateLength > 0 && modifiedVal.Length > truncateLength) {
                    // The suffix counts toward the limit: length 10 with "..." keeps 7 characters
                    // plus the suffix, 10 in all.
                    int truncatePos = truncateLength - truncateSuffix.Length;
                    modifiedVal = modifiedVal.Substring(0, truncatePos) + truncateSuffix;
                }
			}

			//Apply!
			text.text = modifiedVal;
		}
	}
}
