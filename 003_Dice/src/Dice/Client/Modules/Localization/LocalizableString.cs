/*
 * Plain data holder pairing a context string with a localized value.
 */
using TorneVik.Common;

namespace Dice.Client.Modules.Localization
{
	public class LocalizableString
	{
		public LocalizableString ()
		{
		}

		public string Context {get;set;}


		public string LocalizedValue {get;set;}
	}
}
