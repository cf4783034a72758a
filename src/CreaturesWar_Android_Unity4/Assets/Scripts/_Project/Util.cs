#define ENABLE_LOG

using UnityEngine;
using System.Collections.Generic;
using System;
using System.IO;
using System.Text;
using System.Collections;

public static class Util
{
	public sealed class ReverseComparer<T> : System.Collections.Generic.IComparer<T>
	{
		readonly System.Collections.Generic.IComparer<T> original;

		public ReverseComparer(System.Collections.Generic.IComparer<T> original)
		{
			this.original = original;
		}
		
		public int Compare(T left, T right)
		{
			return this.original.Compare(right, left);
		}
	}



	public static class ElementalData
	{
		static string _fireIconName		= "ui_icon_elemental_fire";
		static string _waterIconName	= "ui_icon_elemental_water";
		static string _natureIconName	= "ui_icon_elemental_nature";
		static string _lightIconName	= "ui_icon_elemental_light";
		static string _darkIconName		= "ui_icon_elemental_dark";
		
		static string _fireBorderName		= "img_contents_portrait_fire";
		static string _waterBorderName		= "img_contents_portrait_water";
		static string _forestBorderName		= "img_contents_portrait_forest";
		static string _lightBorderName		= "img_contents_portrait_light";
		static string _darkBorderName		= "img_contents_portrait_dark";
		static string _noneBorderName		= "img_contents_portrait_empty";
		
		public static string GetBorderName(Creatures.ElementalType type)
		{
			switch(type)
			{
			case Creatures.ElementalType.Fire		: return _fireBorderName;
			case Creatures.ElementalType.Water		: return _waterBorderName;
			case Creatures.ElementalType.Forest		: return _forestBorderName;
			case Creatures.ElementalType.Light		: return _lightBorderName;
			case Creatures.ElementalType.Dark		: return _darkBorderName;
			}
			
			return _noneBorderName;
		}
		
		public static string GetIconName(int elementalIndex)
		{
			switch(elementalIndex)
			{
			case 1			 						: return _fireIconName;
			case 2			 						: return _waterIconName;
			case 3			 						: return _natureIconName;
			case 4			 						: return _lightIconName;
			case 5			 						: return _darkIconName;
			}
			
			return string.Empty;
		}
		
		public static bool IsOppositeElemental(Creatures.ElementalType myElemental, Creatures.ElementalType targetElemental)
		{
			switch(targetElemental)
			{
			case Creatures.ElementalType.Fire		: if(myElemental == Creatures.ElementalType.Forest)		return true; break;
			case Creatures.ElementalType.Forest		: if(myElemental == Creatures.ElementalType.Water)		return true; break;
			case Creatures.ElementalType.Light		: if(myElemental == Creatures.ElementalType.Dark)		return true; break;
			case Creatures.ElementalType.Water		: if(myElemental == Creatures.ElementalType.Fire)		return true; break;
			}
			
			return false;
		}
	}

	public static class Layer
	{
		public static void SetSortingLayer(GameObject targetObject, string sortLayerName)
		{
			if(targetObject == null) return;
			if(string.IsNullOrEmpty(sortLayerName)) return;
			
			Creatures.ChildSortingLayer componet = targetObject.AddComponent<Creatures.ChildSortingLayer>();
			componet._sortingLayerName = sortLayerName;
		}
		
		public static void SetSortingLayerByTile(GameObject targetObject, string sortLayerName, int tileId)
		{
			Creatures.ChildSortingLayer componet = targetObject.AddComponent<Creatures.ChildSortingLayer>();
			componet._sortingLayerName = sortLayerName;
		}
		
		public static void ChangeLayersRecursively(Transform trs, int layer)
		{
			trs.gameObject.layer = layer;
			
			foreach (Transform child in trs)
			{
				ChangeLayersRecursively(child, layer);
			}
		}
		
		public static void ChangeLayersRecursively(Transform trs, string name)
		{
			trs.gameObject.layer = LayerMask.NameToLayer(name);
			
			foreach (Transform child in trs)
			{
				ChangeLayersRecursively(child, name);
			}
		}
		
		public static void SetSortingOrder(GameObject childObject, string sortingLayerName)
		{		  
			int nIndex = 0;
			
			Renderer[] renderParent = childObject.GetComponentsInChildren<Renderer>(true);
			for(nIndex = 0; nIndex < renderParent.Length; ++nIndex)
			{
				renderParent[nIndex].sortingLayerName = sortingLayerName;
			}
			
			ParticleSystem[] particleParent = childObject.GetComponentsInChildren<ParticleSystem>(true);
			for(nIndex = 0; nIndex < particleParent.Length; ++nIndex)
			{
				particleParent[nIndex].renderer.sortingLayerName = sortingLayerName;
			}
			
			ParticleRenderer[] particleRenderParent = childObject.GetComponentsInChildren<ParticleRenderer>(true);
			for(nIndex = 0; nIndex < particleRenderParent.Length; ++nIndex)
			{
				particleRenderParent[nIndex].sortingLayerName = sortingLayerName;
			}
			
			for(nIndex = 0; nIndex < childObject.transform.childCount; ++nIndex)
			{
				GameObject child = childObject.transform.GetChild(nIndex).gameObject;
				SetSortingOrder(child, sortingLayerName);
			}			
		}
	}
	
	public class ATLAS
	{
		// 흑백 아틀라스 경로 (ChallengeTowerSimpleInfo 가 씀)
		public const string GRAYSCALE_ATLAS_PATH = "UI/UIGrayscaleAtlas/";

		public ATLAS()
		{
			
		}

		public static bool ChangeAtlasGrayscale(UISprite baseSprite, string atlasPath, bool isGray)
		{
			string atlasName = baseSprite.atlas.name;
			string[] strTemp = atlasName.Split('_');
			
			if(string.Equals(strTemp[strTemp.Length - 1], "grayscale", System.StringComparison.OrdinalIgnoreCase))
			{
				atlasName = strTemp[0];
				
				for(int i = 1; i < strTemp.Length -1; ++i)
				{
					atlasName = Text.StringFormat(atlasName, "_", strTemp[i]);
				}
			}
			
			if(isGray)
				atlasName += "_Grayscale";
			
			if(baseSprite.atlas == null || 
			   !string.Equals(atlasName, baseSprite.atlas.name, System.StringComparison.OrdinalIgnoreCase))
			{
				GameObject atlasGameObject = (GameObject)Creatures.ResourceLoader.LoadResource(atlasPath, atlasName + ".prefab", typeof(GameObject) );
				UIAtlas atlas = atlasGameObject.GetComponent<UIAtlas>();
				baseSprite.atlas = atlas;
			}
			
			return true;
		}

		public static bool ChangeAtlasWithSprite(UISprite baseSprite, string atlasPath, string atlasName, string spriteName)
		{
			GameObject atlasGameObject = (GameObject)Creatures.ResourceLoader.LoadResource(atlasPath, atlasName + ".prefab", typeof(GameObject) );
			UIAtlas atlas = atlasGameObject.GetComponent<UIAtlas>();
			baseSprite.atlas = atlas;
			
			baseSprite.spriteName = spriteName;
			
			return true;
		}
		
