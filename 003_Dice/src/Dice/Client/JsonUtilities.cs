using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace Dice.Client
{
	public static class JsonUtilities
	{
		/// <summary>
		/// Replaces nested containers in a JSON structure with dictionaries containing the same content.
		/// E.g., the the result of JsonConvert.Deserialize, with container converted to string dictionnaries.
		/// </summary>
		/// <param name="container">Top level container (e.g. metadata parameter to add to a pixel)</param>
		public static void FlattenJValues(Dictionary<string,object> container)
		{
			if (container != null)
			{
				var changes = true;
				// Changing the dictionary inside foreach would throw, so each replacement breaks
				// out and rescans. The loop ends when a pass finds no JContainer or JValue. For
				// example, {"a": JObject {"b": 1}} becomes {"a": Dictionary {"b": "1"}}.
				while (changes)
				{
					changes = false;
					foreach (var kvp in container)
					{
						var jContainer = kvp.Value as JContainer;
						if (jContainer != null)
						{
							container[kvp.Key] = jContainer.ToObject<Dictionary<string, string>>();
							changes = true;
							break;
						}
						var jValue = kvp.Value as JValue;
						if (jValue != null)
						{
							container[kvp.Key] = jValue.Value;
							changes = true;
							break;
						}
					}
				}
			}
		}
	}
}
