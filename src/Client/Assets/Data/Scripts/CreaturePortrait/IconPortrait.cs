/*
 * Drives a small creature portrait slot built on PortraitBase. InitSlot binds each child part by
 * its Parts key, OnResetSlot returns the parts to a blank look, OnSetPortrait fills them from a
 * CreatureData and its table entry, and OnChangeState adds empty, equipped, checked or requesting
 * marks. Callers fill the slot through the SetPortraitFrom… methods. These build or look up a
 * CreatureData, pass it to SetPortrait, and can bind a tap callback that opens the creature popup.
 * The part fields are bound once in InitSlot, which Awake calls, and the other methods rely on
 * those bindings.
 */
using UnityEngine;

namespace Creatures
{
    /// <summary>
    /// 小さいポートレートのクラス
    /// </summary>
    public sealed class IconPortrait : PortraitBase
    {
        /// <summary>
        /// 各Partsのインデックスを定義
        /// </summary>
        public enum Parts
        {
            /// <summary>
            /// Each value is a key into the inherited _parts collection. Keys not listed here, such
            /// as 0, 1 and 18, are never read by this class.
            /// </summary>
            Type = 2,
            RarityFg = 3,
            Level = 4,
            RarityStar = 5,
            StateLabelImage = 6,
            SelectedEffect = 7,
            Reinforce = 8,
            NewCreature = 9,
            MaxLevelCreature = 10,
            LockIcon = 11,

            /// <summary>
            /// InitSlot binds EmptyLabel, MaxRarity, StateLabel and DeckLabel, as well as
            /// TranscendenceLevel, only when the prefab has them. Otherwise the matching field
            /// stays null.
            /// </summary>
            EmptyLabel = 12,
            MaxRarity = 13,
            StateLabel = 14,
            DeckLabel = 15,

            TranscendenceLevel = 16,

            DisabledSprite = 17,

            RarityBg = 19,
        }

        private bool _isMaxLevelIcon = false;
        /// <summary>
        /// MaxLevelアイコン表示判定取得
        /// </summary>
        public bool isMaxLevelIcon {
            get { return _isMaxLevelIcon; }
            set { _isMaxLevelIcon = value; }
        }

        // Backing storage
        private UILabel _level;
        /// <summary>
        /// _transcendenceLevel, _empty, _maxRarity, _stateLabel and _deckLabel may stay null after
        /// InitSlot. The other part fields are read by direct key and are expected to be set.
        /// </summary>
        private UILabel _transcendenceLevel;
        private UISprite _type;
        private UISprite _rarity;
        private UISprite _rarityFg;
        private UISprite _rairtyBg;
        private UISprite _stateLabelImage;
        private UILabel _reinforce;
        private GameObject _newEffect;
        private GameObject _maxLevelIcon;
        private GameObject _lockIcon;
        private GameObject _empty;
        private UISprite _maxRarity;
        private UISprite _disabledSprite;
        private UILabel _stateLabel;
        private UILabel _deckLabel;


        /// <summary> デッキラベル </summary>
        public UILabel deckLabel {
            // Returns null when the prefab has no DeckLabel part. This class only clears and hides
            // it, and never writes other text to it.
            get { return _deckLabel; }
        }

        /// <summary>
        /// ４桁のレベルラベルのゲッターとセッター
        /// </summary>
        public UILabel level
        {
            get { return _level; }
            set { _level = value; }
        }

        /// <summary>
        /// 初期化
        /// </summary>
        private void Awake()
        {
            // Binds the parts as soon as the object wakes, so later calls find the fields set.
            // Code that runs before Awake can call InitSlot itself.
            InitSlot();
        }