		public static bool ChangeAtlasWithSprite(UISprite baseSprite, string atlasName, string spriteName)
		{
			if(baseSprite == null)
				return false;
			
			if(string.IsNullOrEmpty(atlasName) == false)
			{
				if(baseSprite.atlas == null || 
				   !string.Equals(atlasName, baseSprite.atlas.name, System.StringComparison.OrdinalIgnoreCase))
				{
					StringBuilder atlasPath = new StringBuilder("Atlas/"); 
					if(atlasName.Contains("DialogIllustAtlas"))
					{
						atlasPath.Append("DialogIllustAtlas/");
					}
					else if(atlasName.Contains("ItemIllustAtlas"))
					{
						string[] splitList = atlasName.Split('_');
						int illustIndex = System.Convert.ToInt32(splitList[1]);
						if(illustIndex >= 1 && illustIndex <=8)
						{
							atlasPath.Append("ItemIllustAtlas01_08/");
						}
						else if( illustIndex >= 9 && illustIndex <= 16)
						{
							atlasPath.Append("ItemIllustAtlas09_16/");
						}
						else if(illustIndex >= 17 && illustIndex <= 24)
						{
							atlasPath.Append("ItemIllustAtlas17_24/");
						}
						else if(illustIndex >= 25 && illustIndex <= 32)
						{
							atlasPath.Append("ItemIllustAtlas25_32/");
						}
						else if(illustIndex >= 33 && illustIndex <= 40)
						{
							atlasPath.Append("ItemIllustAtlas33_40/");
						}
					}
					else if(atlasName.Contains("IllustAtlas"))
					{
						string[] splitList = atlasName.Split('_');
						int illustIndex = System.Convert.ToInt32(splitList[1]);
						if(illustIndex >= 1 && illustIndex <=8)
						{
							atlasPath.Append("IllustAtlas01_08/");
						}
						else if( illustIndex >= 9 && illustIndex <= 16)
						{
							atlasPath.Append("IllustAtlas09_16/");
						}
						else if(illustIndex >= 17 && illustIndex <= 24)
						{
							atlasPath.Append("IllustAtlas17_24/");
						}
						else if(illustIndex >= 25 && illustIndex <= 32)
						{
							atlasPath.Append("IllustAtlas25_32/");
						}
						else if(illustIndex >= 33 && illustIndex <= 40)
						{
							atlasPath.Append("IllustAtlas33_40/");
						}
						else if(illustIndex >= 41 && illustIndex <= 48)
						{
							atlasPath.Append("IllustAtlas41_48/");
						}
						else if(illustIndex >= 49 && illustIndex <= 56)
						{
							atlasPath.Append("IllustAtlas49_56/");
						}
						else if(illustIndex >= 57 && illustIndex <= 64)
						{
							atlasPath.Append("IllustAtlas57_64/");
						}
					}
					else if(atlasName.Contains("InGamePortraitAtlas"))
					{
						atlasPath.Append("InGamePortraitAtlas/");
					}
					else if(atlasName.Contains("ItemPortraitAtlas"))
					{
						atlasPath.Append("ItemPortraitAtlas/");
					}
					else if(atlasName.Contains("PortraitAtlas"))
					{
						atlasPath.Append("PortraitAtlas/");
					}
					else if(atlasName.Contains("SpecialMixBannerAtlas"))
					{
						atlasPath.Append("SpecialMixBannerAtlas/");
					}
					
					GameObject atlasGameObject = (GameObject)Creatures.ResourceLoader.LoadResource(atlasPath.ToString(), atlasName + ".prefab", typeof(GameObject) );

					if(atlasGameObject != null)
					{
						UIAtlas atlas = atlasGameObject.GetComponent<UIAtlas>();
						baseSprite.atlas = atlas;
					}
					else
					{
						Util.LOG.DebugWarning("Warning> atlasGameObject is NULL : atlasName = " + atlasName);
						return false;
					}
				}
			}
			
			if(baseSprite.atlas.GetSprite(spriteName) == null)
			{
				Util.LOG.DebugWarning(string.Format("Warning> Util.ChangeAtlasWithSprite () - no '{0}' sprite in '{1}'atlas", spriteName, baseSprite.atlas.name));
				return false;
			}
			
			baseSprite.spriteName = spriteName;
			
			return true;
		}
		
		
		public static void ChangeImageText_DamageFontAnim(UISprite baseSprite, string atlasName, string spriteName)
		{
			if(string.IsNullOrEmpty(atlasName))
			{
				return;
			}
			
			if(baseSprite.atlas == null || !string.Equals(atlasName, baseSprite.atlas.name, System.StringComparison.OrdinalIgnoreCase))
			{
				GameObject atlasGameObject = null;
				atlasGameObject = (GameObject)Creatures.ResourceLoader.LoadResource(Util.Path.GetEffectNGUIPath() , atlasName);
				
				UIAtlas atlas = atlasGameObject.GetComponent<UIAtlas>();
				baseSprite.atlas = atlas;
			}
			
			if(string.IsNullOrEmpty(spriteName))
				return;
			
			baseSprite.spriteName = spriteName;	
		}
		public static void ChangeImageTextAtlas(UISprite baseSprite, string atlasName, string spriteName)
		{
			if(string.IsNullOrEmpty(atlasName))
			{
				return;
			}
			
			if(baseSprite.atlas == null || !string.Equals(atlasName, baseSprite.atlas.name, System.StringComparison.OrdinalIgnoreCase))
			{
				GameObject atlasGameObject = null;
				atlasGameObject = (GameObject)Creatures.ResourceLoader.LoadResource(Util.Path.GetEffectNGUIPath() , Util.Path.GetEffectNGUIPrefabName(atlasName, true));
				baseSprite.atlas = atlasGameObject.GetComponent<UIAtlas>();
			}
			
			if(string.IsNullOrEmpty(spriteName))
				return;
			
			baseSprite.spriteName = spriteName;	
		}

		// 이미지 세팅 관련 함수들 ///////////////////////////////////////////////////////////////////////
		public static void SetCreaturePortraitImage(int tableId, UISprite portrait, UISprite rairity, UISprite rairityMax)
		{
			ChangeAtlasWithSprite(portrait,  Creatures.TableCreature.GetPotraitAtlasName(tableId),   Creatures.TableCreature.GetPortraitName(tableId));
			ChangeAtlasWithSprite(rairity,   "PortraitAtlas_01", Util.GameContents.GetFixedStarImgNameForPortrait(Creatures.TableCreature.GetRarity(tableId)));
			ChangeAtlasWithSprite(rairityMax,"PortraitAtlas_01", 	string.Format("img_portrait_maxstar_{0:D2}", Creatures.TableCreature.GetMaxRarity(tableId)));
		}
		
		public static void SetItemPortraitImage(int tableId, UISprite portrait, UISprite rairity, UISprite rairityMax)
		{
			ChangeAtlasWithSprite(portrait,  Creatures.TableCreatureItem.GetItemPotraitAtlasName(tableId),   Creatures.TableCreatureItem.GetItemPotraitName(tableId));
			ChangeAtlasWithSprite(rairity,"ItemPortraitAtlas_01",  	Util.GameContents.GetFixedStarImgNameForPortrait(Creatures.TableCreatureItem.GetItemRarity(tableId)));
			ChangeAtlasWithSprite(rairityMax,"ItemPortraitAtlas_01", string.Format("img_portrait_maxstar_{0:D2}", Creatures.TableCreatureItem.GetMaxRarity(tableId)));
		}
	}
	
	public class Raycast
	{
		public Raycast()
		{
		}

		public static bool RayCastTagObject(string tagName, float rayLength, ref Creatures.Tile tile)
		{
			Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
			RaycastHit hit;
			
			if (Physics.Raycast (ray, out hit, rayLength) && (hit.collider.tag == tagName)) 
			{
				tile = hit.collider.gameObject.GetComponent<Creatures.Tile>();
				return true;
			} 
			
			return false;
		}
		
		public static bool RayCastLayerObject(Camera camera, string LayerName, float rayLength, Vector3 mousePos, ref GameObject pickedObject)
		{
			Ray ray = camera.ScreenPointToRay(mousePos);
			RaycastHit hit;
			
			if (Physics.Raycast (ray, out hit, rayLength, 1 << LayerMask.NameToLayer(LayerName))) 
			{
				pickedObject = hit.collider.gameObject;
				return true;
			} 
			
			return false;
		}
	}

	public class RANDOM
	{
		public RANDOM()
		{
		}
        public static long _seed = 0;
        public static int GetRandomInGame(int minValue, int maxValue)
        {
            int returnValue = 0;
            if (Creatures.GSingleton<Creatures.StorageDungeon>.instance.dungeonProcessorType == Creatures.DungeonProcessorType.ArenaDungeon || 
                Creatures.GSingleton<Creatures.StorageDungeon>.instance.dungeonProcessorType == Creatures.DungeonProcessorType.ReplayDungeon)
            {
                returnValue = Creatures.GameHandler.data.GetRandomByServer(minValue, maxValue);
            }
            else
            {
                returnValue = RANDOM.GetRandom(minValue, maxValue);
            }
            return returnValue;
        }
        public static int GetRandom(int minValue, int maxValue)
        {
            if(_seed == 0)
            {
                _seed = System.DateTime.Now.Ticks;
            }
            else
            {
                _seed += 1;
            }
            UnityEngine.Random.seed = (int)_seed;
            return UnityEngine.Random.Range(minValue, maxValue);
        }

		public static float GetRandom(float minValue, float maxValue)
		{
			if( _seed == 0 )
			{
				_seed = System.DateTime.Now.Ticks;
			}
			else
			{
				_seed += 1;
			}
			
			UnityEngine.Random.seed = (int)_seed;
			return UnityEngine.Random.Range(minValue, maxValue);
		}

		public static bool IsProbabilityOK_FLOAT(float inRatio)
		{
			int nRatio = Mathf.FloorToInt(inRatio * 100);
			
			if(nRatio > 100)
			{
				Debug.LogWarning("ratio value is so large");
				nRatio = 100;
			}
			
			int randomValue = GetRandomInGame(1, 100);
			
			if(nRatio >= randomValue)
			{
				return true;
			}
			
			return false;
		}
		
		public static bool IsProbabilityOK_INT(int inRatio, int max = 10000)
		{
			int nRatio = inRatio;

			int randomValue = GetRandomInGame(1, max);
			
			if(randomValue <= nRatio)
			{
				return true;
			}

			return false;
		}
	}
	
	public static class SOUND
	{
		public static void PlaySound(AudioSource audioSource, AudioClip audioClip, bool isOneShot = true)
		{
			if(null == audioSource) return;
			if(null == audioClip) return;
			
			if(false == Creatures.GSingleton<Creatures.StorageGameOption>.instance.isSfxOn) 
				return;
			
			if(isOneShot) 
			{ 
				audioSource.PlayOneShot(audioClip); 
			}
			else 
			{ 
				audioSource.clip = audioClip;
				audioSource.loop = true;
				audioSource.Play();
			}
		}
	}
	
