namespace creatures {
  /// <summary>
  ///  서버에서 클라이언트로 보내는 메세지
  /// </summary>
  [global::System.Serializable]
  public partial class Response {

    /// <summary>
    ///  어떤 유저로 부터 요청 받았는지를 나타내는 시리얼
    /// </summary>
    public const int serialFieldID = 1;
    /// <summary>
    ///  error 코드
    /// </summary>
    public const int error_codeFieldID = 2;
    /// <summary>
    ///  서버 정보
    /// </summary>
    public const int server_infoFieldID = 3;
    /// <summary>
    ///  내 정보
    /// </summary>
    public const int my_infoFieldID = 4;
    /// <summary>
    ///  다른 유저 정보, nickname이나 serial로 검색해서 보낸다
    /// </summary>
    public const int user_infoFieldID = 5;
    /// <summary>
    ///  생물을 성장 시켰을 때, 변경 될 정보
    /// </summary>
    public const int upgrade_creatureFieldID = 6;
    /// <summary>
    ///  유저가 설정한 닉네임을 사용할 수 있는지 응답
    /// </summary>
    public const int nicknameFieldID = 7;
    /// <summary>
    ///  유저가 가지고 있는 생물들
    /// </summary>
    public const int creature_listFieldID = 8;
    /// <summary>
    ///  아이템 구매 혹은 사용했을 때, 갱신된 정보
    /// </summary>
    public const int itemFieldID = 9;
    /// <summary>
    ///  유저가 가지고 있는 아이템들
    /// </summary>
    public const int item_listFieldID = 10;
    /// <summary>
    ///  채팅 서버 주소
    /// </summary>
    public const int chatting_server_infoFieldID = 11;
    /// <summary>
    ///  유저가 참여하고 있는 길드 정보
    /// </summary>
    public const int my_guild_infoFieldID = 12;
    /// <summary>
    ///  길드 멤버 명단
    /// </summary>
    public const int member_listFieldID = 13;
    /// <summary>
    ///  유저가 레이드에 공격하고 난 후 받는 레이드 정보
    /// </summary>
    public const int raid_damageFieldID = 14;
    /// <summary>
    ///  레벨업 했을 때 보내주는 값
    /// </summary>
    public const int changed_levelFieldID = 15;
    /// <summary>
    ///  길드 명단
    /// </summary>
    public const int guild_listFieldID = 16;
    /// <summary>
    ///  유저들이 출석중인 레이드 목록
    /// </summary>
    public const int raid_listFieldID = 17;
    /// <summary>
    ///  레이드 입장권을 사용해서 받는 정보
    /// </summary>
    public const int try_raid_infoFieldID = 18;
    /// <summary>
    ///  과거에 유저가 참여했던 레이드 정보
    /// </summary>
    public const int raid_recordFieldID = 19;
    public const int guild_idFieldID = 20;
    /// <summary>
    ///  길드 레이드 상자 획득 가능 횟수
    /// </summary>
    public const int donation_countFieldID = 21;
    /// <summary>
    ///  마지막 레이드 오픈 유저 닉네임 or 길드 이름
    /// </summary>
    public const int donator_nicknameFieldID = 22;
    /// <summary>
    ///  레이드 정보
    /// </summary>
    public const int raid_infoFieldID = 23;
    /// <summary>
    ///  메인 퀘스트 클리어 할 때 받는 정보
    /// </summary>
    public const int dungeon_infoFieldID = 24;
    /// <summary>
    ///  과거에 획득한 보상
    /// </summary>
    public const int rewardsFieldID = 25;
    /// <summary>
    ///  이벤트 던전 리스트
    /// </summary>
    public const int event_dungeon_listFieldID = 26;
    /// <summary>
    ///  계정 생성 날짜
    /// </summary>
    public const int account_create_dateFieldID = 27;
    /// <summary>
    ///  대결 서버 정보
    /// </summary>
    public const int arena_server_infoFieldID = 30;
    /// <summary>
    ///  대결 스냅샷
    /// </summary>
    public const int duel_snapshotFieldID = 31;
    /// <summary>
    ///  변경된 덱 정보
    /// </summary>
    public const int changed_deck_infoFieldID = 32;
    /// <summary>
    ///  대결 결과 및 변화 정보
    /// </summary>
    public const int duel_resultFieldID = 33;
    /// <summary>
    ///  다른 클라이언트에 보내는 명령
    /// </summary>
    public const int commandFieldID = 34;
    /// <summary>
    ///  매칭 취소 이유
    /// </summary>
    public const int matching_cancelled_reasonFieldID = 35;
    /// <summary>
    ///  랭킹 리스트
    /// </summary>
    public const int ranking_listFieldID = 37;
    /// <summary>
    ///  전장 번호
    /// </summary>
    public const int battle_field_noFieldID = 38;
    /// <summary>
    ///  새로 획득한 생물 도감 포인트
    /// </summary>
    public const int collection_book_pointFieldID = 40;
    /// <summary>
    ///  총 생물 도감 포인트
    /// </summary>
    public const int creature_book_pointFieldID = 41;
    /// <summary>
    ///  생물 도감
    /// </summary>
    public const int creature_bookFieldID = 42;
    /// <summary>
    ///  아이템 도감 포인트
    /// </summary>
    public const int item_book_pointFieldID = 43;
    /// <summary>
    ///  아이템 도감
    /// </summary>
    public const int item_bookFieldID = 44;
    /// <summary>
    ///  생물 치트 결과
    /// </summary>
    public const int creature_cheat_resultFieldID = 50;
    /// <summary>
    ///  gold_non_nullable
    /// </summary>
    public const int server_goldFieldID = 51;
    /// <summary>
    ///  gem_non_nullable
    /// </summary>
    public const int server_gemFieldID = 52;
    /// <summary>
    ///  cp_non_nullable
    /// </summary>
    public const int server_cpFieldID = 53;
    /// <summary>
    ///  ap_non_nullable
    /// </summary>
    public const int server_apFieldID = 54;
    /// <summary>
    ///  bp_non_nullable
    /// </summary>
    public const int server_bpFieldID = 55;
    /// <summary>
    ///  raid_point_non_nullable
    /// </summary>
    public const int server_raid_pointFieldID = 56;
    /// <summary>
    ///  sweep_ticket_non_nullable
    /// </summary>
    public const int server_sweep_ticketFieldID = 57;
    /// <summary>
    ///  token_non_nullable
    /// </summary>
    public const int server_tokenFieldID = 58;
    /// <summary>
    ///  guild_point_non_nullable
    /// </summary>
    public const int server_guild_pointFieldID = 59;
    /// <summary>
    ///  새로운 메일 리스트
    /// </summary>
    public const int mailsFieldID = 60;
    /// <summary>
    ///  업적 진행 코드
    /// </summary>
    public const int achievement_progressFieldID = 61;
    /// <summary>
    ///  쌓인 업적 데이터 업데이트 id
    /// </summary>
    public const int new_achieve_data_idFieldID = 62;
    /// <summary>
    ///  유저의 대결 기록
    /// </summary>
    public const int duel_recordsFieldID = 64;
    /// <summary>
    ///  대결 리플레이 데이터
    /// </summary>
    public const int replay_dataFieldID = 65;
    /// <summary>
    ///  기존 채팅 메세지
    /// </summary>
    public const int chat_msgFieldID = 70;
    /// <summary>
    ///  신규로 받은 생물 리스트
    /// </summary>
    public const int received_creaturesFieldID = 71;
    /// <summary>
    ///  변경사항이 있는 상점 리스트
    /// </summary>
    public const int shop_itemsFieldID = 72;
    /// <summary>
    ///  vip 구매 결과
    /// </summary>
    public const int vip_purchase_resultFieldID = 73;
    /// <summary>
    ///  일일 보상으로 받은 생물
    /// </summary>
    public const int vip_creature_receiveFieldID = 74;
    /// <summary>
    ///  시즌 시작 시각
    /// </summary>
    public const int season_start_timeFieldID = 75;
    /// <summary>
    ///  남은 시즌 시간
    /// </summary>
    public const int season_remain_timeFieldID = 76;
    /// <summary>
    ///  생물 성장/성장 모두 레벨업/성장의 빛 사용
    /// </summary>
    public const int upgrade_typeFieldID = 80;
    /// <summary>
    ///  생물 일괄 성장 혹은 성장 시 갱신될 재료 생물 및 성장 재료 생물 정보
    /// </summary>
    public const int levelup_creature_infoFieldID = 81;
    /// <summary>
    ///  재접속 필요여부, 클라이언트에서는 이 값이 참이면 로비로 이동 처리, 아닌 경우엔 무시하면 됨
    /// </summary>
    public const int need_reconnectionFieldID = 82;
    /// <summary>
    ///  클라이언트에서 필요한 URL 정보들 변경분
    /// </summary>
    public const int url_infoFieldID = 83;
    /// <summary>
    ///  비회원 시리얼
    /// </summary>
    public const int guest_serialFieldID = 84;
    /// <summary>
    ///  비회원 다른 유저 정보, 비회원 시리얼이나 닉네임으로 검색해서 보낸다
    /// </summary>
    public const int guest_infoFieldID = 85;
    public const int connected_opponentFieldID = 90;
    /// <summary>
    ///  서버 공지 관련 정보
    /// </summary>
    public const int server_noticeFieldID = 91;
    /// <summary>
    ///  새로 도착한 우편 개수
    /// </summary>
    public const int new_mail_sizeFieldID = 92;
    /// <summary>
    ///  래더 점수
    /// </summary>
    public const int ladder_scoreFieldID = 93;
    /// <summary>
    ///  생물 재료 할인 이벤트 리스트
    /// </summary>
    public const int hottime_event_listFieldID = 94;
    /// <summary>
    ///  이벤트 참여 가능 지역 리스트
    /// </summary>
    public const int active_event_regionsFieldID = 95;
    /// <summary>
    ///  생성 할 UI를 나타낼 번호
    /// </summary>
    public const int option_viewFieldID = 96;
    /// <summary>
    ///  팝업 리스트
    /// </summary>
    public const int popup_item_listFieldID = 97;
    /// <summary>
    ///  pvp퀘스트 진행도
    /// </summary>
    public const int quest_progressFieldID = 98;
    /// <summary>
    ///  쌓인 퀘스트 데이터 업데이트 id
    /// </summary>
    public const int new_quest_data_idFieldID = 99;
    /// <summary>
    ///  남은 시간
    /// </summary>
    public const int remain_timeFieldID = 100;
    /// <summary>
    ///  정보 파싱 방식
    /// </summary>
    public const int parsing_typeFieldID = 101;
    /// <summary>
    ///  랭킹 지원 횟수
    /// </summary>
    public const int support_countFieldID = 102;
    /// <summary>
    ///  pvp 이벤트 리스트
    /// </summary>
    public const int pvp_event_listFieldID = 103;
    /// <summary>
    ///  마이카드 인증 정보
    /// </summary>
    public const int mycard_auth_infoFieldID = 110;
    /// <summary>
    ///  진행된 이벤트 퀘스트 정보
    /// </summary>
    public const int event_quest_progressFieldID = 120;
    /// <summary>
    ///  티어 순위 명단
    /// </summary>
    public const int challenge_rank_listFieldID = 130;
    /// <summary>
    ///  내 계곡 탑 레이드 최고 기록
    /// </summary>
    public const int my_rankingFieldID = 131;
    /// <summary>
    ///  도전의 계곡 도전중인 친구 탑 층수
    /// </summary>
    public const int challenge_tower_frined_countFieldID = 132;
    /// <summary>
    ///  달성한 도전의 계곡 최고 및 최고 보상 수령 단계 정보
    /// </summary>
    public const int challenge_tower_clear_gradeFieldID = 134;
    /// <summary>
    ///  갱신된 도전의 계곡 최고 기록을 나타내는 함수
    /// </summary>
    public const int is_clear_grade_increasedFieldID = 136;
    public const int is_challenge_tower_first_rewardFieldID = 137;
    /// <summary>
    ///  하이퍼모드 룰렛 추가 보상 번호
    /// </summary>
    public const int roulette_reward_noFieldID = 138;
    public const int sweep_dungeon_resultFieldID = 139;
    /// <summary>
    ///  종합 순위 명단
    /// </summary>
    public const int user_rank_listFieldID = 140;
    /// <summary>
    ///  상위 100위 내 랭킹에 대한 정보
    /// </summary>
    public const int top100_my_rankingFieldID = 141;
    /// <summary>
    ///  갱신 된 미니게임 마크 직접 정보 구조
    /// </summary>
    public const int new_mark_infoFieldID = 150;
    /// <summary>
    ///  문구를 참조하기 위한 인덱스, 기본 값은 어카운트에 적용
    /// </summary>
    public const int macro_chat_noFieldID = 160;
    /// <summary>
    ///  친구 정보 정보
    /// </summary>
    public const int friend_info_listFieldID = 170;
    /// <summary>
    ///  현재 몇 번의 친구를 삭제했는지 아는 카운트 값
    /// </summary>
    public const int friend_delete_countFieldID = 171;
    /// <summary>
    ///  추천 친구 리스트에 대해 요청 보낸 카운트 값
    /// </summary>
    public const int recommend_friend_request_countFieldID = 172;
    public const int gain_starFieldID = 180;
    /// <summary>
    ///  서버 결제 번호
    /// </summary>
    public const int zalo_purchase_txn_idFieldID = 189;
    public const int purchase_txn_idFieldID = 190;
    /// <summary>
    ///  pvp패키지 구매시 적용될 배너 정보
    /// </summary>
    public const int purchase_event_bannerFieldID = 191;
    /// <summary>
    ///  이벤트 결제 정보
    /// </summary>
    public const int purchase_event_infoFieldID = 192;
    /// <summary>
    ///  결제 가능 남은 기간
    /// </summary>
    public const int remain_purchase_end_dateFieldID = 193;
    /// <summary>
    ///  해당 생물의 첫 결제 여부
    /// </summary>
    public const int is_first_purchase_eventFieldID = 194;
    /// <summary>
    ///  이벤트 패키지 달성 횟수
    /// </summary>
    public const int purchase_event_achieve_countFieldID = 195;
    /// <summary>
    ///  누적 결제 달성도에 사용 되는 first_purchase_info_list 번호
    /// </summary>
    public const int first_purchase_indexFieldID = 196;
    /// <summary>
    ///  일일 결제 달성 횟수
    /// </summary>
    public const int daily_purchase_event_achieve_countFieldID = 197;
    /// <summary>
    ///  일일 결제 경과 시간
    /// </summary>
    public const int daily_purchase_event_dayFieldID = 198;
    /// <summary>
    ///  컨텐츠 통제
    /// </summary>
    public const int contents_controlFieldID = 205;
    /// <summary>
    ///  보석으로 구매하는 첫 번쨰 가챠 여부
    /// </summary>
    public const int is_first_gachaFieldID = 206;
    /// <summary>
    ///  보석으로 구매하는 첫 번째 아이템 가챠 여부
    /// </summary>
    public const int is_first_item_gachaFieldID = 207;
    /// <summary>
    ///  추천 멤버 고유 id
    /// </summary>
    public const int invited_idsFieldID = 210;
    /// <summary>
    ///  남은 추천 가능 횟수
    /// </summary>
    public const int invited_countFieldID = 211;
    /// <summary>
    ///  shop_non_data
    /// </summary>
    public const int shop_data_idFieldID = 220;
    /// <summary>
    ///  팝업 노출 유도 번호
    /// </summary>
    public const int popup_seqFieldID = 221;
    /// <summary>
    ///  vip 등급
    /// </summary>
    public const int server_vip_gradeFieldID = 222;
    /// <summary>
    ///  vip 포인트
    /// </summary>
    public const int server_vip_pointFieldID = 223;
    /// <summary>
    ///  보석으로 뽑기 무료 뽑기 기한
    /// </summary>
    public const int gem_free_gacha_remain_timeFieldID = 224;
    /// <summary>
    ///  cp로 뽑기 무료 뽑기 기한
    /// </summary>
    public const int cp_free_gacha_remain_timeFieldID = 225;
    /// <summary>
    ///  보석으로 아이템 뽑기 무료 뽑기 기한
    /// </summary>
    public const int gem_free_item_gacha_remain_timeFieldID = 226;
    /// <summary>
    ///  이벤트 정보
    /// </summary>
    public const int event_infoFieldID = 230;
    /// <summary>
    ///  이벤트 종료 남은 시간
    /// </summary>
    public const int remain_event_end_dateFieldID = 231;
    /// <summary>
    ///  이벤트 달성 횟수
    /// </summary>
    public const int event_achieve_countFieldID = 232;
    /// <summary>
    ///  결제 보너스 증가율
    /// </summary>
    public const int purchase_bonus_percentFieldID = 233;
    /// <summary>
    ///  결제 보너스 종료 시간
    /// </summary>
    public const int purchase_bonus_end_dateFieldID = 234;
    /// <summary>
    ///  온라인 조합 대상 생물 리스트
    /// </summary>
    public const int is_recipe_creatureFieldID = 240;
    /// <summary>
    ///  pvp 퀘스트 정보
    /// </summary>
    public const int pvp_questFieldID = 241;
    /// <summary>
    ///  회전판 친선 포인트 보유량 갱신용
    /// </summary>
    public const int server_special_roulette_pointFieldID = 251;
    /// <summary>
    ///  친선 포인트 무료 회전판 오픈 여부 및 결과 알림
    /// </summary>
    public const int free_special_rouletteFieldID = 252;
    public const int special_roulette_indexFieldID = 253;
    public const int special_roulette_start_dateFieldID = 254;
    public const int special_roulette_end_dateFieldID = 255;
    public const int special_roulette_remain_timeFieldID = 256;
    /// <summary>
    ///  친선 포인트 보상 번호
    /// </summary>
    public const int special_roulette_reward_noFieldID = 257;
    /// <summary>
    ///  추가로 획득한 친선 포인트
    /// </summary>
    public const int get_special_roulette_pointFieldID = 258;
    /// <summary>
    ///  게임 종료 시 전달하는 브라우져 팝업 주소
    /// </summary>
    public const int end_popup_web_view_urlFieldID = 260;
    /// <summary>
    ///  게임 종료 시 보여줄 더 많은 게임 전용 웹뷰 팝업 주소
    /// </summary>
    public const int end_popup_more_game_urlFieldID = 261;
    /// <summary>
    ///  pvp 가속 사용 여부
    /// </summary>
    public const int is_pvp_hp_revisionFieldID = 262;
    /// <summary>
    ///  pvp 가속 지급 정보
    /// </summary>
    public const int hp_revision_dataFieldID = 263;
    /// <summary>
    ///  팝업 리스트
    /// </summary>
    public const int popup_listFieldID = 270;
    /// <summary>
    ///  길드 랭킹 정보
    /// </summary>
    public const int guild_rank_listFieldID = 280;
    /// <summary>
    ///  길드 랭킹 주간 오픈시, 내 순위 및 총 길드 수 정보
    /// </summary>
    public const int my_guild_rankFieldID = 281;
    /// <summary>
    ///  변경된 길드 골드
    /// </summary>
    public const int server_guild_goldFieldID = 282;
    /// <summary>
    ///  변경사항이 있는 길드 미션
    /// </summary>
    public const int guild_quest_progressFieldID = 283;
    /// <summary>
    ///  길드 로그 리스트
    /// </summary>
    public const int guild_log_listFieldID = 284;
    /// <summary>
    ///  길드 스킬 슬롯
    /// </summary>
    public const int ability_slotFieldID = 285;
    /// <summary>
    ///  길드 스킬 마지막 레벨업 시간
    /// </summary>
    public const int last_ability_timeFieldID = 286;
    /// <summary>
    ///  길드 스킬 인덱스
    /// </summary>
    public const int ability_indexFieldID = 287;
    /// <summary>
    ///  길드 스킬 레벨
    /// </summary>
    public const int ability_levelFieldID = 288;
    /// <summary>
    ///  길드 레이드 보상증가에 사용한 골드
    /// </summary>
    public const int donation_goldFieldID = 289;
    /// <summary>
    ///  길드 우대 한시적 가입 쿨타임 제한
    /// </summary>
    public const int remain_join_guild_timeFieldID = 290;
    /// <summary>
    ///  길드 경험치
    /// </summary>
    public const int server_guild_expFieldID = 291;
    /// <summary>
    ///  길드 레벨
    /// </summary>
    public const int server_guild_levelFieldID = 292;
    public const int guild_master_idFieldID = 293;
    public const int guild_master_nameFieldID = 294;
    /// <summary>
    ///  유저 경험치
    /// </summary>
    public const int dungeon_gain_user_expFieldID = 300;
    /// <summary>
    ///  생물 경험치
    /// </summary>
    public const int dungeon_gain_creature_expFieldID = 301;
    /// <summary>
    ///  골드
    /// </summary>
    public const int dungeon_gain_goldFieldID = 302;
    /// <summary>
    ///  수정
    /// </summary>
    public const int dungeon_gain_crystalFieldID = 303;
    /// <summary>
    ///  추가 획득 수정
    /// </summary>
    public const int dungeon_gain_crystal_bonusFieldID = 304;
    /// <summary>
    ///  진화 포인트
    /// </summary>
    public const int dungeon_gain_advent_pointFieldID = 305;
    /// <summary>
    ///  유저가 구매할 수 있는 패키지 정보 리스트
    /// </summary>
    public const int buy_package_infoFieldID = 310;
    /// <summary>
    ///  가챠 이벤트 보상 수령 가능 여부
    /// </summary>
    public const int has_event_gacha_event_rewardFieldID = 320;
    /// <summary>
    ///  마지막 구매 순번
    /// </summary>
    public const int last_buy_indexFieldID = 330;
    /// <summary>
    ///  루비 왕 시작 시간
    /// </summary>
    public const int lucky_ruby_start_timeFieldID = 331;
    /// <summary>
    ///  루비 왕 종료 시간
    /// </summary>
    public const int lucky_ruby_end_timeFieldID = 332;
    public const int lucky_ruby_log_listFieldID = 333;
    /// <summary>
    ///  플레이 시간
    /// </summary>
    public const int play_timeFieldID = 340;
    /// <summary>
    ///  받은 플레이 시간 보상
    /// </summary>
    public const int receive_play_time_rewardsFieldID = 341;
    public const int server_crystalFieldID = 350;
    /// <summary>
    ///  도감 포인트 랭킹
    /// </summary>
    public const int collection_book_point_rank_listFieldID = 360;
    /// <summary>
    ///  유저 레이드 랭킹
    /// </summary>
    public const int user_raid_rank_listFieldID = 370;
    /// <summary>
    ///  길드 레이드 랭킹
    /// </summary>
    public const int guild_raid_rank_listFieldID = 371;
    public const int mix_recipe_listFieldID = 372;
    /// <summary>
    ///  도전의 계곡 진행 단계
    /// </summary>
    public const int challenge_tower_progress_indexFieldID = 380;
    /// <summary>
    ///  도전의 계곡 입장 횟수
    /// </summary>
    public const int challenge_tower_enter_countFieldID = 381;
    /// <summary>
    ///  도전의 계곡 소탕 횟수
    /// </summary>
    public const int challenge_tower_sweep_countFieldID = 382;
    /// <summary>
    ///  도전의 계곡 추가 입장 구매 횟수
    /// </summary>
    public const int challenge_tower_enter_count_buy_countFieldID = 383;
    /// <summary>
    ///  도전의 계곡 입장 초기화 게이지 시간
    /// </summary>
    public const int challenge_tower_reward_reset_timeFieldID = 384;
    /// <summary>
    ///  도전의 계곡 보상 수령 정보
    /// </summary>
    public const int challenge_tower_reward_idFieldID = 385;
    /// <summary>
    ///  도전의 계곡 보상 수령 정보
    /// </summary>
    public const int challenge_tower_info_listFieldID = 386;
    /// <summary>
    ///  현재 보유중인 진화 포인트 개수
    /// </summary>
    public const int server_advent_pointFieldID = 390;
    /// <summary>
    ///  갱신 된 대결의 장 정보
    /// </summary>
    public const int challenge_arena_infoFieldID = 400;
    /// <summary>
    ///  수령 완료 리스트
    /// </summary>
    public const int received_quest_achievement_rewardsFieldID = 410;
    /// <summary>
    ///  메인 상점 이미지 배너 변경 URL
    /// </summary>
    public const int main_shop_banner_urlFieldID = 420;
    /// <summary>
    ///  아이템 구매 남은 일 수, 0일 경우 구매 가능 일 수 종료
    /// </summary>
    public const int monthly_item_remain_daysFieldID = 430;
    public const int has_purchased_grown_up_packageFieldID = 431;
    public const int has_purchased_adventure_packageFieldID = 432;
    public const int has_purchased_substance_packageFieldID = 433;
    public const int substance_package_event_idFieldID = 434;
    /// <summary>
    ///  진행 중인 진화 +10 보너스 이벤트
    /// </summary>
    public const int upgrade_plus_bonus_event_listFieldID = 440;
    /// <summary>
    ///  유저가 구매할 수 있는 재료 패키지 정보 리스트
    /// </summary>
    public const int substance_package_infoFieldID = 450;
    /// <summary>
    ///  루비 사용 랭킹
    /// </summary>
    public const int ruby_king_rank_listFieldID = 460;
    /// <summary>
    ///  내가 구매한 루비 수량
    /// </summary>
    public const int my_purchased_ruby_amountFieldID = 461;
    /// <summary>
    ///  루비 사용 랭킹 보상 정보
    /// </summary>
    public const int ruby_king_reward_listFieldID = 462;
    /// <summary>
    ///  루비 킹 이벤트 시작 시간
    /// </summary>
    public const int ruby_king_event_start_timeFieldID = 463;
    /// <summary>
    ///  루비 킹 이벤트 종료 시간
    /// </summary>
    public const int ruby_king_event_end_timeFieldID = 464;
    /// <summary>
    ///  보석 페이백 이벤트 정보
    /// </summary>
    public const int gem_payback_infoFieldID = 470;
    /// <summary>
    ///  보석뽑기 페이백 이벤트 정보
    /// </summary>
    public const int gacha_payback_event_infoFieldID = 480;
    /// <summary>
    ///  특별 업적 이벤트 정보
    /// </summary>
    public const int special_achieve_event_infoFieldID = 490;
    /// <summary>
    ///  메인 퀘스트 상태
    /// </summary>
    public const int main_quest_stateFieldID = 500;
    /// <summary>
    ///  메인 퀘스트 진행도
    /// </summary>
    public const int main_quest_progressFieldID = 501;
    /// <summary>
    ///  서브 퀘스트 상태
    /// </summary>
    public const int sub_quest_stateFieldID = 502;
    /// <summary>
    ///  서브 퀘스트 진행도
    /// </summary>
    public const int sub_quest_progressFieldID = 503;
    /// <summary>
    ///  컨텐츠 퀘스트 상태
    /// </summary>
    public const int contents_quest_stateFieldID = 504;
    /// <summary>
    ///  컨텐츠 퀘스트 진행도
    /// </summary>
    public const int contents_quest_progressFieldID = 505;
    /// <summary>
    ///  메인 UI에 표시 될 아이콘 리스트
    /// </summary>
    public const int display_main_ui_icon_listFieldID = 510;
    /// <summary>
    ///  일일 유지 보상 활성화
    /// </summary>
    public const int enable_daily_retention_rewardsFieldID = 520;
    /// <summary>
    ///  일일 유지 보상 수령 여부
    /// </summary>
    public const int received_daily_retention_rewardsFieldID = 521;
    /// <summary>
    ///  랭킹 업적 완료 후 수령 내역
    /// </summary>
    public const int received_user_rank_achieve_rewardsFieldID = 530;
    /// <summary>
    ///  신규 계정 환영 메시지 피? 노출 일 수
    /// </summary>
    public const int welcome_reward_daysFieldID = 540;
    /// <summary>
    ///  획득한 신규 계정 보상 정보
    /// </summary>
    public const int received_welcome_rewardsFieldID = 541;
    /// <summary>
    ///  진화 +10 보너스로 상승한 레벨
    /// </summary>
    public const int transcend_level_increased_valueFieldID = 550;

    public Response() {
    }

    public static Response Deserialize(global::System.IO.Stream stream) {
      Response result = new Response();
      global::creatures.Response.Deserialize(stream, result);
      return result;
    }

    public static Response DeserializeLengthDelimited(global::System.IO.Stream stream) {
      Response result = new Response();
      global::creatures.Response.DeserializeLengthDelimited(stream, result);
      return result;
    }

    public static Response DeserializeLength(global::System.IO.Stream stream, int length) {
      Response result = new Response();
      global::creatures.Response.DeserializeLength(stream, length, result);
      return result;
    }

    public static Response Deserialize(byte[] buffer) {
      Response result = new Response();
      using (global::System.IO.MemoryStream stream = new global::System.IO.MemoryStream(buffer))
        global::creatures.Response.Deserialize(stream, result);
      return result;
    }

    public static Response Deserialize(byte[] buffer, Response instance) {
      using (global::System.IO.MemoryStream stream = new global::System.IO.MemoryStream(buffer))
        global::creatures.Response.Deserialize(stream, instance);
      return instance;
    }

  }
}
