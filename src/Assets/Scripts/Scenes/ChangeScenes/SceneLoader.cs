using UnityEngine;
using System.Collections;

namespace Creatures
{
	/// <summary>
	/// 로딩 씬 ("Loading"). SceneChanger.ChangeScene 으로 들어온다.
	/// 게임 정보를 끝까지 받고 (nextScene 이 바뀔 수 있다), 리소스를 미리 읽은 뒤 nextScene 을 연다.
	/// 로딩 화면의 팁은 같은 씬의 TipChanger 가 바꾼다.
	/// </summary>
	public class SceneLoader : MonoBehaviour
	{
		public static bool _isOneTimeRequest = false;		// GET_CONTENTS_CONTROL 은 한 번 받으면 다시 요청하지 않는다
		public static bool _isFirstGeyMyInfo = false;		// 첫 GET_MY_INFO 를 받았는지

		void Start()
		{
			StartCoroutine(LoadingCoroutine());
		}

		IEnumerator LoadingCoroutine()
		{
			RequestGameInfoProcessor requestGameInfoProcessor = gameObject.AddComponent<RequestGameInfoProcessor>();
			requestGameInfoProcessor.StartProcess(null);

			while (requestGameInfoProcessor.isCompleteProcess == false)
			{
				yield return null;
			}
			MailData.LoadMailData();		// 이 기기에 남긴 우편함 (우편함을 열 때마다 MailListViewer 가 쓴다)

			// 새 계정이 로그인 후 튜토리얼 전투로 갈 때는 프롤로그를 먼저 본다.
			// (프롤로그의 title_01 이 ChangeScene(Dungeon) 으로 다시 로딩을 거치고, 이때는 요청 없이 전투로 간다)
			if (SceneChanger.curScene == SceneList.Title && SceneChanger.nextScene == SceneList.Dungeon
				&& StorageDungeon.instance.dungeonProcessorType == DungeonProcessorType.TutorialDungeon)
			{
				SceneChanger.LoadScene(SceneList.Prologue);
				yield break;
			}

			PreLoadResource();

			SceneChanger.LoadScene(SceneChanger.nextScene);
		}

		void PreLoadResource()
		{
			PreLoadResourceHandler preLoadResourceHandler = gameObject.AddComponent<PreLoadResourceHandler>();

			if (SceneChanger.nextScene == SceneList.Dungeon)
			{
				preLoadResourceHandler.PreLoad_Creature();
				preLoadResourceHandler.PreLoad_BaseEffect();
				preLoadResourceHandler.PreLoad_SkillEffect();
				preLoadResourceHandler.PreLoad_DungeonResource();
				preLoadResourceHandler.PreLoadBossAppearEffect();
			}

			// 로비(Contents)로 갈 때만 읽는다
			preLoadResourceHandler.PreLoadDirectionPopup();
			preLoadResourceHandler.PreLoadWorldMapResource();
		}
	}
}
