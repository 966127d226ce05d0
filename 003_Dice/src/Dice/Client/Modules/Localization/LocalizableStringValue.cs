/*
 * Deserialization target for each entry that LocalizationManager.LoadStrings reads from the
 * strings resource.
 */
using TorneVik.Common;

namespace Dice.Client.Modules.Localization
{
	public class LocalizableStringValue
	{
		public LocalizableStringValue ()
		{
		}

		public string LocalizedValue {get;set;}
	}
}
