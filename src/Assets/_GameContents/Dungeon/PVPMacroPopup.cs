/*
 * Builds a chat-macro picker with two pages, text macros and animated sprites, that two toggles
 * switch between. OnInitialize numbers the buttons of both lists with one running PvpMacroChatType
 * counter: text buttons come first and sprite buttons continue where they stop. It binds each
 * button to SendChatMacro with its own value. Picking a button sends the macro number to the
 * server, shows the player's macro box and closes the popup, and closing also re-enables the
 * player's skill-ready icon. The two initialize flags make the first onChange of each toggle do
 * nothing.
 */
using UnityEngine;
using System.Collections.Generic;
using creatures;

namespace Creatures
{
    public class PvPMacroPopup : PopupBase
    {
        #region Enums
        /// <summary>
        /// The integer keys GetPart uses to find the popup's children, starting at 1.
        /// </summary>
        private enum Parts
        {
            MacroList = 1,
            SpriteList,
            SelectMacroButton,
            SelectSpriteButton,
        }
        #endregion // Enums

        /// <summary>
        /// Records the page last shown; the code here writes it but does not read it.
        /// </summary>
        private enum OpenState
        {
            OpenMacro = 0,
            OpenSprite
        }
        #region Variables
        GameObject _macroListGObject;
        GameObject _spriteListGObject;

        UIToggle _selectMacroToggle;
        UIToggle _selectSpriteToggle;

        // 토글 초기화 진행중 open close가 진행되므로 해당 토글만 강제로 제어한다.
        bool    _initializeMacroToggle;
        /// <summary>
        /// Both flags start false, and each is set by the first call to its toggle's handler.
        /// </summary>
        bool    _initializeSpriteToggle;

        OpenState   _openState;
        #endregion
        #region Public APIs
        public override void OnInitialize()
        {
            _macroListGObject = GetPart<GameObject>(Parts.MacroList);
            Dictionary<int, UIButton> chatMacroList = UI.GetUIChildList<UIButton>(_macroListGObject);
            // Macro numbers follow the order in which this dictionary enumerates its buttons.
            Dictionary<int, UIButton>.Enumerator enumerator = chatMacroList.GetEnumerator();

            UIButton chatMacroButtorn = null;
            UILabel chatLabel = null;
            EventDelegate recordFunc = null;
            // The counter advances once per non-null button and is not reset between the two
            // loops, e.g. four text buttons take Greeting to Greeting+3 and the first sprite
            // button gets Greeting+4.
            PvpMacroChatType startMacroChatType = PvpMacroChatType.Greeting;

            while (enumerator.MoveNext())
            {
                chatMacroButtorn = enumerator.Current.Value;
                if(chatMacroButtorn == null )
                {
                    continue;
                }

                // Each text button must have a direct child named "00_Label" with a UILabel,
                // because the result of FindChild is used without a null check.
                chatLabel = chatMacroButtorn.transform.FindChild("00_Label").GetComponent<UILabel>();
                chatLabel.text = TablePvpChatMacro.GetChatMacroInfo((int)startMacroChatType);   

                // The handler is bound by method name; parameters[0] is SendChatMacro's single
                // argument, fixed to this button's value before the counter moves on.
                recordFunc = new EventDelegate(this, "SendChatMacro");
                recordFunc.parameters[0].value = startMacroChatType;
                EventDelegate.Add(chatMacroButtorn.onClick, recordFunc);

                startMacroChatType += 1;

            }

            // 스프라이트도 해주자.
            _spriteListGObject = GetPart<GameObject>(Parts.SpriteList);
            Dictionary<int, UIButton> chatSpriteList = UI.GetUIChildList<UIButton>(_spriteListGObject);
            Dictionary<int, UIButton>.Enumerator spriteEnumerator = chatSpriteList.GetEnumerator();
            UIButton chatSpriteButton = null;
            UISprite spriteBtn = null;
            Transform transSprite = null;

            // The atlas is loaded once and assigned to every sprite button below.
            GameObject spriteAtlasRes = (GameObject)ResourceLoader.LoadResource(Util.Path.GetEffectNGUIPath(), Util.Path.GetEffectNGUIPrefabName("Launched_SpriteAniAtlas"));
            UIAtlas spriteAtlasComponent = spriteAtlasRes.GetComponent<UIAtlas>();


            while (spriteEnumerator.MoveNext())
            {
                chatSpriteButton = spriteEnumerator.Current.Value;
                if (chatSpriteButton == null)
                {
                    continue;
                }

                transSprite = chatSpriteButton.transform.FindChild("00_SpriteAni");
                // A missing "00_SpriteAni" child or UISprite only skips the visuals; the button is
                // still bound and the counter still advances.
                if( transSprite != null )
                {
                    spriteBtn = transSprite.GetComponent<UISprite>();
                    if( spriteBtn != null )
                    {
                        spriteBtn.atlas = spriteAtlasComponent;
                        // For sprite buttons the table entry for the macro number is used as the
                        // sprite name, not as display text.
                        spriteBtn.spriteName = TablePvpChatMacro.GetChatMacroInfo((int)startMacroChatType);
                    }

                }

                recordFunc = new EventDelegate(this, "SendChatMacro");
                recordFunc.parameters[0].value = startMacroChatType;
                EventDelegate.Add(chatSpriteButton.onClick, recordFunc);

                startMacroChatType += 1;             
            }

            _selectMacroToggle = GetPart<UIToggle>(Parts.SelectMacroButton);
            // The macro page is the one shown at start and the sprite page starts off.
            _selectMacroToggle.startsActive = true;
            EventDelegate.Add(_selectMacroToggle.onChange, OpenMacroChat);

            _selectSpriteToggle = GetPart<UIToggle>(Parts.SelectSpriteButton);
            _selectSpriteToggle.startsActive = false;
            EventDelegate.Add(_selectSpriteToggle.onChange, OpenSpriteChat);

        }