        /// <summary>
        /// スロットの初期化
        /// </summary>
        public override void InitSlot()
        {
            // Returns early once _isInitialize is true. A second call, such as Awake after an
            // explicit call, then neither rebinds nor resets the slot.
            if (_isInitialize)
            {
                return;
            }
            base.InitSlot();

            // Parts read by direct indexing must exist in _parts: Level, Type, the three rarity
            // sprites, StateLabelImage, Reinforce, the New, MaxLevel and Lock objects, and
            // DisabledSprite. Only the ContainsKey-guarded parts are optional.
            _level = _parts[(int)Parts.Level].GetComponent<UILabel>();

            if (_parts.ContainsKey((int)Parts.TranscendenceLevel))
            {
                _transcendenceLevel = _parts[(int)Parts.TranscendenceLevel].GetComponent<UILabel>();
            }

            _type = _parts[(int)Parts.Type].GetComponent<UISprite>();
            _rarity = _parts[(int)Parts.RarityStar].GetComponent<UISprite>();
            _rarityFg = _parts[(int)Parts.RarityFg].GetComponent<UISprite>();
            _rairtyBg = _parts[(int)Parts.RarityBg].GetComponent<UISprite>();
            _stateLabelImage = _parts[(int)Parts.StateLabelImage].GetComponent<UISprite>();
            _reinforce = _parts[(int)Parts.Reinforce].GetComponent<UILabel>();
            _newEffect = _parts[(int)Parts.NewCreature];
            _maxLevelIcon = _parts[(int)Parts.MaxLevelCreature];
            _lockIcon = _parts[(int)Parts.LockIcon];

            if (_parts.ContainsKey((int)Parts.EmptyLabel))
            {
                _empty = _parts[(int)Parts.EmptyLabel];
            }
            if (_parts.ContainsKey((int)Parts.MaxRarity))
            {
                _maxRarity = _parts[(int)Parts.MaxRarity].GetComponent<UISprite>();
            }
            if (_parts.ContainsKey((int)Parts.StateLabel))
            {
                _stateLabel = _parts[(int)Parts.StateLabel].GetComponent<UILabel>();
            }
            if (_parts.ContainsKey((int)Parts.DeckLabel))
            {
                _deckLabel = _parts[(int)Parts.DeckLabel].GetComponent<UILabel> ();
            }
            _disabledSprite = _parts[(int)Parts.DisabledSprite].GetComponent<UISprite>();

            // ResetSlot must come after every binding, because OnResetSlot dereferences the
            // required fields without null checks.
            ResetSlot();

            // ImageTextのアトラスを変更
            Util.ATLAS.ChangeImageTextAtlas( _stateLabelImage, "Laubched_ImageText_PVP", "img_contents_portrait_request" );
            Util.ATLAS.ChangeImageTextAtlas( _selectedEffect, "Laubched_ImageText_PVP", "img_contents_portrait_selected" );
            // The New object may have no UISprite, so its atlas is changed only when one is found.
            UISprite newSprte = _newEffect.GetComponent<UISprite>(); if( newSprte != null ) {
                Util.ATLAS.ChangeImageTextAtlas( newSprte, "Laubched_ImageText_PVP", "img_contents_portrait_new" );
            }
        }