	public static class FILE
	{
		public static void DeleteFilesByExtension(string dirPath, string extension)
		{
			DirectoryInfo rootPathInfo = new DirectoryInfo(dirPath);
			
			FileInfo[] dataFiles;
			
			string serchFileName = string.Format("*.{0}", extension);
			dataFiles = rootPathInfo.GetFiles(serchFileName, SearchOption.AllDirectories);
			
			if(dataFiles.Length <= 0)
			{
				return;
			}
			
			for( int i = 0; i < dataFiles.Length; ++i)
			{
				if( dataFiles[i].Attributes == FileAttributes.ReadOnly)
				{
					dataFiles[i].Attributes = FileAttributes.Normal;
				}
				
				dataFiles[i].Delete();
			}
		}
	}
	
	public class LOG
	{
		public LOG () 
		{
			
		}

		static List<string> _logMessages = new List<string>();

		public static void DebugNetwork(string log)
		{
			Debug.Log(log);
		}
		
		public static void DebugUI(string log)
		{
			DebugColor(log, "#80FF80", LogAuthor.UI);
		}

		public static void DebugInGame(string log)
		{
			DebugColor(log, "orange", LogAuthor.InGame);
		}
		
		public static void DebugSaveLog(string log, bool isShowLog = false)
		{
			System.Diagnostics.StackTrace stackTrace = new System.Diagnostics.StackTrace(true);
			string logTemp = string.Empty;
			int frameCount = 4;
			
			if(stackTrace.FrameCount > 4)
			{
				frameCount = 4;
			}
			else
			{
				frameCount = stackTrace.FrameCount;
			}

			for(int i = frameCount-1; i >= 0; --i)
			{
				System.Diagnostics.StackFrame sf = stackTrace.GetFrame(i);
				string fileNameString = sf.GetFileName();
				if(fileNameString != null)
				{
					int pos = fileNameString.LastIndexOf("\\");
					if(pos < 0)
						pos = 0;
					else
						pos++;
					
					logTemp += fileNameString.Substring(pos) + "::" + sf.GetMethod().Name + "() - Line : "+ sf.GetFileLineNumber() + " => ";
				}
				else
				{
					logTemp += sf.GetMethod().Name.ToString() + "() Line : " + sf.GetFileLineNumber() + " => ";
				}
			}
			
			logTemp += "[LOG : ";
			logTemp += log;
			logTemp += "]";
			
			AddLog ( logTemp );
			
			if(isShowLog)
				DebugColor(log, "#80FF80", LogAuthor.Save);
		}

		public static void DebugColor(string log, string color, LogAuthor author)
		{
			if (UnityEngine.Application.isEditor)
			{
				StringBuilder logStr = new StringBuilder();
				logStr.Remove(0, logStr.Length);
				
				logStr.Append("<color=");
				logStr.Append(color);
				logStr.Append(">");
				
				if (author != LogAuthor.None)
				{
					logStr.Append("<Logger:");
					logStr.Append(author.ToString());
					logStr.Append("> ");
				}
				
				logStr.Append(log);
				logStr.Append("</color>");
				SetLog(logStr.ToString(), null, LoggerType.Log);
			}
			else
			{
				SetLog(log, null, LoggerType.Log);
			}
		}
		
		public static void DebugLog(string log)
		{
			SetLog(log, null, LoggerType.Log);
		}
		
		public static void DebugLog(string log, UnityEngine.Object context)
		{
			SetLog(log, context, LoggerType.Log);
		}
		
		public static void DebugWarning(string log)
		{
			#if ENABLE_LOG
			SetLog(log, null, LoggerType.LogWarning);
			#endif
		}
		
		public static void DebugError(string log)
		{
			SetLog(log, null, LoggerType.LogError);
		}
		
		private static void SetLog(string log, UnityEngine.Object context, LoggerType type)
		{
			switch (type)
			{
			case LoggerType.Log			: UnityEngine.Debug.Log(log, context); break;
			case LoggerType.LogWarning	: UnityEngine.Debug.LogWarning(log, context); break;
			case LoggerType.LogError	: UnityEngine.Debug.LogError(log, context); break;
			}
		}
		
		public static void AddLog(string log)
		{
		    _logMessages.Add(log);
		}

		public static void ClearLogFile()
		{
			_logMessages.Clear();
		}

		public static void SaveLogFile()
		{
		}
	}

	public static class GameContents
	{
		public static string GetFixedStarImgNameForPortrait(int rarity, int transcendenceLevel = 0)
		{
			switch (Creatures.CreaturesConfig.serviceNation)
			{
			case Creatures.ServiceNations.PG:
			case Creatures.ServiceNations.MJ:
			case Creatures.ServiceNations.GODLIKE:
			case Creatures.ServiceNations.KOR:
			{
				string type = "normal";
				
				if(transcendenceLevel > 0)
				{
					type = "transcendence";
				}
				return Text.StringFormat("img_portrait_star_",type,"_0", rarity.ToString());
			}
			default:
				return Text.StringFormat("img_portrait_star_normal_0", rarity.ToString());
			}
		}
		
		public static string GetElementalImgNameForPortrait(string elemental)
		{
			switch (Creatures.CreaturesConfig.serviceNation)
			{
			case Creatures.ServiceNations.PG:
			case Creatures.ServiceNations.MJ:
			case Creatures.ServiceNations.GODLIKE:
			case Creatures.ServiceNations.KOR:
				return Text.StringFormat("icon_portrait_type_", elemental);
			default:
				return Text.StringFormat("icon_portrait_type_",elemental);
			}
		}
		
		public static string GetEdgeImgNameForPortrait(int rarity)
		{
			switch (Creatures.CreaturesConfig.serviceNation)
			{
			case Creatures.ServiceNations.PG:
			case Creatures.ServiceNations.MJ:
			case Creatures.ServiceNations.GODLIKE:
			case Creatures.ServiceNations.KOR:
				return Text.StringFormat("img_portrait_fg_0", rarity.ToString());
			default:
				return Text.StringFormat("img_portrait_fg_0", rarity.ToString());
			}
		}
		
		public static string GetBackgroundImgNameForPortrait(int rarity)
		{
			switch (Creatures.CreaturesConfig.serviceNation)
			{
			case Creatures.ServiceNations.PG:
			case Creatures.ServiceNations.MJ:
			case Creatures.ServiceNations.GODLIKE:
			case Creatures.ServiceNations.KOR:
				return Text.StringFormat("img_portrait_bg_0", rarity.ToString());
			default:
				return Text.StringFormat("img_portrait_bg_0", rarity.ToString());
			}
		}
		
		public static string GetItemTypeImgNameForPortrait(string itemtype)
		{
			switch (Creatures.CreaturesConfig.serviceNation)
			{
			case Creatures.ServiceNations.PG:
			case Creatures.ServiceNations.MJ:
			case Creatures.ServiceNations.GODLIKE:
			case Creatures.ServiceNations.KOR:
				return Text.StringFormat("icon_portrait_type_", itemtype);
			default:
				return Text.StringFormat("icon_portrait_type_",itemtype);
			}
		}

		public static string GetFixedStarImgName(int rarity, int transcendenceLevel = 0)
		{
			switch (Creatures.CreaturesConfig.serviceNation)
			{
			case Creatures.ServiceNations.PG:
			case Creatures.ServiceNations.MJ:
			case Creatures.ServiceNations.GODLIKE:
			case Creatures.ServiceNations.KOR:
			{
				string type = "normal";
				
				if(transcendenceLevel > 0)
				{
					type = "transcendence";
				}
				
				return Text.StringFormat("icon_star_",type,"_0", rarity.ToString());
			}
			default:
				return Text.StringFormat("icon_star_","normal","_0", rarity.ToString());
			}
		}
		
		public static void GetOneStarImgName(Transform parent, int transcendenceLevel)
		{
			for(int i = 0;  i < parent.childCount; ++i)
			{
				switch (Creatures.CreaturesConfig.serviceNation)
				{
				case Creatures.ServiceNations.PG:
				case Creatures.ServiceNations.MJ:
				case Creatures.ServiceNations.GODLIKE:
				case Creatures.ServiceNations.KOR:
				{
					string type = "normal";
					
					if(transcendenceLevel > 0)
					{
						type = "transcendence";
					}
					
					parent.GetChild(i).GetComponent<UISprite>().spriteName = Text.StringFormat("icon_star_",type);
				break;
				}
				default:
						parent.GetChild(i).GetComponent<UISprite>().spriteName = Text.StringFormat("icon_star_","normal");
					break;
				}
			}
		}
		
