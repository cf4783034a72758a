/*
 * Shows an animated reveal of gacha ticket rewards in a popup. OpenDirection copies the rewards,
 * mutes the BGM source and instantiates the background prefab. It then starts RunBg_01, which
 * fills one grid slot per reward and shows the Done button after two seconds. Until Done is
 * visible, both the Escape handling in Update and ClosePopup do nothing. ClosePopup then runs
 * ResultGambleDirection, which restores the BGM volume, destroys the background and closes the
 * popup. Reward slots are wrapped by GachaTicketRewardUI, which finds its widgets by child index,
 * so the prefab's child order is part of the contract.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace Creatures
{
	public class GachaTicketDirectionPopup : PopupBase 
	{
		/// <summary>
		/// One wrapper per filled slot, built in RunBg_01 in slot order, so entry i matches
		/// GachaTicketList[i]; cleared on every OpenDirection.
		/// </summary>
		List<GachaTicketRewardUI> _gachaticketRewardUIList = new List<GachaTicketRewardUI>();
		private GameObject _directionParent;
		private UIButton _done;
		
		/// <summary>
		/// Copy of the rewards passed to OpenDirection; RunBg_01 reads it to decide how many slots
		/// to fill and what each shows.
		/// </summary>
		public List<creatures.Response.Reward> GachaTicketList = new List<creatures.Response.Reward>();
		public GameObject gachaticketBg;
		private AudioSource _bgm_01;
		public AudioClip GachaTicket_result_01;
		private AudioSource _p_audio;	
		/// <summary>
		/// Instance of gachaticketBg created for one opening; its second child holds the reward
		/// slots, and ResultGambleDirection destroys it.
		/// </summary>
		GameObject _GachaTicketBg_01;
		
		Color _colFrom_01;
		Color _colTo_01;
		Color _colFrom_02;
		Color _colTo_02;
		ItemType _itemType;
		int _itemCount = 0;
		
		/// <summary>
		/// Keys passed to GetPart in OnInitialize to fetch the direction parent and the Done
		/// button.
		/// </summary>
		enum ChildParts
		{
			Direction = 1,
			Done = 2,
		}
		
		/// <summary>
		/// Done starts hidden, and its click is bound to ClosePopup; onClick is cleared first so
		/// repeated initialization does not stack handlers.
		/// </summary>
		public override void OnInitialize()
		{
			transform.GetComponent<BoxCollider>().enabled = true;
			
			_directionParent = GetPart<GameObject>(ChildParts.Direction);
			
			_done = GetPart<UIButton>(ChildParts.Done);
			_done.onClick.Clear();
			_done.gameObject.SetActive(false);

			_colFrom_01 = new Color (0f, 0f, 0f, 1f);
			_colTo_01 = new Color (0f, 0f, 0f, 0f);
			_colFrom_02 = new Color (1f, 1f, 1f, 1f);
			_colTo_02 = new Color (1f, 1f, 1f, 0f);

			EventDelegate.Add(_done.onClick, ClosePopup);
		}

		/// <summary>
		/// Escape only acts while Done is visible, and only in the Windows or macOS editor and on
		/// Android.
		/// </summary>
		void Update ()
		{
			if(!_done.gameObject.activeSelf)
			{
				return;
			}
			
			if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.Android)
			{
				if(Input.GetKeyDown(KeyCode.Escape)) 
				{
					PopupBase.CloseLastPopup();
				}
			}
		}
		
		/// <summary>
		/// Entry point for showing a result; call it instead of OpenPopup so the reward list, audio
		/// sources and background exist before RunBg_01 reads them.
		/// </summary>
		public void OpenDirection(List<creatures.Response.Reward> dataList, bool isOvelapped = true)
		{
			// Both lists are cleared so a reopened popup keeps no rewards or slot wrappers from
			// the previous opening.
			GachaTicketList.Clear();
			_gachaticketRewardUIList.Clear();
			GachaTicketList.AddRange(dataList);
			base.OpenPopup(isOvelapped);
			// Needs a scene object named BGM carrying an AudioSource; RunBg_01 mutes it and
			// ResultGambleDirection sets it back to 0.5.
			_bgm_01= GameObject.Find("BGM").gameObject.transform.GetComponent<AudioSource>();
			_p_audio = transform.GetComponent<AudioSource>();
			// Raised here and lowered in ResultGambleDirection, so it stays set for the whole
			// reveal.
			ContentsViewBase._backController.isNotBackKey = true;
			_GachaTicketBg_01 = NGUITools.AddChild(_directionParent, gachaticketBg);
			_done.gameObject.SetActive(false);
			// Started by name so that ClosePopup can stop it with StopCoroutine("RunBg_01"); Unity
			// stops only coroutines that were started with the string form.
			StartCoroutine("RunBg_01");
		}
		
		/// <summary>
		/// Builds a wrapper for each slot up to the reward count and hides the rest. Each reward's
		/// slot is filled according to its type, and Done is shown after a two-second pause. Every
		/// reward index needs a matching slot, so dataList must not hold more entries than the grid
		/// has children. For example, five slots and three rewards leave slots 3 and 4 hidden and
		/// three wrappers built.
		/// </summary>
		IEnumerator RunBg_01()
		{
			_done.gameObject.SetActive(false);
			_GachaTicketBg_01.transform.GetComponent<Animator>().Play("ani_GachaTicket_01");
			_bgm_01.volume = 0f;
			Util.SOUND.PlaySound(_p_audio, GachaTicket_result_01, true);
			// The slot grid is the second child of the instantiated background.
			Transform _creature_list = _GachaTicketBg_01.transform.GetChild(1);
			
			UIGrid uigrid = _creature_list.GetComponent<UIGrid>();
			
			List<Transform> creatureList = new List<Transform>();
			
			// Children are copied into a list first so the loop below works on a fixed snapshot of
			// the slots.
			for(int i = 0; i < _creature_list.childCount; ++i)
			{
				creatureList.Add(_creature_list.GetChild(i));
			}
			
			for(int i = 0; i < creatureList.Count; ++i)
			{
				if(i >= GachaTicketList.Count)
				{
					creatureList[i].gameObject.SetActive(false);
				}
				else
				{
					GachaTicketRewardUI cpgambleRewardUI = new GachaTicketRewardUI();
					cpgambleRewardUI.Initialize(creatureList[i]);
					_gachaticketRewardUIList.Add(cpgambleRewardUI);
				}
			}
			
			
			// The grid is turned on only after surplus slots are hidden and the used slots are
			// wrapped.
			uigrid.enabled = true;
			
			
			for (int i = 0; i < GachaTicketList.Count; ++i) 
			{
				// Rewards of type Creature or GachaTicket read reward.creature. Rewards of type
				// ItemGachaTicket or CreatureItem read reward.item. Any other type leaves its slot
				// as it is in the prefab.
				switch ((ItemType)GachaTicketList[i].type )
				{
				case ItemType.Creature:
				case ItemType.GachaTicket:
					int creatuer_rarity = TableCreature.GetRarity(GachaTicketList[i].creature.creature_data_id);
					int creature_grade = (int) TableCreature.GetGradeType(GachaTicketList[i].creature.creature_data_id);
					string creature_portraitatlasName = TableCreature.GetPotraitAtlasName(GachaTicketList[i].creature.creature_data_id); 
					string creature_portraitname = TableCreature.GetPortraitName(GachaTicketList[i].creature.creature_data_id); 
					string elemental = TableCreature.GetElemental(GachaTicketList[i].creature.creature_data_id).ToString().ToLower(); 

					_gachaticketRewardUIList[i]._type_creature.SetActive(true);
					_gachaticketRewardUIList[i]._type_item.SetActive(false);
					_gachaticketRewardUIList[i]._itemBtn.onClick.Clear();
					// NGUI binds this delegate by method name and fills its first parameter, so
					// renaming OpenCreaturePopup or changing its single CreatureData parameter
					// breaks the tap.
					EventDelegate del = new EventDelegate(this, "OpenCreaturePopup");
					del.parameters[0].value = new CreatureData(GachaTicketList[i].creature);
					EventDelegate.Add(_gachaticketRewardUIList[i]._itemBtn.onClick, del);
					
					// Each frame sprite is first switched to PortraitAtlas_01 with a base sprite,
					// so the sprite names set below resolve in that atlas.
					Util.ATLAS.ChangeAtlasWithSprite(_gachaticketRewardUIList[i]._creature_portrait, creature_portraitatlasName, creature_portraitname);
					_gachaticketRewardUIList[i]._creature_level.text = GachaTicketList[i].creature.level.ToString();
					Util.ATLAS.ChangeAtlasWithSprite(_gachaticketRewardUIList[i]._star.transform.GetComponent<UISprite>(), "PortraitAtlas_01", "img_portrait_star_normal_01");
					Util.ATLAS.ChangeAtlasWithSprite(_gachaticketRewardUIList[i]._maxstar.transform.GetComponent<UISprite>(), "PortraitAtlas_01", "img_portrait_maxstar_01");
					Util.ATLAS.ChangeAtlasWithSprite(_gachaticketRewardUIList[i]._portrait_fg.transform.GetComponent<UISprite>(), "PortraitAtlas_01", "img_portrait_fg_01");
					Util.ATLAS.ChangeAtlasWithSprite(_gachaticketRewardUIList[i]._portrait_bg.transform.GetComponent<UISprite>(), "PortraitAtlas_01", "img_portrait_bg_01");
					Util.ATLAS.ChangeAtlasWithSprite(_gachaticketRewardUIList[i]._portrait_type.transform.GetComponent<UISprite>(), "PortraitAtlas_01", "icon_portrait_type_fire");

					// Star sprite depends on rarity and transcendence level; the max-star name
					// pads the max rarity to two digits, so 5 gives img_portrait_maxstar_05.
					_gachaticketRewardUIList[i]._star.spriteName = Util.GameContents.GetFixedStarImgNameForPortrait(creatuer_rarity,GachaTicketList[i].creature.transcendence_level);
					_gachaticketRewardUIList[i]._maxstar.spriteName = string.Format("img_portrait_maxstar_{0:D2}", TableCreature.GetMaxRarity(GachaTicketList[i].creature.creature_data_id));
					_gachaticketRewardUIList[i]._portrait_fg.spriteName = Util.GameContents.GetEdgeImgNameForPortrait(creature_grade);
					_gachaticketRewardUIList[i]._portrait_bg.spriteName = Util.GameContents.GetBackgroundImgNameForPortrait(creature_grade);
					_gachaticketRewardUIList[i]._portrait_type.spriteName = Util.GameContents.GetElementalImgNameForPortrait(elemental);
				
					// Every reward is shown as a single unit.
					_gachaticketRewardUIList[i]._item_value.text = "x1";			
					// Each grade sets its own stone icon and border set. Grade 1 hides the effect
					// group, and grades 2, 3 and 4 enable it with _bgEff_01, _bgEff_02 and
					// _bgEff_03 respectively. For example, grade 3 gets
					// icon_creature_stone_unique_01, img_contents_border_03 and _bgEff_02. Any
					// other grade keeps the prefab's sprites.
					if(creature_grade == 1) 
					{
						_gachaticketRewardUIList[i]._stone_01.spriteName = "icon_creature_stone_normal_01";
						_gachaticketRewardUIList[i]._bg_01.spriteName = "img_contents_border_01";
						_gachaticketRewardUIList[i]._bg_02.spriteName = "img_illust_bg_01";
						_gachaticketRewardUIList[i]._bg_03.spriteName = "img_creaturepopup_01";
						_gachaticketRewardUIList[i]._portraitBgEffect.SetActive(false);
					}
					if(creature_grade == 2) 
					{
						_gachaticketRewardUIList[i]._stone_01.spriteName = "icon_creature_stone_hero_01";
						_gachaticketRewardUIList[i]._bg_01.spriteName = "img_contents_border_02";
						_gachaticketRewardUIList[i]._bg_02.spriteName = "img_illust_bg_02";
						_gachaticketRewardUIList[i]._bg_03.spriteName = "img_creaturepopup_02";
						_gachaticketRewardUIList[i]._portraitBgEffect.SetActive(true);
						_gachaticketRewardUIList[i]._bgEff_01.SetActive(true);
					}
					if(creature_grade == 3) 
					{
						_gachaticketRewardUIList[i]._stone_01.spriteName = "icon_creature_stone_unique_01";
						_gachaticketRewardUIList[i]._bg_01.spriteName = "img_contents_border_03";
						_gachaticketRewardUIList[i]._bg_02.spriteName = "img_illust_bg_03";
						_gachaticketRewardUIList[i]._bg_03.spriteName = "img_creaturepopup_03";
						_gachaticketRewardUIList[i]._portraitBgEffect.SetActive(true);
						_gachaticketRewardUIList[i]._bgEff_02.SetActive(true);
					}	
					if(creature_grade == 4) 
					{
						_gachaticketRewardUIList[i]._stone_01.spriteName = "icon_creature_stone_legend_01";
						_gachaticketRewardUIList[i]._bg_01.spriteName = "img_contents_border_04";
						_gachaticketRewardUIList[i]._bg_02.spriteName = "img_illust_bg_04";
						_gachaticketRewardUIList[i]._bg_03.spriteName = "img_creaturepopup_04";
						_gachaticketRewardUIList[i]._portraitBgEffect.SetActive(true);
						_gachaticketRewardUIList[i]._bgEff_03.SetActive(true);
					}				
					break;
					
				case  ItemType.ItemGachaTicket:
				case  ItemType.CreatureItem:
					int creatureitem_rarity = TableCreatureItem.GetItemRarity(GachaTicketList[i].item.item_data_id);
					int creatureitem_grade = (int) TableCreatureItem.GetItemGradeType(GachaTicketList[i].item.item_data_id);
					string creatureitem_portraitatlasName = TableCreatureItem.GetItemPotraitAtlasName(GachaTicketList[i].item.item_data_id); 
					string creatureitem_portraitname = TableCreatureItem.GetItemPotraitName(GachaTicketList[i].item.item_data_id); 
					string itemType= TableCreatureItem.GetItemType(GachaTicketList[i].item.item_data_id).ToString().ToLower(); 

					// Item rewards also use the creature-style portrait layout, filled from the
					// item tables.
					_gachaticketRewardUIList[i]._type_creature.SetActive(true);
					_gachaticketRewardUIList[i]._type_item.SetActive(false);
					_gachaticketRewardUIList[i]._itemBtn.onClick.Clear();
					// Bound by name to OpenItemPopup with an ItemData argument, in the same way as
					// the creature case.
					EventDelegate delete = new EventDelegate(this, "OpenItemPopup");
					delete.parameters[0].value = new ItemData (GachaTicketList[i].item);
					EventDelegate.Add(_gachaticketRewardUIList[i]._itemBtn.onClick, delete);
					
					Util.ATLAS.ChangeAtlasWithSprite(_gachaticketRewardUIList[i]._creature_portrait, creatureitem_portraitatlasName, creatureitem_portraitname);
					_gachaticketRewardUIList[i]._creature_level.text = GachaTicketList[i].item.level.ToString();
					// Same atlas-then-sprite sequence as for creatures, but on
					// ItemPortraitAtlas_01.
					Util.ATLAS.ChangeAtlasWithSprite(_gachaticketRewardUIList[i]._star.transform.GetComponent<UISprite>(), "ItemPortraitAtlas_01", "img_portrait_star_normal_01");
					Util.ATLAS.ChangeAtlasWithSprite(_gachaticketRewardUIList[i]._maxstar.transform.GetComponent<UISprite>(), "ItemPortraitAtlas_01", "img_portrait_maxstar_01");
					Util.ATLAS.ChangeAtlasWithSprite(_gachaticketRewardUIList[i]._portrait_fg.transform.GetComponent<UISprite>(), "ItemPortraitAtlas_01", "img_portrait_fg_01");
					Util.ATLAS.ChangeAtlasWithSprite(_gachaticketRewardUIList[i]._portrait_bg.transform.GetComponent<UISprite>(), "ItemPortraitAtlas_01", "img_portrait_bg_01");
					Util.ATLAS.ChangeAtlasWithSprite(_gachaticketRewardUIList[i]._portrait_type.transform.GetComponent<UISprite>(), "ItemPortraitAtlas_01", "icon_portrait_type_weapon");
					// Items have no transcendence, so 0 is passed; the item type string takes the
					// place of the creature's elemental for the type icon.
					_gachaticketRewardUIList[i]._star.spriteName = Util.GameContents.GetFixedStarImgNameForPortrait(creatureitem_rarity,0);
					_gachaticketRewardUIList[i]._maxstar.spriteName = string.Format("img_portrait_maxstar_{0:D2}", TableCreatureItem.GetMaxRarity(GachaTicketList[i].item.item_data_id));
					_gachaticketRewardUIList[i]._portrait_fg.spriteName = Util.GameContents.GetEdgeImgNameForPortrait(creatureitem_grade);
					_gachaticketRewardUIList[i]._portrait_bg.spriteName = Util.GameContents.GetBackgroundImgNameForPortrait(creatureitem_grade);
					_gachaticketRewardUIList[i]._portrait_type.spriteName = Util.GameContents.GetElementalImgNameForPortrait(itemType);

					_gachaticketRewardUIList[i]._item_value.text = "x1";
					
					// Grades 1 to 4 map to the same borders and effects as creatures, with item
					// stone icons instead.
					if(creatureitem_grade == 1) 
					{
						_gachaticketRewardUIList[i]._stone_01.spriteName = "icon_item_stone_normal_01";
						_gachaticketRewardUIList[i]._bg_01.spriteName = "img_contents_border_01";
						_gachaticketRewardUIList[i]._bg_02.spriteName = "img_illust_bg_01";
						_gachaticketRewardUIList[i]._bg_03.spriteName = "img_creaturepopup_01";
						_gachaticketRewardUIList[i]._portraitBgEffect.SetActive(false);
					}
					if(creatureitem_grade == 2) 
					{
						_gachaticketRewardUIList[i]._stone_01.spriteName = "icon_item_stone_hero_01";
						_gachaticketRewardUIList[i]._bg_01.spriteName = "img_contents_border_02";
						_gachaticketRewardUIList[i]._bg_02.spriteName = "img_illust_bg_02";
						_gachaticketRewardUIList[i]._bg_03.spriteName = "img_creaturepopup_02";
						_gachaticketRewardUIList[i]._portraitBgEffect.SetActive(true);
						_gachaticketRewardUIList[i]._bgEff_01.SetActive(true);
					}
					if(creatureitem_grade == 3) 
					{
						_gachaticketRewardUIList[i]._stone_01.spriteName = "icon_item_stone_unique_01";
						_gachaticketRewardUIList[i]._bg_01.spriteName = "img_contents_border_03";
						_gachaticketRewardUIList[i]._bg_02.spriteName = "img_illust_bg_03";
						_gachaticketRewardUIList[i]._bg_03.spriteName = "img_creaturepopup_03";
						_gachaticketRewardUIList[i]._portraitBgEffect.SetActive(true);
						_gachaticketRewardUIList[i]._bgEff_02.SetActive(true);
					}	
					if(creatureitem_grade == 4) 
					{
						_gachaticketRewardUIList[i]._stone_01.spriteName = "icon_item_stone_legend_01";
						_gachaticketRewardUIList[i]._bg_01.spriteName = "img_contents_border_04";
						_gachaticketRewardUIList[i]._bg_02.spriteName = "img_illust_bg_04";
						_gachaticketRewardUIList[i]._bg_03.spriteName = "img_creaturepopup_04";
						_gachaticketRewardUIList[i]._portraitBgEffect.SetActive(true);
						_gachaticketRewardUIList[i]._bgEff_03.SetActive(true);
					}
					
					break;
				}
			}
			// During this pause Done stays hidden, so neither the button nor Escape can close the
			// popup.
			yield return new WaitForSeconds(2f);
			_done.gameObject.SetActive(true);
		}
				
		/// <summary>
		/// Target of the slot button delegates for creature rewards; opens the creature popup in
		/// its info-only layout.
		/// </summary>
		void OpenCreaturePopup (CreatureData data)
		{
			CreaturePopup popup = PopupBase.GetPopup( PopupUINo.CreaturePopup ).GetComponent<CreaturePopup>(); 
			popup.OpenPopup(data, CreaturePopupStyle.LAYOUT_INFO_NOGETINFO);
		}
		/// <summary>
		/// Target of the slot button delegates for item rewards; opens the item popup with simple
		/// info.
		/// </summary>
		void OpenItemPopup (ItemData data)
		{
			ItemPopup popup = PopupBase.GetPopup( PopupUINo.ItemPopup ).GetComponent<ItemPopup>(); 
			popup.OpenPopup(data, true, ItemPopupStyle.INFO_NOGETINFO,ITEMPOPUP_SIMPLEINFO_TYPE.INFO);
		}
		
		/// <summary>
		/// Runs when Done is clicked and ignores calls while Done is hidden. Instead of closing at
		/// once, it stops the reveal and hands over to ResultGambleDirection, which finishes the
		/// close.
		/// </summary>
		public override void ClosePopup()
		{
			if(!_done.gameObject.activeSelf)
				return;
			
			StopCoroutine("RunBg_01");
			StartCoroutine("ResultGambleDirection");
		}

		IEnumerator ResultGambleDirection()
		{
			// Done is hidden first, so a second click fails the guard in ClosePopup and cannot
			// start this coroutine twice.
			_done.gameObject.SetActive(false);

			_bgm_01.volume = 0.5f;
			// Destroying the background also removes every reward slot under it; the wrappers in
			// _gachaticketRewardUIList are dropped at the next OpenDirection.
			Destroy(_GachaTicketBg_01);
			// The back key is restored and base.ClosePopup runs one tenth of a second after the
			// background is removed.
			yield return new WaitForSeconds(0.1f);

			ContentsViewBase._backController.isNotBackKey = false;
			base.ClosePopup();
		}
		
		/// <summary>
		/// Holds the widgets of one reward slot. Initialize finds them by fixed child positions.
		/// The slot's child 0 is the stone and child 1 is the item icon. The icon's children are,
		/// in order: the background group, the creature layout, the item layout, the effect group
		/// and the count label. The creature layout holds the portrait, level, star, max star, new
		/// marker, frame, back and type widgets at children 0 to 7. Reordering children in the
		/// prefab changes which widget each field gets.
		/// </summary>
		private class GachaTicketRewardUI
		{
			public GameObject _item_icon;
			
			public GameObject _type_creature;
			public GameObject _type_item;
			public GameObject _portraitBgEffect;
			public GameObject _bgEff_01;
			public GameObject _bgEff_02;
			public GameObject _bgEff_03;
			public GameObject _new;
			public UIButton _itemBtn;
			public UISprite _stone_01;
			public UISprite _bg_01;
			public UISprite _bg_02;
			public UISprite _bg_03;
			public UISprite _item_sprite;
			public UISprite _creature_portrait;
			public UISprite _star;
			public UISprite _maxstar;
			public UISprite _portrait_fg;
			public UISprite _portrait_bg;
			public UISprite _portrait_type;
			
			public UILabel _item_value;
			public UILabel _creature_level;
			
			
			public void Initialize(Transform parent)
			{
				_item_icon = parent.transform.GetChild(1).gameObject;	
				
				_type_creature = _item_icon.transform.GetChild(1).gameObject;	
				_type_item = _item_icon.transform.GetChild(2).gameObject;	
				
				_portraitBgEffect = _item_icon.transform.GetChild(3).gameObject;	
				_bgEff_01 = _portraitBgEffect.transform.GetChild(0).gameObject;	
				_bgEff_02 = _portraitBgEffect.transform.GetChild(1).gameObject;	
				_bgEff_03 = _portraitBgEffect.transform.GetChild(2).gameObject;	
				
				_new = _type_creature.transform.GetChild(4).gameObject;
				_itemBtn = _item_icon.GetComponent<UIButton>();	
				
				_stone_01 = parent.transform.GetChild(0).transform.transform.GetComponent<UISprite>();	
				_bg_01 = _item_icon.transform.GetChild(0).transform.GetChild(0).GetComponent<UISprite>();	
				_bg_02 = _item_icon.transform.GetChild(0).transform.GetChild(1).GetComponent<UISprite>();	
				_bg_03 = _item_icon.transform.GetChild(0).transform.GetChild(2).GetComponent<UISprite>();	

				_item_sprite = _type_item.transform.GetChild(0).transform.transform.GetComponent<UISprite>();	
				_creature_portrait = _type_creature.transform.GetChild(0).transform.transform.GetComponent<UISprite>();	
				_star = _type_creature.transform.GetChild(2).transform.transform.GetComponent<UISprite>();	
				_maxstar = _type_creature.transform.GetChild(3).transform.transform.GetComponent<UISprite>();			
				_portrait_fg = _type_creature.transform.GetChild(5).transform.transform.GetComponent<UISprite>();	
				_portrait_bg = _type_creature.transform.GetChild(6).transform.transform.GetComponent<UISprite>();	
				_portrait_type = _type_creature.transform.GetChild(7).transform.transform.GetComponent<UISprite>();			
				_item_value = _item_icon.transform.GetChild(4).transform.transform.GetComponent<UILabel>();	
				_creature_level = _type_creature.transform.GetChild(1).transform.transform.GetComponent<UILabel>();
			}

		}
		
	}
}