        /// <summary>
        /// 各Partsの初期化
        /// </summary>
        protected override void OnResetSlot()
        {
            // Deselects the slot and blanks every part. Labels are cleared, and sprites are
            // pointed back at default entries in PortraitAtlas_01 and hidden. The empty-slot
            // portrait and the EmptyLabel are left visible.
            SelectSlot(false);
            _level.text = string.Empty;
            if (null != _transcendenceLevel)
            {
                _transcendenceLevel.text = string.Empty;
                _transcendenceLevel.gameObject.SetActive(false);
            }

            Util.ATLAS.ChangeAtlasWithSprite(_slotSprite, "PortraitAtlas_01", "img_contents_portrait_empty");

            if (null != _empty)
            {
                _empty.gameObject.SetActive(true);
            }
            if (null != _maxRarity)
            {
                // The max-star sprite gets a default name and is hidden. OnSetPortrait later shows
                // it with the creature's own count.
                Util.ATLAS.ChangeAtlasWithSprite(_maxRarity, "PortraitAtlas_01", "img_portrait_maxstar_01");
                _maxRarity.gameObject.SetActive(false);
            }

            Util.ATLAS.ChangeAtlasWithSprite(_type, "PortraitAtlas_01", "icon_portrait_type_dark");
            Util.ATLAS.ChangeAtlasWithSprite(_rarity, "PortraitAtlas_01", "img_portrait_star_normal_01");
            Util.ATLAS.ChangeAtlasWithSprite(_rarityFg, "PortraitAtlas_01", "img_portrait_fg_01");
            Util.ATLAS.ChangeAtlasWithSprite(_rairtyBg, "PortraitAtlas_01", "img_portrait_bg_01");

            _reinforce.text = string.Empty;

            _stateLabelImage.gameObject.SetActive(false);
            _selectedEffect.gameObject.SetActive(false);
            _type.gameObject.SetActive(false);
            _rarity.gameObject.SetActive(false);
            _rarityFg.gameObject.SetActive(false);
            _rairtyBg.gameObject.SetActive(false);
            _reinforce.gameObject.SetActive(false);
            _newEffect.SetActive(false);
            _maxLevelIcon.gameObject.SetActive(false);
            _lockIcon.SetActive(false);
            _disabledSprite.gameObject.SetActive(false);

            if (null != _deckLabel) _deckLabel.text = string.Empty;
            if (null != _stateLabel) _stateLabel.text = string.Empty;
        }

        /// <summary>
        /// モンスターの基本情報からポートレートを更新
        /// </summary>
        /// <param name="tableIndex"> モンスターの基本情報インデックス </param>
        /// <param name="level"> モンスターのレベル </param>
        public CreatureData SetPortraitFromTableIndex(int tableIndex, int level = -1)
        {
            // A table index below 1, such as 0 or a negative value, means no creature. The slot
            // switches to Empty and the method returns null, so callers must handle a null result.
            if (1 > tableIndex)
            {
                ChangeState(PortraitState.Empty);
                return null;
            }

            // Builds a display-only CreatureData from the table index and the given level. The
            // level label is forced visible afterwards only when the resulting level is positive.
            CreatureData creature = new CreatureData(-1, tableIndex, level);

            SetPortrait(creature);
            if (0 < creature.level)
            {
                _level.gameObject.SetActive(true);
            }

            return creature;
        }

        /// <summary>
        /// Shows data when it is not null and otherwise leaves the current look. It then either
        /// binds a tap callback that opens the creature popup or clears the callback. EventDelegate
        /// finds OpenCreaturePopup by name, and parameters[0] and [1] map in order to its data and
        /// style arguments. Renaming or reordering that method therefore breaks the binding with no
        /// compile error. A null data is still bound and reaches the popup as null.
        /// </summary>
        public void SetPortraitFromCreatureData( CreatureData data, bool isSetCreaturePopupOpen = false, CreaturePopupStyle style = CreaturePopupStyle.LAYOUT_INFO ) {
            if ( data != null ) {
                SetPortrait( data );
            }
            if ( isSetCreaturePopupOpen ) {
                SetSlotCallFunc( null );
                var ed = new EventDelegate( this, "OpenCreaturePopup" );
                ed.parameters[ 0 ].value = data;
                ed.parameters[ 1 ].value = style;
                SetSlotCallFunc( ed );
            } else {
                SetSlotCallFunc( null );
            }
        }

        /// <summary>
        /// Follows the same flow as SetPortraitFromCreatureData, but first looks the creature up by
        /// ID in the StorageUser singleton. When nothing matches, the portrait is unchanged and a
        /// requested popup callback carries null.
        /// </summary>
        public void SetPortraitFromCreatureID( int creatureId, bool isSetCreaturePopupOpen = false, CreaturePopupStyle style = CreaturePopupStyle.LAYOUT_INFO ) {
            CreatureData data = GSingleton<StorageUser>.instance.GetCreatureDataAsNo( creatureId );
            if ( data != null ) {
                SetPortrait( data );
            }
            if ( isSetCreaturePopupOpen ) {
                SetSlotCallFunc( null );
                var ed = new EventDelegate( this, "OpenCreaturePopup" );
                ed.parameters[ 0 ].value = data;
                ed.parameters[ 1 ].value = style;
                SetSlotCallFunc( ed );
            } else {
                SetSlotCallFunc( null );
            }
        }