		public static void GetOneStarImgName(Transform parent)
		{
			for(int i = 0;  i < parent.childCount; ++i)
			{
				switch (Creatures.CreaturesConfig.serviceNation)
				{
				case Creatures.ServiceNations.PG:
				case Creatures.ServiceNations.MJ:
				case Creatures.ServiceNations.GODLIKE:
				case Creatures.ServiceNations.KOR:
						parent.GetChild(i).GetComponent<UISprite>().spriteName = Text.StringFormat("icon_star_","normal");
					break;
				default:
					parent.GetChild(i).GetComponent<UISprite>().spriteName = Text.StringFormat("icon_star_","normal");
					break;
				}
			}
		}

		public static string GetOneSmallStarImgName(int rarity, int transcendenceLevel = 0)
		{
			switch (Creatures.CreaturesConfig.serviceNation)
			{
			case Creatures.ServiceNations.PG:
			case Creatures.ServiceNations.MJ:
			case Creatures.ServiceNations.GODLIKE:
			case Creatures.ServiceNations.KOR:
			{
			string type = "normal";
			
			if(transcendenceLevel > 0)
			{
				type = "transcendence";
			}
				return Text.StringFormat("icon_star_small_",type);
			}
			default:
				return Text.StringFormat("icon_star_small_","normal");
			}
		}

		public static string GetGradeColor(Creatures.CreatureGrade grade)
		{
			switch (Creatures.CreaturesConfig.serviceNation)
			{
			case Creatures.ServiceNations.PG:
			case Creatures.ServiceNations.GODLIKE:
			case Creatures.ServiceNations.KOR:
				{
					switch (grade)
					{
					case Creatures.CreatureGrade.GradeNormal:		return "[e7ce62]";
					case Creatures.CreatureGrade.GradeHero:			return "[23d4ff]";
					case Creatures.CreatureGrade.GradeUnique:		return "[ee37e1]";
					case Creatures.CreatureGrade.GradeLegend:		return "[f07211]";
					}
					break;
				}
			case Creatures.ServiceNations.MJ:
				{
					switch (grade)
					{
					case Creatures.CreatureGrade.GradeNormal:		return "[27d2e3]";
					case Creatures.CreatureGrade.GradeHero:			return "[db59df]";
					case Creatures.CreatureGrade.GradeUnique:		return "[f5c724]";
					case Creatures.CreatureGrade.GradeLegend:		return "[d14e00]";
					}
					break;
				}
			}
			return string.Empty;
		}
		
		public static string GetGradeColor(Creatures.CreatureItemGrade grade)
		{
			switch (Creatures.CreaturesConfig.serviceNation )
			{
			case Creatures.ServiceNations.PG:
			case Creatures.ServiceNations.GODLIKE:
			case Creatures.ServiceNations.KOR:
				{
					switch (grade)
					{
					case Creatures.CreatureItemGrade.GradeNormal:		return "[e7ce62]";
					case Creatures.CreatureItemGrade.GradeHero:			return "[23d4ff]";
					case Creatures.CreatureItemGrade.GradeUnique:		return "[ee37e1]";
					case Creatures.CreatureItemGrade.GradeLegend:		return "[f07211]";
					}
					break;
				}
			case Creatures.ServiceNations.MJ:
				{
					switch (grade)
					{
					case Creatures.CreatureItemGrade.GradeNormal:		return "[27d2e3]";
					case Creatures.CreatureItemGrade.GradeHero:			return "[db59df]";
					case Creatures.CreatureItemGrade.GradeUnique:		return "[f5c724]";
					case Creatures.CreatureItemGrade.GradeLegend:		return "[d14e00]";
					}
					break;
				}
			}
			return string.Empty;
		}

		public static string GetCreatureGradeColorName(int index)
		{
			return Util.GameContents.GetGradeColor(Creatures.TableCreature.GetGradeType(index)) + Creatures.TableCreature.GetName(index);
		}
		
		public static string GetItemGradeColorName(int index)
		{
			return Util.GameContents.GetGradeColor(Creatures.TableCreatureItem.GetItemGradeType(index)) + Creatures.TableCreatureItem.GetName(index);
		}

		public static void UpdateResolutionToCamera(Camera cam, float nPerWidth, float nPerHeight)
		{
			// 자기자신의 비율보다 디바이스 비율이 크면 return;
			float wRatio = UnityEngine.Screen.width / nPerWidth;
			float hRatio = UnityEngine.Screen.height / nPerHeight;
			
			if (wRatio < hRatio && null == cam.targetTexture)
			{
				float originAdpect = cam.orthographicSize;
				cam.orthographicSize = (hRatio / wRatio) * originAdpect;
			}
		}
		
		public static bool IsSameTypeSkill(int a_skillId, int b_skillId)
		{
			Creatures.SkillPrimaryType a_primary = Creatures.TableCreatureSkill.GetPrimaryType(a_skillId);
			Creatures.SkillPrimaryType b_primary = Creatures.TableCreatureSkill.GetPrimaryType(b_skillId);
			
			if(a_primary != b_primary)
				return false;
			
			Creatures.SkillSecondaryType a_second = Creatures.TableCreatureSkill.GetSecondaryType(a_skillId);
			Creatures.SkillSecondaryType b_second = Creatures.TableCreatureSkill.GetSecondaryType(b_skillId);
			
			if(a_second != b_second)
				return false;
			
			return true;
		}
		// general
		// rewardItemType에 해당되는 sprite name 리턴 
		public static string GetItemTypeSpriteName(Creatures.ItemType rewardItemType, int rewardNo = -1)
		{
			string spriteName = null;
			switch (rewardItemType)
			{
			case Creatures.ItemType.Ap:							spriteName = "icon_ap";								break;
			case Creatures.ItemType.Bp:							spriteName = "icon_bp";								break;				
			case Creatures.ItemType.Cp:							spriteName = "icon_cp"; 							break;
			case Creatures.ItemType.Gem:						spriteName = "icon_gem";							break; 	
			case Creatures.ItemType.Gold:						spriteName = "icon_gold";							break; 	
			case Creatures.ItemType.Gp:							spriteName = "icon_gp";					    		break; 
			case Creatures.ItemType.Token:						spriteName = "icon_token";			       		break;
			case Creatures.ItemType.SweepTicket:				spriteName = "icon_sweepticket"; 					break;
			case Creatures.ItemType.SpecialRoulettePoint:		spriteName = "icon_specialroulettepoint"; 			break;
			case Creatures.ItemType.RetryRoulette:				spriteName = "icon_retry"; 							break;
			case Creatures.ItemType.InventoryExpansion:			spriteName = "icon_item_backpack_01"; 				break;
			case Creatures.ItemType.WeaponInventoryExpansion:	spriteName = "icon_item_backpack_02"; 				break;
			case Creatures.ItemType.ProtectionInventoryExpansion:	spriteName = "icon_item_backpack_03"; 				break;
			case Creatures.ItemType.AccessoryInventoryExpansion:	spriteName = "icon_item_backpack_04"; 				break;
			case Creatures.ItemType.RuneInventoryExpansion:		spriteName = "icon_item_backpack_05"; 				break;
			case Creatures.ItemType.RetentionBox:				spriteName = "icon_item_retentionbox_01"; 			break;
			case Creatures.ItemType.GuildGold:					spriteName = "icon_gold"; 							break;
			case Creatures.ItemType.User_Exp:					spriteName = "icon_item_retentionbox_02"; 			break;
			case Creatures.ItemType.DC:							spriteName = "icon_crystal"; 			break;
			case Creatures.ItemType.AD:							spriteName = "icon_ad"; 			break;
			case Creatures.ItemType.RP:							spriteName = "icon_rp"; 			break;
			}
			return spriteName;
		}
		
		public static string GetItemAbilityTypeName(Creatures.AbilityType type)
		{
			string text = null;
			switch(type)
			{
			case Creatures.AbilityType.AtkValue:	text = "ATK"; break;
			case Creatures.AbilityType.DefValue:	text = "DEF"; break;
			case Creatures.AbilityType.HpValue:		text = "HP"; break;
			case Creatures.AbilityType.AtkRatio:	text = string.Empty; break;
			}
			return text;
		}
		
		public static bool LackGoodsCheck(int itemNo, int eventPrice = 0)
		{
			long goods = 0;
			switch (Creatures.TableShop.GetBuyCostType(itemNo))
			{
			case Creatures.ItemType.Gem:			goods = Creatures.GSingleton<Creatures.StorageUser>.instance.gem; 			break;
			case Creatures.ItemType.Gold:			goods = Creatures.GSingleton<Creatures.StorageUser>.instance.gold; 		break;
			case Creatures.ItemType.Gp:				goods = Creatures.GSingleton<Creatures.StorageUser>.instance.guildPoint;	break;
			case Creatures.ItemType.Cp:				goods = Creatures.GSingleton<Creatures.StorageUser>.instance.creaturePoint; 	break;
			case Creatures.ItemType.Token:			goods = Creatures.GSingleton<Creatures.StorageUser>.instance.token; 		break;
			case Creatures.ItemType.DC:				goods = Creatures.GSingleton<Creatures.StorageUser>.instance.crystal; 		break;
			case Creatures.ItemType.AD:				goods = Creatures.GSingleton<Creatures.StorageUser>.instance.adventPoint; 	break;
            case Creatures.ItemType.GuildGold:      goods = Creatures.GSingleton<Creatures.StorageUser>.instance.guildData.guildGold; 	break;
			case Creatures.ItemType.RP:				goods = Creatures.GSingleton<Creatures.StorageUser>.instance.guildRaidPoint; 	break;
			default: return true;
			}
			
			if(eventPrice > 0 && goods < eventPrice)
			{
				return false;
			}
			
			if(goods < Creatures.TableShop.GetBuyCostAmount(itemNo))
			{
				return false;
			}

			return true;
		}

