// Stands in for Stan's Assets common code: SA.Common.Pattern.Singleton<T> (the Instance of IOSInAppPurchaseManager and
// ISN_Security) and SA.Common.Models.Result / Error (the answers of the iOS store and receipt calls).
namespace SA.Common.Pattern
{
	public abstract class Singleton<T> where T : Singleton<T>, new()
	{
		private static T _instance;

		public static T Instance
		{
			get
			{
				if (_instance == null)
				{
					_instance = new T();
				}
				return _instance;
			}
		}
	}
}

namespace SA.Common.Models
{
	public class Error
	{
		public int Code { get; private set; }
		public string Message { get; private set; }

		public Error(int code, string message)
		{
			Code = code;
			Message = message;
		}
	}

	// 성공이면 Error 가 null
	public class Result
	{
		public Error Error { get; private set; }
		public bool IsSucceeded { get { return Error == null; } }

		public Result()
		{
		}

		public Result(Error error)
		{
			Error = error;
		}
	}
}