        /// <summary>
        /// This overload binds the popup by table index instead. The delegate targets
        /// OpenCreatureIndexPopup by name with the index as its single parameter, so the popup
        /// shows plain table data. A call like SetPortraitFromTableIndex(5, true) picks this
        /// overload, while SetPortraitFromTableIndex(5, 10) picks the one above.
        /// </summary>
        public CreatureData SetPortraitFromTableIndex(int tableIndex, bool isSetCreaturePopupOpen, int level = -1)
        {
            if (1 > tableIndex)
            {
                ChangeState(PortraitState.Empty);
                return null;
            }

            CreatureData creature = new CreatureData(-1, tableIndex, level);

            SetPortrait(creature);
            if (0 < creature.level)
            {
                _level.gameObject.SetActive(true);
            }
            if (isSetCreaturePopupOpen)
            {
                SetSlotCallFunc(null);
                EventDelegate ed = new EventDelegate(this, "OpenCreatureIndexPopup");
                ed.parameters[ 0 ].value = tableIndex;
                SetSlotCallFunc(ed);
            }
            else
            {
                SetSlotCallFunc(null);
            }

            return creature;
        }

        /// <summary>
        /// (必須実装) 各Partsの設定
        /// </summary>
        /// <param name="data"> キャラのデータ </param>
        protected override PortraitBase OnSetPortrait(CreatureData data)
        {
            // A null data leaves every part as it was and still returns this.
            if (data == null)
            {
                return this;
            }

            // Core parts are shown and overlays hidden first. A slot reused from another creature
            // therefore loses its old state marks and reinforce number.
            _level.gameObject.SetActive(true);
            _type.gameObject.SetActive(true);
            _rarity.gameObject.SetActive(true);
            _rarityFg.gameObject.SetActive(true);
            _rairtyBg.gameObject.SetActive(true);

            _stateLabelImage.gameObject.SetActive(false);
            _reinforce.gameObject.SetActive(false);
            if (null != _stateLabel) _stateLabel.gameObject.SetActive(false);
            if (null != _deckLabel) _deckLabel.gameObject.SetActive(false);
            _disabledSprite.gameObject.SetActive(false);


            string atlasName = TableCreature.GetPotraitAtlasName(data.tableIndex);
            string portraitName = TableCreature.GetPortraitName(data.tableIndex);

            Util.ATLAS.ChangeAtlasWithSprite(_slotSprite, atlasName, portraitName);
            if (null != _empty)
            {
                _empty.gameObject.SetActive(false);
            }
            int rarity = TableCreature.GetRarity(data.tableIndex);

            if (null != _transcendenceLevel)
            {
                _transcendenceLevel.gameObject.SetActive(false);
            }

            // Level text is chosen by priority. With a transcendence level above 0, the number
            // goes to the separate transcendence label and the normal label is hidden; without
            // that label, no level shows. Otherwise transcendenceLevel is 0 or less. With a table
            // max of 40 and transcendence 0, level 40 or more shows the localized Max in the max
            // color, 0 or below hides the label, and 25 shows "25".
            if (data.transcendenceLevel > 0)
            {
                _level.gameObject.SetActive(false);

                if (null != _transcendenceLevel)
                {
                    _transcendenceLevel.gameObject.SetActive(true);
                    _transcendenceLevel.text = data.level.ToString();
                }
            }
            else
            if (data.level >= TableCreature.GetMaxLevel(data.tableIndex) + data.transcendenceLevel)
            {
                _level.text = Localization.Get("Max");
                _level.color = UIDirectionHandler.GetPortraitMaxLevelColor();
            }
            else if (data.level <= 0)
            {
                _level.gameObject.SetActive(false);
                _level.color = UIDirectionHandler.GetPortraitLevelColor();
            }
            else
            {
                _level.text = data.level.ToString();
                _level.color = UIDirectionHandler.GetPortraitLevelColor();
            }

            int curRarity = TableCreature.GetRarity(data.tableIndex);
            // The element, star count, grade type and transcendence level select sprite names
            // through helpers. The element's enum name is lower-cased before lookup.
            int gradeType = (int)TableCreature.GetGradeType(data.tableIndex);
            string curElemental = TableCreature.GetElemental(data.tableIndex).ToString().ToLower();

            _type.spriteName = Util.GameContents.GetElementalImgNameForPortrait(curElemental);
            _rarity.spriteName = Util.GameContents.GetFixedStarImgNameForPortrait(curRarity, data.transcendenceLevel);
            _rarityFg.spriteName = Util.GameContents.GetEdgeImgNameForPortrait(gradeType);
            _rairtyBg.spriteName = Util.GameContents.GetBackgroundImgNameForPortrait(gradeType);

            if (null != _maxRarity)
            {
                _maxRarity.gameObject.SetActive(true);
                // D2 pads the max rarity to two digits, so a max of 5 gives
                // img_portrait_maxstar_05.
                _maxRarity.spriteName = string.Format("img_portrait_maxstar_{0:D2}", TableCreature.GetMaxRarity(data.tableIndex));
            }

            // spriteName is set again only when the table gives a portrait name. With none, the
            // slot keeps what the atlas change above left.
            if (string.IsNullOrEmpty(portraitName))
            {
                portraitName = "img_contents_portrait_none";
            }
            else
            {
                _slotSprite.spriteName = portraitName;
            }

            if (0 < data.plusLevel)
            {
                _reinforce.gameObject.SetActive(true);
                // Concatenating with string.Empty turns the plus level into text, so 3 shows as
                // "3".
                _reinforce.text = string.Empty + data.plusLevel;
            }
            else
            {
                _reinforce.gameObject.SetActive(false);
            }

            _lockIcon.SetActive(data.isLock);

            // Finishes in Normal, so OnChangeState resets the tint and state image without hiding
            // the parts just filled.
            ChangeState(PortraitState.Normal);

            return this;
        }