		public static void GetRaidDamageGradeList(ref List<int> damageGradeList)
	    {
			if(null == damageGradeList) return;
			
			damageGradeList.Clear();
			
			
			List<int> list = Creatures.TableInitData.GetDealingForGradeList(1);
	        int raidBossMaxHp = 0;
			
	        if(Creatures.GameHandler.data.redTeamCreatures.Count == 0)
	        {
	            raidBossMaxHp = (int)Creatures.GSingleton<Creatures.StorageDungeon>.instance.raidBossHp;
	        }
	        else
	        {
				Creatures.CreatureActivatior activator = Creatures.GameHandler.data.redTeamCreatures[0];
				raidBossMaxHp = Creatures.TableCreature.GetCreatureHP(activator.GetCreatureGameData().creaturedata, true, true, true);
	        }
			
	        for (int i = 0; i < list.Count; ++i)
	        {
	       		float t = list[i] / 10000.0f;
	            int elem = (int)(raidBossMaxHp * t);
				
	            damageGradeList.Add(elem);
	        }
	    }

		public static float GetSkillValue(int skillId, int skillLevel, int skillUpgradeLevel = 0)
		{
			float result = 0.0f;
			
			result = Creatures.TableCreatureSkill.GetValue( skillId );
			result += (skillLevel - 1) * Creatures.TableCreatureSkill.GetIncreaseValue( skillId);
			result += skillUpgradeLevel * Creatures.TableCreatureSkill.GetUpgradeValue(skillId);

			return result;
		}
		
		public static float GetSkillMulti(int skillId, int skillLevel, int skillUpgradeLevel = 0)
		{
			float result = 0.0f;
			
			result = Creatures.TableCreatureSkill.GetMulti( skillId );
			result += (skillLevel - 1) * Creatures.TableCreatureSkill.GetIncreaseMulti( skillId);
			result += skillUpgradeLevel * Creatures.TableCreatureSkill.GetUpgradeMulti(skillId);

			return result;
		}

		public static float GetSkillRatio(int skillId, int skillLevel, int skillUpgradeLevel = 0)
		{
			float result = 0.0f;
			
			result = Creatures.TableCreatureSkill.GetRatio( skillId);
			result += (skillLevel - 1) * Creatures.TableCreatureSkill.GetIncreaseRatio( skillId);
			result += skillUpgradeLevel * Creatures.TableCreatureSkill.GetUpgradeRatio( skillId );
			result *= 100.0f;

			return result;
		}
		
		public static float GetGuildAssistAbilityRatio(int skillId, int skillLevel)
		{
			float result = 0.0f;
			
			result = Creatures.TableGuildAssistAbility.GetRatio(skillId) * 0.001f;
			result += (skillLevel - 1) * (Creatures.TableGuildAssistAbility.GetIncreaseRatio( skillId ) * 0.001f) ;
			
			result *= 10.0f;
			return result;
		}

		//크리처 기본 스텟계산
		public static int GetCreatureBaseAttack(Creatures.CreatureData creaturedata, bool isOnlyEquipedItem)
		{
			int attkInt = 0;
			float attk = 0.0f;
			float attkRatio = 0.0f;
			float attkMulti = 0.0f;
			
			if(false == isOnlyEquipedItem)
			{
				attk = Creatures.TableCreature.GetCreatureAttack(creaturedata, true, true, true);
			}
			
			for (int i=0; i<creaturedata.itemDataList.Count; i++)
			{
				if ( creaturedata.itemDataList[i].ItemBasicOptioin != null )
				{
					attk += creaturedata.itemDataList[i].ItemBasicOptioin.GetOpitonValue(Creatures.AbilityType.AtkValue);
				}
			}
			
			attk += creaturedata.ability.GetAbilityValue(Creatures.AbilityType.AtkValue, Creatures.RaceType.None, Creatures.ElementalType.None);
			attkRatio += creaturedata.ability.GetAbilityValue(Creatures.AbilityType.AtkRatio, Creatures.RaceType.None, Creatures.ElementalType.None);
			attkMulti += creaturedata.ability.GetAbilityValue(Creatures.AbilityType.AtkMulti, Creatures.RaceType.None, Creatures.ElementalType.None);

			attk = attk * (1 + attkRatio) * (1 + attkMulti);
			attkInt = Mathf.FloorToInt(attk);
			
			return attkInt;
		}
		public static int GetCreatureHalfBaseAttack(Creatures.CreatureData creaturedata, bool isOnlyEquipedItem)
		{
			int attkInt = 0;
			float attk = 0.0f;
			float attkRatio = 0.0f;
			float attkMulti = 0.0f;
			
			if(false == isOnlyEquipedItem)
			{
				attk = Creatures.TableCreature.GetCreatureAttack(creaturedata, true, true, true);
			}
			
			for (int i=0; i<creaturedata.itemDataList.Count; i++)
			{
				if ( creaturedata.itemDataList[i].ItemBasicOptioin != null )
				{
					attk += creaturedata.itemDataList[i].ItemBasicOptioin.GetOpitonValue(Creatures.AbilityType.AtkValue);
				}
			}
			
			attk += creaturedata.ability.GetAbilityValue(Creatures.AbilityType.AtkValue, Creatures.RaceType.None, Creatures.ElementalType.None);
			attkRatio += creaturedata.ability.GetAbilityValue(Creatures.AbilityType.AtkRatio, Creatures.RaceType.None, Creatures.ElementalType.None);
			attkMulti += creaturedata.ability.GetAbilityValue(Creatures.AbilityType.AtkMulti, Creatures.RaceType.None, Creatures.ElementalType.None);
			
			attk = attk * (1 + attkRatio) * (1 + attkMulti);
			attkInt = Mathf.FloorToInt(attk * 0.5f);
			
			return attkInt;
		}
		public static int GetCreatureBaseDefense(Creatures.CreatureData creaturedata, bool isOnlyEquipedItem)
		{
			float defValue = 0.0f;
			float defRatio = 0.0f;
			float defMulti = 0.0f;
			
			if(false == isOnlyEquipedItem)
			{
				defValue = Creatures.TableCreature.GetCreatureDef(creaturedata, true, true, true);
			}
			
			for (int i=0; i<creaturedata.itemDataList.Count; i++)
			{
				if( creaturedata.itemDataList[i].ItemBasicOptioin != null)
				{
					defValue += creaturedata.itemDataList[i].ItemBasicOptioin.GetOpitonValue(Creatures.AbilityType.DefValue);
				}
			}
			
			defValue += creaturedata.ability.GetAbilityValue(Creatures.AbilityType.DefValue, Creatures.RaceType.None, Creatures.ElementalType.None);
			defRatio += creaturedata.ability.GetAbilityValue(Creatures.AbilityType.DefRatio, Creatures.RaceType.None, Creatures.ElementalType.None);
			defMulti += creaturedata.ability.GetAbilityValue(Creatures.AbilityType.DefMulti, Creatures.RaceType.None, Creatures.ElementalType.None);
			
			defValue = defValue * (1 + defRatio) * (1 + defMulti);
			
			return Mathf.FloorToInt(defValue);
		}
		public static int GetCreatureBaseHp(Creatures.CreatureData creaturedata, bool isOnlyEquipedItem)
		{
			float hpValue = 0.0f;
			float hpRatio = 0.0f;
			float hpMulti = 0.0f;
			
			if(false == isOnlyEquipedItem)
			{
				hpValue = Creatures.TableCreature.GetCreatureHP(creaturedata, true, true, true);
			}
			
			for (int i=0; i<creaturedata.itemDataList.Count; i++)
			{
				if(creaturedata.itemDataList[i].ItemBasicOptioin != null)
				{
					hpValue += creaturedata.itemDataList[i].ItemBasicOptioin.GetOpitonValue(Creatures.AbilityType.HpValue);
				}
			}
			
			hpValue += creaturedata.ability.GetAbilityValue(Creatures.AbilityType.HpValue, Creatures.RaceType.None, Creatures.ElementalType.None);
			hpRatio += creaturedata.ability.GetAbilityValue(Creatures.AbilityType.HpRatio, Creatures.RaceType.None, Creatures.ElementalType.None);
			hpMulti += creaturedata.ability.GetAbilityValue(Creatures.AbilityType.HpMulti, Creatures.RaceType.None, Creatures.ElementalType.None);
			
			hpValue = hpValue * (1 + hpRatio) * (1 + hpMulti);
			
			return Mathf.FloorToInt(hpValue);
		}
		
