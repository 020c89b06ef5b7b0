using ui;

/// <summary>
/// Values are implicit from NONE = 0, so adding a member anywhere but just before LENGTH renumbers
/// every later request kind.
/// </summary>
public enum ServerLogic
{
    NONE = 0,

    /// <summary>
    /// VERSION_CHECK is 1, which places FIRST_START at 2, unlike FIRST_START = 1 in ParseType and
    /// NetStatus.
    /// </summary>
    VERSION_CHECK,          // 버전체크
    FIRST_START,            // 최초 실행시
    GAME_START,             // 게임 시작
    GAME_END,               // 게임 종료

    // 상점
    BUY_COIN,               // 상점 코인 구매
    BUY_LIFE,               // 상점 생명 구매
    BUY_JEWEL,              // 상점 보석 구매 - 아이템 제거
    BUY_JEWEL_NL,           // 상점 보석 구매 - nolife

    // 소셜
    INVITE,                 // 친구 초대
    REFRESH_MC,             // MC 갱신 요청
    HEART_SEND,				// HEART 전송 - 아이템 제거

    HEART_ACCEPT,			// HEART ACCEPT - 아이템 제거
    COIN_ACCEPT,			// COIN ACCPET - 아이템 제거
    KEY_REQUEST,			// 열쇠 요청  - 보로롱한테 요청
    KEY_SEND,				// 열쇠 보냄 - 보로롱이 준다.

    // 업그레이드
    LEVEL_OPEN,				// 레벨 개방

    // 그냥 주고받기
    RANK_FRI_COIN,			// 친구 링크 
    RANK_FRI_HEART, 		// 친구 하트

    ASK_HEART,              // 하트 요청

    BUY_ONETIME_ITEM,		// 원타임 아이템 구입
    BUY_ITEM,               // 아이템 구입용
    BUY_PLAY_SPOON,         // 아이템 구입용
    BUY_COIN_ITEM,          // 코인+아이템 구입용
    BUY_KEY,                // 키 구입용
    COUPON,                 // 쿠폰
    FREEKEY,                // FREE-KEY
    USE_INGAME_ITEM,        // 인게임 아이템 사용
    BUY_INGAME_ITEM,        // 인게임 아이템 구입

    NEWYEAR_EVENT,          // 신년 이벤트

    DAILY_ROULETTE,         // 데일리 룰렛    

    // 갯수확인용
    LENGTH
};