        /// <summary>
        /// ポートレートを有効にするか
        /// </summary>
        /// <param name="isEnable"> 判定（true→表示 / false→表示無） </param>
        public void EnablePortrait( bool isEnable )
        {
            // Disabling also deselects the slot. The disabled overlay shows when isEnable is false
            // and hides when it is true.
            SelectSlot( false );

            _disabledSprite.gameObject.SetActive( !isEnable );
        }

        /// <summary>
        /// レベルを有効にするか
        /// </summary>
        /// <param name="isEnable"> 判定（true→表示 / false→表示無） </param>
        public void EnableLevel(bool isEnable)
        {
            _level.gameObject.SetActive(isEnable);
        }

        /// <summary>
        /// MaxLevelアイコンの表示
        /// </summary>
        /// <param name="isEnable"> 判定（true→表示 / false→表示無） </param>
        public void EnableMaxLevelIcon(bool isEnable)
        {
            // Only this method and OnResetSlot change this object's visibility. The isMaxLevelIcon
            // property has no effect on it.
            _maxLevelIcon.SetActive(isEnable);
        }

        /// <summary>
        /// Newアイコンの表示
        /// </summary>
        /// <param name="isEnable"> 判定（true→表示 / false→表示無） </param>
        public void EnableNewIcon(bool isEnable)
        {
            _newEffect.SetActive(isEnable);
        }

        /// <summary>
        /// Lockアイコンの表示
        /// </summary>
        /// <param name="isEnable"> 判定（true→表示 / false→表示無） </param>
        public void EnableLockIcon(bool isEnable)
        {
            _lockIcon.SetActive(isEnable);
        }

