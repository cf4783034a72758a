// Stands in for the LitJson library (LitJson.JsonMapper / LitJson.JsonData), as GodlikeLoginUI reads a token check answer:
// JsonMapper.ToObject(text)["KEY"].ToString(). The parsing is handed on to Newtonsoft.Json.
using System.Collections.Generic;
using System.Globalization;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace LitJson
{
	public static class JsonMapper
	{
		// 잘못된 JSON 이면 Newtonsoft 의 JsonReaderException 을 던진다 (호출부가 catch 로 받는다)
		public static JsonData ToObject(string json)
		{
			return JsonData.From(JToken.Parse(json));
		}
	}

	public class JsonData
	{
		private readonly JToken _token;

		private JsonData(JToken token)
		{
			_token = token;
		}

		// JSON 의 null 은 null 참조로 돌려준다 (LitJson 과 같다)
		internal static JsonData From(JToken token)
		{
			if (token == null || token.Type == JTokenType.Null)
			{
				return null;
			}
			return new JsonData(token);
		}

		public JsonData this[string propName]
		{
			get
			{
				JObject obj = _token as JObject;
				if (obj == null)
				{
					throw new System.InvalidOperationException("JsonData instance is not an object");
				}
				JToken value;
				if (!obj.TryGetValue(propName, out value))
				{
					throw new KeyNotFoundException("The given key '" + propName + "' was not present in the JSON object.");
				}
				return From(value);
			}
		}

		// 문자열 값은 따옴표 없이 그 문자열 그대로, 숫자와 bool 은 그 값의 글, 객체와 배열은 JSON 글
		public override string ToString()
		{
			JValue value = _token as JValue;
			if (value != null)
			{
				if (value.Type == JTokenType.String)
				{
					return (string)value.Value;
				}
				return System.Convert.ToString(value.Value, CultureInfo.InvariantCulture);
			}
			return _token.ToString(Formatting.None);
		}
	}
}
