using System;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Creatures
{
	// Resources 폴더의 리소스를 읽고 프리팹을 만든다.
	// 폴더는 끝의 "/" 가 있거나 없고, 이름은 확장자(.prefab, .txt ...)가 있거나 없다.
	public static class ResourceLoader
	{
		// "TableData/521_Shop", "TableData/118_CreatureDropInfo.txt" ...
		public static Object LoadResource(string path, Type type)
		{
			return Resources.Load(StripExtension(path), type);
		}

		public static Object LoadResource(string folder, string fileName)
		{
			return LoadResource(folder, fileName, typeof(GameObject));
		}

		public static Object LoadResource(string folder, string fileName, Type type)
		{
			return LoadResource(CombinePath(folder, fileName), type);
		}

		public static GameObject CreatePrefab(string folder, string fileName)
		{
			return Instantiate(CombinePath(folder, fileName), null);
		}

		public static GameObject CreatePrefab(string folder, string fileName, Transform parent)
		{
			return Instantiate(CombinePath(folder, fileName), parent);
		}

		public static GameObject CreatePrefab(string path, Transform parent)
		{
			return Instantiate(path, parent);
		}

		public static GameObject CreatePrefab(string folder, string fileName, Vector3 position)
		{
			return CreatePrefab(folder, fileName, position, Quaternion.identity);
		}

		public static GameObject CreatePrefab(string folder, string fileName, Vector3 position, Quaternion rotation)
		{
			GameObject template = LoadResource(CombinePath(folder, fileName), typeof(GameObject)) as GameObject;
			if (template == null)
			{
				Debug.LogError("ResourceLoader.cs> not found : " + CombinePath(folder, fileName));
				return null;
			}

			return Object.Instantiate(template, position, rotation) as GameObject;
		}

		// 부모 아래에 만들 때는 프리팹의 local 위치/회전/크기를 그대로 둔다.
		static GameObject Instantiate(string path, Transform parent)
		{
			GameObject template = LoadResource(path, typeof(GameObject)) as GameObject;
			if (template == null)
			{
				Debug.LogError("ResourceLoader.cs> not found : " + path);
				return null;
			}

			GameObject go = Object.Instantiate(template);
			if (parent != null)
			{
				go.transform.parent = parent;
				go.transform.localPosition = template.transform.localPosition;
				go.transform.localRotation = template.transform.localRotation;
				go.transform.localScale = template.transform.localScale;
			}
			return go;
		}

		static string CombinePath(string folder, string fileName)
		{
			if (string.IsNullOrEmpty(folder))
				return fileName;

			return folder.EndsWith("/") ? folder + fileName : folder + "/" + fileName;
		}

		static string StripExtension(string path)
		{
			int slash = path.LastIndexOf('/');
			int dot = path.LastIndexOf('.');
			return dot > slash ? path.Substring(0, dot) : path;
		}
	}
}