        /// <summary>
        /// ＋Plusレベルの表示
        /// </summary>
        /// <param name="isEnable"> 判定（true→表示 / false→表示無） </param>
        public void EnableReinforceLevel(bool isEnable)
        {
            _reinforce.gameObject.SetActive(isEnable);
        }

        /// <summary>
        /// (必須実装) オーバーライド可能なStateを変更させる。
        /// </summary>
        /// <param name="newState"></param>
        protected override void OnChangeState(PortraitState newState)
        {
            // Each state change first restores a white tint, the none state image and a hidden
            // EmptyLabel. Each case then adds only what it needs, so Normal keeps just these
            // defaults.
            _slotSprite.color = Color.white;
            _stateLabelImage.spriteName = "img_contents_portrait_none";
            if (null != _empty)
            {
                _empty.gameObject.SetActive(false);
            }

            switch (newState)
            {
                case PortraitState.Empty:
                case PortraitState.Unknown:
                    // Empty and Unknown show the empty sprite and hide the creature-specific
                    // marks. Type, frame, background, reinforce and disabled parts are not touched
                    // here.
                    _slotSprite.spriteName = "img_contents_portrait_empty";
                    if (null != _empty)
                    {
                        _empty.gameObject.SetActive(true);
                    }

                    _rarity.gameObject.SetActive(false);
                    if (null != _maxRarity)
                    {
                        _maxRarity.gameObject.SetActive(false);
                    }
                    _level.gameObject.SetActive(false);
                    _stateLabelImage.gameObject.SetActive(false);
                    _selectedEffect.gameObject.SetActive(false);
                    _lockIcon.SetActive(false);
                    if (null != _stateLabel) _stateLabel.gameObject.SetActive(false);
                    if (null != _deckLabel) _deckLabel.gameObject.SetActive(false);
                    break;
                case PortraitState.Normal:
                    break;
                case PortraitState.Equipped:
                    // Equipped and Upgrade write localized text to _stateLabel, which comes from
                    // the optional StateLabel part. Portraits put into these states need that
                    // part, while Checked changes only the image.
                    _stateLabelImage.gameObject.SetActive(true);
                    _stateLabelImage.spriteName = "img_contents_portrait_equip";
                    _stateLabel.text = Localization.Get("Equip");
                    _stateLabel.gameObject.SetActive(true);
                    break;
                case PortraitState.Checked:
                    _stateLabelImage.gameObject.SetActive(true);
                    _stateLabelImage.spriteName = "img_contents_portrait_check";
                    break;
                case PortraitState.Upgrade:
                    _stateLabelImage.gameObject.SetActive(true);
                    _stateLabelImage.spriteName = "img_contents_portrait_request";
                    _stateLabel.text = Localization.Get("Requesting");
                    _stateLabel.gameObject.SetActive(true);
                    break;
            }
        }

        /// <summary>
        /// Sets the state image tint. OnChangeState does not reset this color, unlike the slot
        /// sprite's color.
        /// </summary>
        public void SetStateLabelImageColor(Color color )
        {
            _stateLabelImage.color = color;
        }

        /// <summary>
        /// Reached through the delegate bound by name in the index overload. It builds a
        /// CreatureData from -1 and the index only, and always opens in LAYOUT_INFO style.
        /// </summary>
        private void OpenCreatureIndexPopup(int tableIndex)
        {
            var popup = (CreaturePopup)PopupBase.GetPopup(PopupUINo.CreaturePopup);
            popup.OpenPopup(new CreatureData(-1, tableIndex), CreaturePopupStyle.LAYOUT_INFO);
        }

        /// <summary>
        /// クリーチャーのデータを元にポップアップを開く
        /// </summary>
        private void OpenCreaturePopup(CreatureData data, CreaturePopupStyle style)
        {
            // The GetPopup result is cast to CreaturePopup. Data and style arrive from the
            // delegate parameters bound in the SetPortraitFrom… methods.
            var popup = (CreaturePopup)PopupBase.GetPopup(PopupUINo.CreaturePopup);
            popup.OpenPopup(data, style);
        }
    }
}