		public static string GetCreatureBaseLevelString(Creatures.CreatureData creaturedata, bool isLevelChageColor = false, bool isMaxLevelChangeColor = false)
		{
			string strValue = string.Empty;
			
			string levelColor = string.Empty; 
			string maxLevelColor = string.Empty; 
			int baseMaxLevel = Creatures.TableCreature.GetMaxLevel(creaturedata.tableIndex);
			
			
			if( isLevelChageColor)
			{
				levelColor = "[b4fe90]";
			}
			else
			{
				if(creaturedata.level > baseMaxLevel)
				{
					levelColor = "[fe9c7f]";
				}
			}
			
			if( isMaxLevelChangeColor )
			{
				maxLevelColor = "[b4fe90]";
			}
			else
			{
				if(creaturedata.transcendenceLevel > 0 )
				{
					maxLevelColor = "[fe9c7f]";
				}
			}
			
			strValue = levelColor + creaturedata.level.ToString() + "[ffffff]/" + maxLevelColor +  ( baseMaxLevel + creaturedata.transcendenceLevel).ToString();
			
			return strValue;
		}
		
		
		public static string GetCreatureBaseHpString(Creatures.CreatureData creaturedata, bool isBaseChageColor = false, bool isAbillityChageColor = false)
		{
			string strValue = string.Empty;
			string baseColor = string.Empty; 
			string subColor = string.Empty; 
			
			float hpBaseValue = 0.0f;
			float hpAbillityValue = 0.0f;
			float hpAbillityRatio = 0.0f;
			float hpAbillityMulti = 0.0f;
			int baseMaxLevel = Creatures.TableCreature.GetMaxLevel(creaturedata.tableIndex);
			
			hpBaseValue = Creatures.TableCreature.GetCreatureHP(creaturedata, true, true, true);
			
			for (int i=0; i<creaturedata.itemDataList.Count; i++)
			{
				if(creaturedata.itemDataList[i].ItemBasicOptioin != null)
				{
					hpAbillityValue += creaturedata.itemDataList[i].ItemBasicOptioin.GetOpitonValue(Creatures.AbilityType.HpValue);
				}
			}
			
			hpAbillityValue += creaturedata.ability.GetAbilityValue(Creatures.AbilityType.HpValue, Creatures.RaceType.None, Creatures.ElementalType.None);
			hpAbillityRatio += creaturedata.ability.GetAbilityValue(Creatures.AbilityType.HpRatio, Creatures.RaceType.None, Creatures.ElementalType.None);
			hpAbillityMulti += creaturedata.ability.GetAbilityValue(Creatures.AbilityType.HpMulti, Creatures.RaceType.None, Creatures.ElementalType.None);
			
			hpAbillityValue = hpAbillityValue * (1 + hpAbillityRatio) * (1 + hpAbillityMulti);
			
			if( isBaseChageColor)
			{
				baseColor = "[b4fe90]";
			}
			else
			{
				if( creaturedata.level > baseMaxLevel )
				{
					baseColor = "[fe9c7f]";
				}
			}
			
			if( hpAbillityValue > 0.0f )
			{
				if( isAbillityChageColor)
				{
					subColor = Text.StringFormat("[b4fe90](+", Mathf.FloorToInt(hpAbillityValue).ToString(),")");
				}
				else
				{
					subColor = Text.StringFormat("[42e0ff](+", Mathf.FloorToInt(hpAbillityValue).ToString(),")");
				}
			}
			
			strValue = baseColor + Mathf.FloorToInt(hpBaseValue).ToString() + subColor;
			
			return strValue;
		}
		
		public static string GetCreatureBaseAttackString(Creatures.CreatureData creaturedata, bool isBaseChageColor = false, bool isAbillityChageColor = false)
		{
			string strValue = string.Empty;
			string baseColor = string.Empty; 
			string subColor = string.Empty; 
			
			float attkBaseValue = 0.0f;
			float attkAbillityValue = 0.0f;
			float attkAbillityRatio = 0.0f;
			float attkAbillityMulti = 0.0f;
			int baseMaxLevel = Creatures.TableCreature.GetMaxLevel(creaturedata.tableIndex);
			
			attkBaseValue = Creatures.TableCreature.GetCreatureAttack(creaturedata, true, true, true);
			
			for (int i=0; i<creaturedata.itemDataList.Count; i++)
			{
				if(creaturedata.itemDataList[i].ItemBasicOptioin != null)
				{
					attkAbillityValue += creaturedata.itemDataList[i].ItemBasicOptioin.GetOpitonValue(Creatures.AbilityType.AtkValue);
				}
			}
			
			attkAbillityValue += creaturedata.ability.GetAbilityValue(Creatures.AbilityType.AtkValue, Creatures.RaceType.None, Creatures.ElementalType.None);
			attkAbillityRatio += creaturedata.ability.GetAbilityValue(Creatures.AbilityType.AtkRatio, Creatures.RaceType.None, Creatures.ElementalType.None);
			attkAbillityMulti += creaturedata.ability.GetAbilityValue(Creatures.AbilityType.AtkMulti, Creatures.RaceType.None, Creatures.ElementalType.None);
			
			attkAbillityValue = attkAbillityValue * (1 + attkAbillityRatio) * (1 + attkAbillityMulti) ;
			
			if( isBaseChageColor)
			{
				baseColor = "[b4fe90]";
			}
			else
			{
				if( creaturedata.level > baseMaxLevel )
				{
					baseColor = "[fe9c7f]";
				}
			}
			
			if( attkAbillityValue > 0.0f )
			{
				if( isAbillityChageColor)
				{
					subColor = Text.StringFormat("[b4fe90](+", Mathf.FloorToInt(attkAbillityValue).ToString(),")");
				}
				else
				{
					subColor = Text.StringFormat("[42e0ff](+", Mathf.FloorToInt(attkAbillityValue).ToString(),")");
				}
			}	
			
			strValue = baseColor + Mathf.FloorToInt(attkBaseValue).ToString() + subColor;
			
			return strValue;
		}

		public static string GetCreatureBaseDefenseString(Creatures.CreatureData creaturedata, bool isBaseChageColor = false, bool isAbillityChageColor = false)
		{
			string strValue = string.Empty;
			string baseColor = string.Empty; 
			string subColor = string.Empty; 
			
			float defBaseValue = 0.0f;
			float defAbillityValue = 0.0f;
			float defAbillityRatio = 0.0f;
			float defAbillityMulti = 0.0f;
			int baseMaxLevel = Creatures.TableCreature.GetMaxLevel(creaturedata.tableIndex);
			
			defBaseValue = Creatures.TableCreature.GetCreatureDef(creaturedata, true, true, true);
			
			for (int i=0; i<creaturedata.itemDataList.Count; i++)
			{
				if(creaturedata.itemDataList[i].ItemBasicOptioin != null)
				{
					defAbillityValue += creaturedata.itemDataList[i].ItemBasicOptioin.GetOpitonValue(Creatures.AbilityType.DefValue);
				}
			}
			
			defAbillityValue += creaturedata.ability.GetAbilityValue(Creatures.AbilityType.DefValue, Creatures.RaceType.None, Creatures.ElementalType.None);
			defAbillityRatio += creaturedata.ability.GetAbilityValue(Creatures.AbilityType.DefRatio, Creatures.RaceType.None, Creatures.ElementalType.None);
			defAbillityMulti += creaturedata.ability.GetAbilityValue(Creatures.AbilityType.DefMulti, Creatures.RaceType.None, Creatures.ElementalType.None);
			
			defAbillityValue = defAbillityValue * (1 + defAbillityRatio) * (1 + defAbillityMulti);
			
			if( isBaseChageColor)
			{
				baseColor = "[b4fe90]";
			}
			else
			{
				if( creaturedata.level > baseMaxLevel )
				{
					baseColor = "[fe9c7f]";
				}
			}
			
			if( defAbillityValue > 0.0f )
			{
				if( isAbillityChageColor)
				{
					subColor = Text.StringFormat("[b4fe90](+", Mathf.FloorToInt(defAbillityValue).ToString(),")");
				}
				else
				{
					subColor = Text.StringFormat("[42e0ff](+", Mathf.FloorToInt(defAbillityValue).ToString(),")");
				}
			}	
			
			strValue = baseColor + Mathf.FloorToInt(defBaseValue).ToString() + subColor;
			
			return strValue;
		}
		
		//크리티컬은 여기서 호출해주는 값은 기본 Critical값이므로 스킬등은 따로 체크해줘야 한다.
	 	public static int GetCreatureCriticalChance(Creatures.CreatureData creaturedata, bool isOnlyEquipedItem)
		{
			float criticalValue = 0.0f;
			
			if(false == isOnlyEquipedItem)
			{
				criticalValue = Creatures.TableCreature.GetCreatureCritical(creaturedata, true, true, true);
			}
			
			float criticalRatio = creaturedata.ability.GetAbilityValue(Creatures.AbilityType.CriticalRatio, Creatures.RaceType.None, Creatures.ElementalType.None);
			
			criticalValue *= (1 + criticalRatio );
			
			return Mathf.FloorToInt(criticalValue);
		}

