using UnityEngine;

namespace Creatures
{
	/// <summary>
	/// 씬 전환.
	/// ChangeScene 은 로딩 씬(SceneLoader)을 거친다: 로딩 중에는 curScene 이 이전 씬 그대로이고,
	/// 로딩이 nextScene 을 바꿀 수 있다. 도착한 뒤에도 nextScene 은 목적지를 그대로 가진다.
	/// </summary>
	public static class SceneChanger
	{
		public const string LoadingSceneName = "Loading";

		static SceneList _curScene = SceneList.None;
		static SceneList _nextScene = SceneList.None;		// None 이면 씬을 직접 실행한 것 (에디터 테스트)
		static SceneList _preScene = SceneList.None;

		public static SceneList curScene
		{
			get { return _curScene; }
		}

		public static SceneList nextScene
		{
			get { return _nextScene; }
			set { _nextScene = value; }
		}

		public static SceneList preScene
		{
			get { return _preScene; }
		}

		/// <summary>
		/// 로딩 씬을 거쳐 이동 (게임 정보 요청, 리소스 프리로드 후 nextScene 을 연다)
		/// </summary>
		public static void ChangeScene(SceneList scene)
		{
			_preScene = _curScene;
			_nextScene = scene;

			Application.LoadLevel(LoadingSceneName);
		}

		/// <summary>
		/// 로딩 없이 바로 이동
		/// </summary>
		public static void ChangeSceneDirect(SceneList scene)
		{
			_preScene = _curScene;
			_nextScene = scene;

			LoadScene(scene);
		}

		/// <summary>
		/// 씬을 연다 (SceneLoader 가 로딩을 마치고 부른다)
		/// </summary>
		public static void LoadScene(SceneList scene)
		{
			_curScene = scene;

			Application.LoadLevel(scene.ToString());
		}
	}
}
