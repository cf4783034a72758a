using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Creatures
{
	/// <summary>
	/// UI 공용 함수.
	/// 화면의 부품(part)은 이름이 "<번호>_<이름>" 인 바로 아래 자식이다 ("01_TitleLabel", "999_SimpleInfoParent").
	/// 팝업, 뷰, SimpleInfo, AttachUI, 포트레이트가 모두 이 번호로 부품을 찾는다.
	/// </summary>
	public static class UI
	{
		/// <summary>
		/// 번호로 찾는 자식 목록. List 로 받으면 번호 순서의 목록이 된다.
		/// </summary>
		public class ChildList<T> : Dictionary<int, T>
		{
			public static implicit operator List<T>(ChildList<T> childList)
			{
				List<int> keys = new List<int>(childList.Keys);
				keys.Sort();

				List<T> list = new List<T>();
				foreach (int key in keys)
				{
					list.Add(childList[key]);
				}
				return list;
			}
		}

		/// <summary>
		/// parent 바로 아래의 번호 붙은 자식들을 번호로 찾는다.
		/// T 가 GameObject 면 자식, Transform 이면 그 transform, 그 외에는 자식(없으면 그 아래)의 컴포넌트 T. 없는 것은 빠진다.
		/// </summary>
		public static ChildList<T> GetUIChildList<T>(this GameObject parent)
		{
			ChildList<T> childList = new ChildList<T>();
			GetUIChildList<T>(childList, parent);
			return childList;
		}

		/// <summary>
		/// 주어진 목록에 parent 의 번호 붙은 자식들을 더한다. (같은 번호는 처음 것)
		/// </summary>
		public static void GetUIChildList<T>(Dictionary<int, T> childList, GameObject parent)
		{
			if (null == parent)
			{
				return;
			}

			Transform parentTrs = parent.transform;
			for (int i = 0; i < parentTrs.childCount; i++)
			{
				Transform child = parentTrs.GetChild(i);

				int no;
				if (!TryGetPartNo(child.name, out no) || childList.ContainsKey(no))
				{
					continue;
				}

				T part = GetPartAs<T>(child.gameObject);
				if (null != part)
				{
					childList.Add(no, part);
				}
			}
		}

		/// <summary>
		/// 부품 목록에서 번호의 부품을 T 로 꺼낸다. 없으면 null.
		/// </summary>
		internal static T GetPart<T>(Dictionary<int, GameObject> parts, int no)
		{
			GameObject part;
			if (null == parts || !parts.TryGetValue(no, out part) || null == part)
			{
				return default(T);
			}
			return GetPartAs<T>(part);
		}

		static T GetPartAs<T>(GameObject part)
		{
			if (typeof(T) == typeof(GameObject))
			{
				return (T)(object)part;
			}

			if (typeof(T) == typeof(Transform))
			{
				return (T)(object)part.transform;
			}

			return FindComponent<T>(part.transform);
		}

		// 자기에게 없으면 (꺼진 것도 포함한) 자식들에서 처음 것
		static T FindComponent<T>(Transform trs)
		{
			T component = trs.GetComponent<T>();
			for (int i = 0; null == component && i < trs.childCount; i++)
			{
				component = FindComponent<T>(trs.GetChild(i));
			}
			return component;
		}

		// "01_Label" → 1, "999_SimpleInfoParent" → 999, "3" → 3
		static bool TryGetPartNo(string name, out int no)
		{
			no = 0;
			if (string.IsNullOrEmpty(name))
			{
				return false;
			}

			int end = name.IndexOf('_');
			string number = (end < 0) ? name : name.Substring(0, end);
			return number.Length > 0 && int.TryParse(number, NumberStyles.None, CultureInfo.InvariantCulture, out no);
		}

		/// <summary>
		/// 자식을 모두 지운다.
		/// </summary>
		public static void RemoveAllChildObject(GameObject parent)
		{
			if (null == parent)
			{
				return;
			}
			RemoveAllChildObject(parent.transform);
		}

		public static void RemoveAllChildObject(Transform parent)
		{
			if (null == parent)
			{
				return;
			}

			List<Transform> children = new List<Transform>();
			for (int i = 0; i < parent.childCount; i++)
			{
				children.Add(parent.GetChild(i));
			}

			// 지우는 것은 프레임 끝이므로 먼저 떼어내서 바로 자식 수에서 빠지게 한다
			foreach (Transform child in children)
			{
				child.parent = null;
				Object.Destroy(child.gameObject);
			}
		}

		/// <summary>
		/// 1234567 → "1,234,567"
		/// </summary>
		public static string AddThousandComma(long value)
		{
			return value.ToString("#,##0", CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// Enum, 숫자, 숫자 문자열("12")을 int 로.
		/// </summary>
		public static int ToInt(object value)
		{
			string text = value as string;
			if (null != text)
			{
				int result;
				int.TryParse(text.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out result);
				return result;
			}
			return Convert.ToInt32(value, CultureInfo.InvariantCulture);
		}
	}
}