		public static string GetAbilityDescription(int optionIndex)
		{
			string description = string.Format(Creatures.TableAbility.GetDescription(optionIndex), 
		                           Creatures.TableAbility.GetBaseValue(optionIndex),
		                           Creatures.TableAbility.GetBaseMulti(optionIndex),
		                           Creatures.TableAbility.GetBaseRatio(optionIndex)* 100.0f );
			return description;
		}
		
		public static string GetCreatureItemTypeSpriteName(int itemtableIndex)
		{
			Creatures.CreatureItemType type = Creatures.TableCreatureItem.GetItemType( itemtableIndex);
			string spriteName = string.Empty;
			switch(type)
			{
			case Creatures.CreatureItemType.Dedicated: 	spriteName = "icon_itemtype_dedicated";		break;
			case Creatures.CreatureItemType.Weapon: 	spriteName = "icon_itemtype_weapon";		break;
			case Creatures.CreatureItemType.Protection: spriteName = "icon_itemtype_protection";	break;
			case Creatures.CreatureItemType.Accessory:  spriteName = "icon_itemtype_accessory";		break;
			case Creatures.CreatureItemType.Rune:  		spriteName = "icon_itemtype_rune";			break;
			}
			
			return spriteName;
		}

		
		public static void SetHackingCheckData(Creatures.CreatureData creaturedata, creatures.Request.ReadData read_data, bool isPvP)
		{
			if( isPvP )
			{
				read_data.creature_id		= creaturedata.tableIndex;
			}
			else
			{
				read_data.creature_id		= creaturedata.creatureId;
			}
			read_data.attack			= Util.GameContents.GetCreatureBaseAttack(creaturedata, false);
			read_data.defence			= Util.GameContents.GetCreatureBaseDefense(creaturedata, false);
			read_data.hp				= Util.GameContents.GetCreatureBaseHp(creaturedata, false);
			read_data.critical			= Util.GameContents.GetCreatureCriticalChance(creaturedata, false);
			read_data.level				= creaturedata.level;
			read_data.plus_level		= creaturedata.plusLevel;
			read_data.transcendence_level 	= creaturedata.transcendenceLevel;
		}
	}

	public class Localize 
	{
		public Localize () 
		{
			
		}

		public static string GetLocalizeText(string key, params object[] intParams)
		{
            string tmpStr = Localization.Get(key);
            string paramStr = string.Empty;
			for( int i = 0;  i < intParams.Length; ++i)
			{
                paramStr = "{" + i.ToString() + "}";
                tmpStr = tmpStr.Replace(paramStr, intParams[i].ToString());
			}
			return tmpStr;
		}
		
		public static Creatures.Language GetLanguageEnum(string nationString)
		{
			if(string.IsNullOrEmpty(nationString))
			{
				return Creatures.Language.None;
			}
			
			for( Creatures.Language LanguageType = Creatures.Language.Korean; LanguageType <= Creatures.Language.Turkish; ++LanguageType )
			{
				if(nationString.Equals( LanguageType.ToString(), System.StringComparison.OrdinalIgnoreCase ))
				{
					return LanguageType;
				}
			}
			return Creatures.Language.None;
		}
	}

	public class Text
	{
		public Text()
		{
		}

		static System.Text.StringBuilder _sbTemp = new System.Text.StringBuilder();
		
		// 금지어 체크
		public static bool IsFreeOfForbiddenWords(string str)
		{
			if (Creatures.TableForbiddenWords.IsContainForbiddenWords(str.ToLower()) == true)
			{
				return false;
			}
			return true;
		}
		
		// 바이트 체크 함수
		public static bool IsStringCheckToByte(Creatures.ChatType type, string str)
		{
			for (int i = 1; i < 8; ++i)
			{
				if (i == (int)type)
				{
					return IsStringCheckToByte(str, 
					                           Creatures.TableChatCharacterLimit.GetInputCharacterMax(i), 
					                           Creatures.TableChatCharacterLimit.GetInputCharacterMin(i));
				}
			}
			
			return false;
		}
		
		public static bool IsStringCheckToByte(string str, int maxByte, int minByte = 0)
		{
			int tempByte = 0;

			for (int i = 0; i < str.Length; ++i) 
			{
				string temp = str.Substring(i, 1);
				tempByte += Mathf.Min(System.Text.Encoding.UTF8.GetByteCount(temp), 2);
			}

			if (maxByte < tempByte || minByte > tempByte) 
			{
				return false;
			}
			return true;
		}

		public static bool IsRegexMatch(string str)
		{
			System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex( "", System.Text.RegularExpressions.RegexOptions.None );

			if(string.IsNullOrEmpty(str) ==true)
				return false;			
			
			return regex.IsMatch(str);	
		}

		public static string CutStringInByte(string str, int cutByte)
		{
			string tempString = string.Empty;
			string resultString = string.Empty;
			int tempByte = 0;
			
			for (int i = 0; i < str.Length; ++i)
			{
				string temp = str.Substring(i, 1);
				tempString += temp;
				tempByte += Mathf.Min(System.Text.Encoding.UTF8.GetByteCount(temp), 2);
				if (tempByte > cutByte) 
				{
					resultString = tempString.Substring(0, tempString.Length - 1);
					break;
				}
				resultString = tempString;
			}
			
			return resultString;
		}
		
		public static string GetLineChange(int limitLength, string text)
		{
			string temp = text;
			int cursor = 0;
			if (text.Length > limitLength)
			{
				for (int i = 0; i < text.Length; ++i)
				{
					if (temp[i] == ' ')
						continue;
					
					if (limitLength == cursor)
					{
						if (i + 1 < text.Length)
						{
							temp = temp.Insert(i, "\n");
							cursor = 0;
						}
					}
					cursor++;
				}
			}
			
			return temp;
		}
		
		public static void SetLocalizeFormat(UILabel uilabel, string key, params object[] args)
		{
			if(uilabel == null)
				return;
			
			string textBase = Localization.Get(key);
			
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			
			if(args.Length==1)
				sb.AppendFormat(textBase, args[0].ToString());
			else if(args.Length==2)
				sb.AppendFormat(textBase, args[0], args[1]);
			else if(args.Length==3)
				sb.AppendFormat(textBase, args[0], args[1], args[2]);
			else if(args.Length>3)
				sb.AppendFormat(textBase, args);
			
			uilabel.text = sb.ToString();
		}

		public static string StringFormat(params string[] appendString)
		{
			if( _sbTemp == null )
			{
				return string.Empty;
			}
			
			if( appendString.Length == 0 )
			{
				return string.Empty;
			}
			
			_sbTemp.Remove(0, _sbTemp.Length );
			
			for( int i = 0; i < appendString.Length; ++i )
			{
				string str = Localization.Get(appendString[i]);
				_sbTemp.Append(str);
			}
			
			return _sbTemp.ToString();
		}
	}
	
	public class TimeChange
	{
		public TimeChange()
		{
		}

		public static int GetDateTimeNowSecond()
	    {
			System.DateTime nowTime = System.DateTime.UtcNow;
			System.DateTime startTime = System.DateTime.ParseExact("1970-01-01 00:00:00", "yyyy-MM-dd HH:mm:ss", null);
			System.TimeSpan ts = nowTime - startTime;
			double tm = ts.TotalSeconds;
			return (int)tm;
		}
		
		public static System.DateTime GetLocalDateTimeUNIX(long serverTime)
		{
			System.DateTime baseDT = new System.DateTime(1970,1,1,0,0,0,0);
			System.DateTime resultDT = baseDT.AddSeconds((double)serverTime);
			
			return resultDT.ToLocalTime();
		}
	}
	
	public class NGUI
	{
		public NGUI()
		{
		}

		public static void LabelTimer(int _time, UILabel _label, bool _hour)
		{
			if( _hour && _time >= 0 )
			{
				string itemTimerTemp = "{0:D2}:{1:D2}";
				int h = _time / 3600;
				int m = (_time % 3600) / 60;
				_label.text = string.Format(itemTimerTemp, h, m);
			}
		}
		
		public static void SetButtonState(UIButton uibutton, bool isEnable)
		{
			if(uibutton == null)
				return;
			
			if(isEnable)
				uibutton.SetState(UIButtonColor.State.Normal, true);
			else
				uibutton.SetState(UIButtonColor.State.Disabled, true);
			
			uibutton.isEnabled = isEnable;
		}
		
		public static void SetTabSpriteState(ref List<UISprite> sprEnableBtnList, int enableIndex)
		{
			for (int i = 0; i < sprEnableBtnList.Count; ++i) 
			{
				if (i >= sprEnableBtnList.Count) 
				{
					break;
				}
				if (i == enableIndex) 
				{
					sprEnableBtnList[i].enabled = true;
				} 
				else 
				{
					sprEnableBtnList[i].enabled = false;
				}
			}
		}
	}
	