        public override void OpenPopup(bool isIndependent)
        {
            base.OpenPopup(isIndependent);
        }

        public override void ClosePopup()
        {
            base.ClosePopup();
            // 스킬 게이지 갱신한다고 한다. 
            GameHandler.dungeonUI.EnablePlayerSkillReadyIcon(true);
        }
        #endregion

        #region Local Func
        void OpenMacroChat()
        {
            // The first call only sets the flag, so the lists are not switched during
            // initialization; every later call shows the macro list and hides the sprite list.
            if(!_initializeMacroToggle)
            {
                _initializeMacroToggle = true;
                return;
            }

            if (_macroListGObject != null)
            {
                _macroListGObject.SetActive(true);
            }

            if (_spriteListGObject != null)
            {
                _spriteListGObject.SetActive(false);
            }

            _openState = OpenState.OpenMacro;
        }

        void OpenSpriteChat()
        {
            if (!_initializeSpriteToggle)
            {
                _initializeSpriteToggle = true;
                return;
            }

            if (_macroListGObject != null)
            {
                _macroListGObject.SetActive(false);
            }

            if (_spriteListGObject != null)
            {
                _spriteListGObject.SetActive(true);
            }

            _openState = OpenState.OpenSprite;
        }

        void SendChatMacro(PvpMacroChatType macroChatType)
        {
            // In the Result combat state nothing is sent and the popup stays open, because
            // ClosePopup is skipped too.
            if( GameHandler.data.combatState == CombatState.Result ) {
                return;
            }

            Request sendMacroChatRequest = new Request();

            sendMacroChatRequest.macro_chat_no = (int)macroChatType;
            // The request carries the macro number as an int and a serial fixed at 1.
            sendMacroChatRequest.serial = 1;

            NetSingleton<ArenaNetHandler_Clone>.instance.Send(C2S_Command.SEND_MACRO_CHAT, sendMacroChatRequest);
            // The player's macro box is shown right after sending; nothing here waits for a server
            // reply.
            GameHandler.dungeonUI.ShowPvPChatMacroBoxPlayer(macroChatType);

            ClosePopup();
        }
        #endregion
    }
}
