// Stands in for ANMiniJSON.Json of Stan's Assets (Android Native), which OblerexPurchase uses to write the wallet payload
// (a Dictionary<string, string>) as JSON text; the writing is handed on to Newtonsoft.Json.
using Newtonsoft.Json;

namespace ANMiniJSON
{
	public static class Json
	{
		public static string Serialize(object obj)
		{
			return JsonConvert.SerializeObject(obj, Formatting.None);
		}
	}
}