	//FileName은 항상 PrefabName과 같이 한다.
	public class Path
	{
		public Path()
		{
		}

		public static string GetCreatureFolder(string prefabName)
		{
			string folder = string.Empty;
			
			string[] strSplit = prefabName.Split('_');
			int creatureIndex = System.Convert.ToInt32(strSplit[0]);
			
			if(creatureIndex >= 1 && creatureIndex <= 100 )
			{
				folder = "Creature/Creature00/";
			}else if( creatureIndex >= 101 && creatureIndex <= 200)
			{
				folder = "Creature/Creature01/";
			}else if(creatureIndex >= 201 && creatureIndex <= 300)
			{
				folder = "Creature/Creature02/";
			}else if(creatureIndex >= 301 && creatureIndex <= 400)
			{
				folder = "Creature/Creature03/";
			}else if(creatureIndex >= 401 && creatureIndex <= 500)
			{
				folder = "Creature/Creature04/";
			}else if(creatureIndex >= 501 && creatureIndex <= 600)
			{
				folder = "Creature/Creature05/";
			}else if(creatureIndex >= 601 && creatureIndex <= 700)
			{
				folder = "Creature/Creature06/";
			}else if(creatureIndex >= 701 && creatureIndex <= 800)
			{
				folder = "Creature/Creature07/";
			}else if(creatureIndex >= 801 && creatureIndex <= 900)
			{
				folder = "Creature/Creature08/";
			}else if(creatureIndex >= 901 && creatureIndex <= 1000)
			{
				folder = "Creature/Creature09/";
			}
			
			return folder;
		}
		
		public static string GetEffectUIPrefabName(string name)
		{
			System.Text.StringBuilder result = new System.Text.StringBuilder("EffectUI/");
			result.Append(name);
			return result.ToString();
		}
		
		//FileName은 항상 PrefabName과 같다.
		public static string GetDungeonObjectFolder(string prefabName, Creatures.RegionType regionType)
		{
			string folder = "DungeonSingle/";
			
			if(prefabName.Contains("obj_item_heart_01")|| prefabName.Contains("obj_item_skillgauge_01"))
			{
				folder = "DungeonCommon/";
			}
			else
			{
				switch(regionType)
				{
				case Creatures.RegionType.Hard:
				case Creatures.RegionType.Hell:
					folder = "DungeonHard/";			
					break;
				case Creatures.RegionType.BattleField:
					folder = "DungeonPvP/";			
					break;
				case Creatures.RegionType.ChallengeArena:
				case Creatures.RegionType.ChallengeTower:
					folder = "DungeonChallenge/";			
					break;
				}
				
				if(Creatures.GSingleton<Creatures.StorageDungeon>.instance.dungeonProcessorType == Creatures.DungeonProcessorType.ReplayDungeon)
				{
					folder = "DungeonPvP/";	
				}
			}
			
			return folder;
		}
		
		public static string GetDungeonMapFolder(Creatures.RegionType regionType)
		{
			string folder = "DungeonSingle/";
			switch(regionType)
			{
			case Creatures.RegionType.Hard:
			case Creatures.RegionType.Hell:
				folder = "DungeonHard/";			
				break;
			case Creatures.RegionType.BattleField:
				folder = "DungeonPvP/";			
				break;
			case Creatures.RegionType.ChallengeArena:
			case Creatures.RegionType.ChallengeTower:
				folder = "DungeonChallenge/";			
				break;
			}
			
			if(Creatures.GSingleton<Creatures.StorageDungeon>.instance.dungeonProcessorType == Creatures.DungeonProcessorType.ReplayDungeon)
			{
				folder = "DungeonPvP/";	
			}
			
			return folder;
		}
		
		public static string GetEffectNGUIPath()
		{
			System.Text.StringBuilder path = new System.Text.StringBuilder();
			path.Append("EffectNGUI/");
			
			if( Creatures.CreaturesConfig._language == 0 )
			{
				path.Append(Creatures.Language.Korean.ToString());
			}
			else
			{
				path.Append(Creatures.CreaturesConfig._language.ToString());
			}
			
			path.Append("/");
			
			return path.ToString();
		}
		
		public static string GetEffectNGUIPrefabName(string textEffectName, bool isPrefabName = true)
		{
			System.Text.StringBuilder prefabName = new System.Text.StringBuilder();
			
			if( Creatures.CreaturesConfig._language == 0 )
			{
				prefabName.Append(Creatures.Language.Korean.ToString());
			}
			else
			{
				prefabName.Append(Creatures.CreaturesConfig._language.ToString());
			}
			prefabName.Append("_");
			prefabName.Append(textEffectName);
			
			if( isPrefabName )
			{
				prefabName.Append(".prefab");
			}
			
			return prefabName.ToString();
		}
	}
	
	public class DFTime
	{
		private long _sec = 0;
		private long _day = 0;
		
		public DFTime()
		{
			SetTime(0);
		}
		
		public DFTime(long sec)
		{
			_sec = sec;
		}
		
		public long sec { get {return _sec;} set{_sec = value;} }
		public long day { get { return _day; } set { _day = value; } }
		
		public void SetTime()
		{
			SetTime(0);
		}
		
		public void SetTime(long addedSec)
		{
			_day = System.Convert.ToInt32(System.DateTime.Now.ToString("yyyyMMdd"));

			_sec =  System.Convert.ToInt32(System.DateTime.Now.ToString("dd")) * 3600 * 24;
            _sec += System.Convert.ToInt32(System.DateTime.Now.ToString("HH")) * 3600;
            _sec += System.Convert.ToInt32(System.DateTime.Now.ToString("mm")) * 60;
            _sec += System.Convert.ToInt32(System.DateTime.Now.ToString("ss"));
			_sec += addedSec;
		}
		
		public static DFTime GetCurrentTime()
		{
			return new DFTime();
		}

		//횟수 : [초] -> [시] 으로 환산
		public static long GetHour(long sec)
		{		
			return (sec / 3600);
		}
		
		//횟수 : [초] -> [분] 으로 환산
		public static long GetMin(long sec)
		{				
			return ((sec% 3600) / 60);
		}
		
		//횟수 : [초] -> [분]의 나머지 초로 환산
		public static long GetSec(long sec)
		{		
			return (sec % 60);
		}
	}
	
	public static class MyMath
	{
		public static void  Swap<T>(ref T lhs, ref T rhs)
		{
			T temp;
			temp = lhs;
			lhs = rhs;
			rhs = temp;
		}
		
		public static void SwapInt(ref int a, ref int b)
		{
			a = a ^ b;
			b = a ^ b;
			a = a ^ b;
		}
	}
	
	public static class Resolution
	{
		public static float _androidWidth = 480.0f;
		public static float _androidHeight = 800.0f;
		
		public static float _pixelsToUnits = 1.0f;
		public static float _pixelRate = 1.0f / _pixelsToUnits;
		
		public static float GetPixelPerfect ( float input )
		{
			return input * _pixelRate;
		}
	}
	
	public static class Hierachy
	{
		public static T GetChildComponent<T>(Transform rootTransform, string hierachyName) where T : Component
		{
			if(string.IsNullOrEmpty(hierachyName))
			{
				Util.LOG.DebugError("Err> hierachyName is Null or Empty : " + hierachyName);
				return null;
			}
			
			if(rootTransform != null)
			{
				Transform findTransform = rootTransform.FindChild(hierachyName);
				if(findTransform != null)
					return findTransform.GetComponent<T>();
			}
			Util.LOG.DebugError("Err> Can't find child Component : " + hierachyName);
			return null;
		}
		
		public static Transform GetChildTransform(Transform rootTransform, string hierachyName)
		{
			if(string.IsNullOrEmpty(hierachyName))
			{
				Util.LOG.DebugError("Err> hierachyName is Null or Empty : " + hierachyName);
				return null;
			}
			
			if(rootTransform != null)
			{
				Transform findTransform = rootTransform.FindChild(hierachyName);
				if(findTransform != null)
					return findTransform;
			}
			
			Util.LOG.DebugError("Err> Can't find child Transform : " + hierachyName);
			return null;
		}
		
		public static GameObject GetChildGameObject(Transform rootTransform, string hierachyName)
		{
			if(string.IsNullOrEmpty(hierachyName))
			{
				Util.LOG.DebugError("Err> hierachyName is Null or Empty : " + hierachyName);
				return null;
			}
			
			if(rootTransform != null)
			{
				Transform findTransform = rootTransform.FindChild(hierachyName);
				if(findTransform != null)
					return findTransform.gameObject;
			}
			
			Util.LOG.DebugError("Err> Can't find child GameObject : " + hierachyName);
			return null;
		}
	}

	public enum LogAuthor
	{
		None = -1,
		Save = 0,
		UI = 1,
		InGame = 2,
		NetHandler = 3,
	}

	public enum LoggerType
	{
		Log = 0,
		LogWarning = 1,
		LogError = 2,
	}
}
