/*
 * Collects the game's fixed values in one class: numeric limits, board geometry, timer lengths,
 * resource and prefab names, manager object names, saved-key strings, server script names and
 * sound clip names. Every member is a const, or a static readonly field where the type cannot be
 * const, so the class holds no changeable state and needs no instance or call order. Related names
 * share prefixes or suffixes, so several strings are built from one another by plain
 * concatenation. Values that look alike are still separate constants, so changing one never
 * changes its twin.
 */
using UnityEngine;

public class Const 
{
    public const string VERSION = "148";
    public const string SERVER_ADDR = "http://game-server.example/app/";
    public const int MAX_LEVEL = 655;
    /// <summary>
    /// MAX_STAGE and STAGE_CNT both hold 47 but are separate constants, so editing one leaves the
    /// other at 47.
    /// </summary>
    public const int MAX_STAGE = 47;
    public const int STAGE_CNT = 47;

    /// <summary>
    /// Six caps of 5, one per index 1 to 6. The dragon fire names, dragon bomb names and new-dragon
    /// popup keys further down also come in six numbered forms each.
    /// </summary>
    public const int MAX_DRA_LV1 = 5;
    public const int MAX_DRA_LV2 = 5;
    public const int MAX_DRA_LV3 = 5;
    public const int MAX_DRA_LV4 = 5;
    public const int MAX_DRA_LV5 = 5;
    public const int MAX_DRA_LV6 = 5;

    /// <summary>
    /// Vector3 is a struct, and C# allows const only for built-in simple types, strings and enums,
    /// so these are static readonly. Readonly also makes direct assignment to a component such as
    /// BACK_BPOS.x a compile error. Both vectors hold the same value, (-265, 295, 0), and stay
    /// independent.
    /// </summary>
    public static readonly Vector3 BACK_BPOS = new Vector3(-265.0f, 295.0f, 0.0f);
    public static readonly Vector3 BLOCK_BPOS = new Vector3(-265.0f, 295.0f, 0.0f);

    /// <summary>
    /// 8 by 8 gives 64 cells; MAX_BLOCK_POOL below is 70, which is 6 more than that.
    /// </summary>
    public const int BOARD_SIZE = 8;

    public const int MAX_BLOCK_POOL = 70;

    public const int BLOCK_BLANK_1 = 0;
    public const int BLOCK_BLANK_2 = 1;

    /// <summary>
    /// The four directions are contiguous from 0 to 3, so they fit a four-element array directly.
    /// Any value outside 0..3 matches none of them.
    /// </summary>
    public const int DRAG_LEFT = 0;
    public const int DRAG_RIGHT = 1;
    public const int DRAG_UP = 2;
    public const int DRAG_DOWN = 3;

    /// <summary>
    /// 72 + 4 = 76, which equals BLOCK_BSIZE below; for the block pair, 76 + 6 = 82.
    /// </summary>
    public const float BACK_BSIZE = 72;
    public const float BACK_BINTER = 4;

    public const float BLOCK_BSIZE = 76;
    public const float BLOCK_BINTER = 6;

    public const float POP_ANI_SPD = 0.4f;

    /// <summary>
    /// PLAYER_LIFE_REFILL and PLAYER_LIFE_SECOND both hold 900; the latter's name gives seconds, so
    /// 900 is 15 minutes. They are separate constants and must be edited together to stay equal.
    /// </summary>
    public const int PLAYER_LIFE_REFILL = 900;
    public const int PLAYER_LIFE = 5;

    public const int TUTO_INGAME_CNT = 59;
    public const int TUTO_LOBBY_CNT = 1;
    public const int TUTO_POPUP_CNT = 4;

    public const int PLAYER_LIFE_SECOND = 900;
    /// <summary>
    /// Folded at compile time to 86400, which fits easily in an int.
    /// </summary>
    public const int PLAYER_1DAY_SECOND = 60 * 60 * 24;

    /// <summary>
    /// INVITE_CNT, ASKKEY_CNT and ASKHEART_CNT all equal 50 but are three separate limits.
    /// </summary>
    public const int INVITE_CNT = 50;
    public const int ASKKEY_CNT = 50;
    public const int ASKHEART_CNT = 50;
    /// <summary>
    /// 86400 - 3600 = 82800, one hour short of PLAYER_1DAY_SECOND.
    /// </summary>
    public const int NL_DAILYTIME = 60 * 60 * 24 - 3600;
    
    public const int RANK_CNT = 5;

    public const float RANK_SIZE = 180f;
    public const float STAGE_SIZE = 830.0f;
    public const float STAGE_SIZE_OVER = 1245.0f;
    /// <summary>
    /// Derived from STAGE_SIZE, so it becomes 415.0f and follows any change to STAGE_SIZE.
    /// STAGE_SIZE_OVER (1245 = 1.5 × 830) is a literal and does not follow.
    /// </summary>
    public const float STAGE_H_SIZE = STAGE_SIZE / 2;
    public const float STAGE_INT = 130.0f;

    public const int FRIEND_RANK_SIZE = 20;

    // bonus color block
    public const int ITEMCNT = 6;
    /// <summary>
    /// Each color string ends in an underscore, so a suffix can be appended directly, e.g. B_RED +
    /// "1" gives "red_1".
    /// </summary>
    public const string B_RED = "red_";
    public const string B_BLUE = "blue_";
    public const string B_YELLOW = "lemon_";
    public const string B_GREEN = "paprika_";
    public const string B_PURPLE = "eggplant_";
    public const string B_CARROT = "carrot_";

    public const string A_ADDPOINT = "addpoint";
    public const string A_DROP_END = "adjend_hint";
    public const string A_NORMAL = "normal";
    /// <summary>
    /// Each _P name is its base name plus "_pollution": A_NORMAL becomes "normal_pollution" and
    /// A_DROP_END becomes "adjend_hint_pollution".
    /// </summary>
    public const string A_NORMAL_P = "normal_pollution";
    public const string A_DROP_END_P = "adjend_hint_pollution";

    public const string EFFECT_ROOT = "UI_Effect_Root";
    /// <summary>
    /// EFFECT_PATH and EFF_PRE_PATH end in a slash, so a prefab name can be appended without adding
    /// a separator, e.g. "Prefab/Block/" + EFF_PRE_3X3.
    /// </summary>
    public const string EFFECT_PATH = "effect/Ani_Prefab/";

    public const string EFF_PRE_PATH = "Prefab/Block/";
    public const string EFF_PRE_3X3 = "e_combo_3x3";
    public const string EFF_PRE_4X1 = "e_combo_4x1";
    public const string EFF_PRE_5X1 = "e_combo_5x1";
    public const string EFF_SUB_PRE = "e_combo_sub";
    /// <summary>
    /// EFF_SUB_3X3 holds the same string as EFF_PRE_3X3 and EFF_SA_COMBO_3X3, so all three resolve
    /// to one name.
    /// </summary>
    public const string EFF_SUB_3X3 = "e_combo_3x3";
    public const string EFF_SUB_5X1 = "e_combo_4x1";

    public const string EFF_PRE_INGAME_STAR = "Eff_Ingame_Star";
    public const string EFF_PRE_POPUP_STAR = "Eff_Popup_Star";
    public const string EFF_PRE_FIREWORK = "Eff_FireWork";

    public const string EFF_PRE_ITEM = "Eff_Item";
    public const string EFF_PRE_OBS_FLOWER = "Obs_Flower";
    public const string EFF_PRE_OBS_BARREL = "Obs_Barrel";
    public const string EFF_PRE_OBS_PIG = "Obs_Pig";
    public const string EFF_PRE_OBS_PIG_BIG = "Obs_Big_Pig";

    public const string EFF_PTR_DRA_FIRE = "Dragon_Fire";

    public const string EFF_ANI_3X3_1 = "e_combo_3x3_01";
    public const string EFF_ANI_3X3_2 = "e_combo_3x3_02";
    /// <summary>
    /// EFF_ANI_4X1_1 holds the same string as EFF_PRE_4X1 and EFF_SA_COMBO_4X1. Renaming that
    /// resource means updating all three.
    /// </summary>
    public const string EFF_ANI_4X1_1 = "e_combo_4x1";
    public const string EFF_ANI_5X1_1 = "e_combo_5x1_01";
    public const string EFF_ANI_5X1_2 = "e_combo_5x1_02";

    public const string EFF_ANI_ITEM_POCKET = "Item_Pocket";

    public const string EFF_ANI_SHUFFLE = "EFF_Shuffle";
    public const string EFF_ANI_SHUFFLE_IMG = "e_ingame_suffle";
    public const string EFF_ANI_SHUFFLE_TEXT = "e_ingame_nomore";

    public const string EFF_ANI_COMBOTEXT = "Ingame_Combo_Text";
    public const string EFF_ANI_COMBO_GOOD = "e_ingame_good";
    public const string EFF_ANI_COMBO_GREAT = "e_ingame_great";
    public const string EFF_ANI_COMBO_FANTA = "e_ingame_fantastic";

    public const string EFF_ANI_ARROW = "Lobby_Arrow";

    public const string EFF_STAGE_UNLOCK = "e_lobby_unlock";


    /// <summary>
    /// Ends in a slash, like the other path constants, so library names below can be appended
    /// directly.
    /// </summary>
    public const string EFF_SA_PATH = "SpriteAni/";

    public const string EFF_SA_BLOCK_ANILIB = "Block_SA";	//Block 용

    /// <summary>
    /// For rock, nautilus and net, the library name and the first clip name are the same string.
    /// Only the "_2" entries differ, with an "e_score_" prefix.
    /// </summary>
    public const string EFF_SA_ROCK_ANILIB = "b_0501";			//Rock 용
    public const string EFF_SA_ROCK_ANI_1 = "b_0501";
    public const string EFF_SA_ROCK_ANI_2 = "e_score_0501";

    public const string EFF_SA_NAUTILUS_ANILIB = "b_0601";	//Nautilus 용
    public const string EFF_SA_NAUTILUS_ANI_1 = "b_0601";

    public const string EFF_SA_NET_ANILIB = "b_0701";		//Net 용
    public const string EFF_SA_NET_ANI_1 = "b_0701";
    public const string EFF_SA_NET_ANI_2 = "e_score_0701";

    /// <summary>
    /// All pollution clip names extend the library name "ob_mud" with a suffix.
    /// </summary>
    public const string EFF_SA_POLL_ANILIB = "ob_mud";		//Pollution 용
    public const string EFF_SA_POLL_IN = "ob_mud01";
    public const string EFF_SA_POLL_DOWN = "ob_mud02";
    public const string EFF_SA_POLL_CLEAN = "ob_mud_clean";
    public const string EFF_SA_POLL_LIGHT = "ob_mud_light";

    public const string EFF_SA_ICEPEPPER_ANILIB = "ob_gem";	//icepepper 용
    public const string EFF_SA_ICEPEPPER = "ob_gem_eff";

    public const string EFF_SA_ITEM_ANILIB = "e_sprite_item";	//item 용
    public const string EFF_SA_ITEM_RAIN = "e_sprite_item04";
    public const string EFF_SA_ITEM_CLEAN = "e_sprite_item06";
    public const string EFF_SA_ITEM_WAND = "e_sprite_item07";

    /// <summary>
    /// Fire and bomb names each run 1 to 6 in the same color order, so index n picks the same color
    /// from both lists.
    /// </summary>
    public const string EFF_SA_DRAGON = "e_sprite_dragonfire";
    public const string EFF_SA_DRAGON_FIRE_1 = "e_reddragon_fire";
    public const string EFF_SA_DRAGON_FIRE_2 = "e_bluedragon_fire";
    public const string EFF_SA_DRAGON_FIRE_3 = "e_yellowdragon_fire";
    public const string EFF_SA_DRAGON_FIRE_4 = "e_orangedragon_fire";
    public const string EFF_SA_DRAGON_FIRE_5 = "e_greendragon_fire";
    public const string EFF_SA_DRAGON_FIRE_6 = "e_puppledragon_fire";
    public const string EFF_SA_DRA_FIRE_BOMB_1 = "e_reddragon_bomb";
    public const string EFF_SA_DRA_FIRE_BOMB_2 = "e_bluedragon_bomb";
    public const string EFF_SA_DRA_FIRE_BOMB_3 = "e_yellowdragon_bomb";
    public const string EFF_SA_DRA_FIRE_BOMB_4 = "e_orangedragon_bomb";
    public const string EFF_SA_DRA_FIRE_BOMB_5 = "e_greendragon_bomb";
    public const string EFF_SA_DRA_FIRE_BOMB_6 = "e_puppledragon_bomb";

    public const string EFF_SA_COMBO = "e_sprite_combo";
    public const string EFF_SA_COMBO_3X3 = "e_combo_3x3";
    public const string EFF_SA_COMBO_4X1 = "e_combo_4x1";

    # region ### Manager
    /// <summary>
    /// Plain name strings. This class does not look anything up with them; it only keeps each
    /// spelling in one place.
    /// </summary>
    public const string CAM_NAME = "tk2dCamera";
    public const string BLOCK_MGR = "BlockManager";
    public const string GD_MGR = "GameDataManager";
    public const string INPUT_MGR = "InputManager";
    public const string NET_MGR = "NetworkManager";
    public const string OBJPOOL_MGR = "ObjectPoolManager";
    public const string PLAYER_MGR = "PlayerManager";
    public const string POPUP_MGR = "PopupManager";
    public const string UI_MGR = "UIManager";
    public const string EFF_MGR = "EffectManager";
    public const string INAPP_MGR = "InAppManager";
    public const string TUTO_MGR = "TutorialManager";
    public const string SOUND_MGR = "SoundManager";
    public const string LOCAL_MGR = "LocalDataManager";
    public const string AB_MGR = "AssetBundleManager";
    public const string Plugin_MGR = "PluginManager";
    public const string PRE_STGCONT = "StageContent";
    public const string UI_LEVEL_TEXT = "Level_Text";

    # endregion
    # region ### UI
    public const string UI_MAIN = "UI";
    public const string UI_POP_Main = "UI_Popup";
    /// <summary>
    /// PRE_UI_PATH and POPUP_PRE_PATH end in a slash, while the PRE_ and POP_ names carry no
    /// folder, so a full path is folder plus name.
    /// </summary>
    public const string PRE_UI_PATH = "Prefab/UI/";
    public const string PRE_START = "UI_Game_Title";
    public const string PRE_INTRO = "Intro";
    public const string PRE_LOBBY = "Lobby";
    public const string PRE_INGAME = "InGame";
    public const string PRE_LOADING = "UI_Loading";
    public const string PRE_LEVEL = "Lobby_Level";
    public const string PRE_RANK = "Lobby_Rank_Content";
    public const string PRE_MESSAGE = "MessageBoard";
    
    public const string POPUP_PRE_PATH = "Prefab/Popup/";
    public const string POP_ASKHEART = "Popup_AskHeartFriend";
    public const string POP_ASKKEY_FRIENDS = "Popup_AskKeyFriend";
    public const string POP_COMMING_SOON = "Popup_commingsoon";
    public const string POP_CONNECT_LOST = "Popup_connectionlost";
    public const string POP_DRAGON_INFO = "Popup_Dragon_Info";
    public const string POP_DRAGON_LVUP = "Popup_Dragon_Lvup";
    public const string POP_GAMEFAILED = "Popup_Game_Failed";
    public const string POP_GAMESTART = "Popup_Game_Start";
    public const string POP_GAMESUCCESS = "Popup_Game_Success";
    public const string POP_HELP_RECEIVE = "Popup_helpreceived";
    public const string POP_INGAME_ITEM = "Popup_ingame_Item";
    public const string POP_INVITE_FRIEND = "Popup_Invite";
    public const string POP_ITEM_UNLOCK = "Popup_itemunlocked";
    public const string POP_MESSAGE_CENTER = "Popup_messagecenter";
    public const string POP_NEW_DRAGON = "Popup_NewDragon";
    public const string POP_NOMORE_JEWEL = "Popup_nomorejewel";
    public const string POP_NOMORE_LIVES = "Popup_nomorelife";
    public const string POP_LEVEL_OPEN = "Popup_OpenStage";
    public const string POP_PLAY = "Popup_Play";
    public const string POP_SCOMPLETE = "Popup_SComplete";
    public const string POP_SCORE_PASS = "Popup_scorepassed";
    public const string POP_SFAILED = "Popup_SFailed";
    public const string POP_COIN_SHOP = "Popup_shop_coin";
    public const string POP_JEWEL_SHOP = "Popup_shop_jewel";
    public const string POP_LIFE_SHOP = "Popup_shop_life";
    public const string POP_STAGE_COMPLETE = "Popup_stagecompleted";
    public const string POP_STAGE_UNLOCK = "Popup_stageunlock";	
    public const string POP_KEYBOX = "Popup_unlocknextstage";
    public const string POP_UPASSFRIEND = "Popup_UPassFriend";
    public const string POP_HOW_TO_PLAY = "Popup_HowToPlay";
    public const string POP_QUIT_GAME = "Popup_Quit_Level";
    public const string POP_EXIT_GAME = "Popup_Exit_Game";
    public const string POP_NETWORK_LOST = "Popup_NetworkLost";
    public const string POP_XMAS_EVENT = "Popup_XMAS_Event";
    public const string POP_NEWYEAR_EVENT = "Popup_newYear_event";
    public const string POP_VERSION_CHECK = "Popup_Version_Check";
    public const string POP_DAILYROULETTE = "Popup_DailyRoulette";


    /// <summary>
    /// These three and DRAGON_FACE_SPR already include their "Coll_Data/" folder, unlike the popup
    /// names above.
    /// </summary>
    public const string SPRITE1 = "Coll_Data/popup_sprite1";
    public const string SPRITE2 = "Coll_Data/popup_sprite2";
    public const string SPRITE3 = "Coll_Data/Popup_Sprite3";

    public const string DRAGON_FACE_SPR = "Coll_Data/Dragon_Img1";
    # endregion
    # region ### Block
    /// <summary>
    /// Two alternating background sprite names, per the existing comments. The BLOCK_ codes that
    /// follow pair a four-digit code with a sprite name.
    /// </summary>
    public const string BLOCK_BACK_1 = "bg_ingame_board_01";	// Block 뒤 배경
    public const string BLOCK_BACK_2 = "bg_ingame_board_02";	// Block 뒤 배경	
    public const string BLOCK_0101 = "ingame_block_1";	// Blockine_block_1 
    public const string BLOCK_0102 = "ingame_block_2";	// Blockine_block_2
    public const string BLOCK_0103 = "ingame_block_3";	// Blockine_block_3
    public const string BLOCK_0104 = "ingame_block_4";	// Blockine_block_4
    public const string BLOCK_0105 = "ingame_block_5";	// Blockine_block_5
    public const string BLOCK_0106 = "ingame_block_6";	// Blockine_block_6
    public const string BLOCK_0301 = "obstacle_flower";	// Flower
    public const string BLOCK_0501 = "ingame_block_rock";	// Ingame_block_rock
    public const string BLOCK_0701 = "ingame_block_net";	// Ingame_block_net
    public const string BLOCK_0803 = "Silver_03";	// Silver03
    public const string BLOCK_1504 = "ob_gold_04";	// Gold Pollution
    public const string BLOCK_1601 = "bomb_normal";	// Bomb

    public const string BLOCK_JAM_1 = "jam_001";
    public const string BLOCK_JAM_2 = "jam_002";
    public const string BLOCK_JAM_3 = "jam_003";

    public const string BIG_PIG_1 = "ob_pig_red";
    public const string BIG_PIG_2 = "ob_pig_blue";
    # endregion
    # region ### Material
    public const string BG_MATERIAL_PATH = "Image/BG_InGame/";		//BackGround
    public const string BG_LOBBY_MPATH = "Image/BG_Lobby/";		//BackGround
    public const string BG_STAGE = "M_Stage";
    public const string BG_LOBBY = "M_LStage";
    public const string BG_NAME = "BG_Img";
    # endregion

    # region ### Block
    /// <summary>
    /// BLOCK_DRA_FIRE_OBJPOOL holds "Dragon_Fire", the same string as EFF_PTR_DRA_FIRE, so both
    /// constants name one object.
    /// </summary>
    public const string BLOCK_BACK = "BackBlock" ;
    public const string BLOCK_USE = "UseBlock" ;
    public const string BLOCK_OBS_USE = "UseObsBlock" ;
    public const string BLOCK_FRAME = "UseBlockFrame" ;
    public const string BLOCK_COVER = "UseBlockCover" ;
    public const string BLOCK_OBJPOOL = "Block_Eff" ;
    public const string BLOCK_BACK_OBJPOOL = "BlockBack" ;
    public const string BLOCK_OBS_OBJPOOL = "Block_Obs" ;
    public const string BLOCK_FRAME_OBJPOOL = "Block_Frame" ;
    public const string BLOCK_DUMMY_OBJPOOL = "Block_Dummy";
    public const string BLOCK_FACE_OBJPOOL = "Lobby_Face";
    public const string RANK_FACE_OBJPOOL = "Rank_Face";
    public const string BLOCK_DRA_FIRE_OBJPOOL = "Dragon_Fire";
    public const string BLOCK_ROCK = "Block_Rock";
    public const string TAG_BLOCK	= "Block";
    # endregion
	
    # region ### Local Prefs
    public const string PREFS_FIRST_START = "Player_First_Start";
    public const string PREFS_FIRST_NETWORK = "Player_First_Network";
    public const string PREFS_AUTO_LOGIN = "Player_Auto_Login";
    public const string PREFS_INTRO = "Player_Intro";
    public const string PREFS_LIFE = "Player_Life";
    public const string PREFS_KEY_LOGIN_TIME = "Player_Key_Login_Time";
    public const string PREFS_KEY_REMAIN_TIME = "Player_KeyRemain_Time";
    public const string PREFS_KEY_NOLOGIN_TIME = "Player_Key_NoLogin_Time";
    public const string PREFS_KEY_NL_REMAIN_TIME = "Player_NL_KeyRemain_Time";
    public const string PREFS_LIFE_LOGIN_TIME = "Player_Life_Login_Time";
    public const string PREFS_LIFE_NOLOGIN_TIME = "Player_Life_NoLogin_Time";

    public const string PREFS_REMAIN_TIME = "RemainTime";

    public const string PREFS_NOLOGIN_DAILYROULLET = "Player_Daily_Time";
    public const string PREFS_FRIEND_TIME = "Player_Friend_Time";

    /// <summary>
    /// The numbered keys below are this prefix plus a digit, so "Dragon_New_POP_" + 3 equals
    /// PREFS_NEW_DRAGON_POP_3. Changing the prefix alone breaks that equality.
    /// </summary>
    public const string PREFS_NEW_DRAGON_POP = "Dragon_New_POP_";

    public const string PREFS_NEW_DRAGON_POP_1 = "Dragon_New_POP_1";
    public const string PREFS_NEW_DRAGON_POP_2 = "Dragon_New_POP_2";
    public const string PREFS_NEW_DRAGON_POP_3 = "Dragon_New_POP_3";
    public const string PREFS_NEW_DRAGON_POP_4 = "Dragon_New_POP_4";
    public const string PREFS_NEW_DRAGON_POP_5 = "Dragon_New_POP_5";
    public const string PREFS_NEW_DRAGON_POP_6 = "Dragon_New_POP_6";

    /// <summary>
    /// Same pattern for items: prefix plus 1 to 7 reproduces PREFS_NEW_ITEM_POP_1 through
    /// PREFS_NEW_ITEM_POP_7 exactly.
    /// </summary>
    public const string PREFS_NEW_ITEM_POP = "New_Item_Pop_";
    public const string PREFS_NEW_ITEM_POP_1 = "New_Item_Pop_1";
    public const string PREFS_NEW_ITEM_POP_2 = "New_Item_Pop_2";
    public const string PREFS_NEW_ITEM_POP_3 = "New_Item_Pop_3";
    public const string PREFS_NEW_ITEM_POP_4 = "New_Item_Pop_4";
    public const string PREFS_NEW_ITEM_POP_5 = "New_Item_Pop_5";
    public const string PREFS_NEW_ITEM_POP_6 = "New_Item_Pop_6";
    public const string PREFS_NEW_ITEM_POP_7 = "New_Item_Pop_7";

    public const string PREFS_ITEM_PPOP_1		= "Play_Item_Pop_1";

    public const string PREFS_ACTIONLINK = "Player_Action_Link";
    /// <summary>
    /// These three tutorial keys end in an underscore like the dragon and item prefixes, but no
    /// numbered forms are declared here.
    /// </summary>
    public const string PREFS_INGAME_TUTO = "Player_Tuto_Ingame_";
    public const string PREFS_LOBBY_TUTO = "Player_Tuto_Lobby_";
    public const string PREFS_POPUP_TUTO = "Player_Tuto_Popup_";
    public const string PREFS_COMBO_TUTO = "Player_Tuto_Combo";
    public const string PREFS_BLUE_TUTO = "Player_Tuto_Blue";
    public const string PREFS_RED_TUTO = "Player_Tuto_Red";

    /// <summary>
    /// Six credit names whose numeric suffixes rise from 52 to 1450.
    /// </summary>
    public const string ITEM_STR_1 = "credit_52";
    public const string ITEM_STR_2 = "credit_110";
    public const string ITEM_STR_3 = "credit_235";
    public const string ITEM_STR_4 = "credit_360";
    public const string ITEM_STR_5 = "credit_625";
    public const string ITEM_STR_6 = "credit_1450";
    # endregion

    # region ### NetWork
    /// <summary>
    /// In a regular C# string literal "\\" is a single backslash, so this path contains one
    /// separator after the drive.
    /// </summary>
    public const string LOCAL_ADDR = "d:\\GameData.xml";
    public const string LOCAL_FILENAME = "GameData.dat";
    public const string LOCAL_DATA_FILE = "LocalData.dat";
    public const string TEST_FILENAME = "TEST.xml";

    /// <summary>
    /// Script names carry no leading slash. The base address at the top of the class ends in a
    /// slash, so joining the two gives exactly one separator.
    /// </summary>
    public const string FIRST_START = "m_xml_gameinfo.php";
    public const string GAME_START = "m_xml_game_start.php";
    public const string GAME_END = "m_xml_game_end.php";

    public const string USE_JEWEL = "m_xml_exchange_credit.php";
    public const string BUY_JEWEL = "m_xml_buy_jewel.php";
    public const string BUY_JEWEL_NL = "m_xml_buy_jewel_nf.php";

    public const string USE_ITEM = "m_xml_use_item.php";

    public const string GAME_SYNC = "m_game_sync.php";
    public const string INVITE = "m_invite.php";
    public const string KEY_REQUEST = "m_key_request.php";
    public const string KEY_SEND = "m_key_send.php";
    public const string LEVEL_OPEN = "m_xml_open_tbox.php";	// Level Open
    public const string SEND_HEART = "m_item_send.php";
    public const string RECV_HEART = "m_xml_accept_gift.php";
    public const string REFRESH_MC = "m_xml_mc.php";
    public const string BUY_COIN_ITEM = "m_xml_buy_coin_item.php";	// Ingame Item
    public const string RANK_COIN = "m_xml_collect_friend_bonus.php";
    public const string NET_COUPON = "m_xml_coupon.php";
    public const string FREE_KEY = "m_xml_check_free_key.php";
    public const string NEWYEAR_EVENT = "m_xml_receipt_new_year_reward.php";
    public const string DAILYBOUNS = "m_xml_daily_bonus.php";

    # endregion

    # region ### Sound
    public const string SOUND_PLAY_BGM = "Player_Sound_BGM";
    public const string SOUND_PLAY_SFX = "Player_Sound_SFX";

    /// <summary>
    /// SOUND_BGM_CNT is 4, matching the four SOUND_B_ names below: lobby, ingame, success and fail.
    /// </summary>
    public const int SOUND_BGM_CNT = 4;

    /// <summary>
    /// Ending in a slash means SOUND_BGM_DIR + SOUND_B_LOBBY gives "Sound/BGM/lobby" with no extra
    /// separator.
    /// </summary>
    public const string SOUND_BGM_DIR = "Sound/BGM/";
    public const string SOUND_SFX_DIR = "Sound/SFX/";

    public const string SOUND_B_LOBBY = "lobby";
    public const string SOUND_B_INGAME = "ingame";
    public const string SOUND_B_SUCCESS = "success";
    public const string SOUND_B_FAILED = "fail";

    public const string SOUND_IG_BLOCK_1 = "block_1";
    public const string SOUND_IG_BLOCK_2 = "block_2";
    public const string SOUND_IG_BLOCK_3 = "block_3";
    public const string SOUND_IG_BLOCK_4 = "block_4";
    public const string SOUND_IG_BLOCK_5 = "block_5";
    /// <summary>
    /// The digit pairs 33, 41 and 51 follow the 3X3, 4X1 and 5X1 naming used by the combo effect
    /// constants.
    /// </summary>
    public const string SOUND_IG_COMBO_3 = "combo33";
    public const string SOUND_IG_COMBO_4 = "combo41";
    public const string SOUND_IG_COMBO_5 = "combo51";

    public const string SOUND_IG_FEAST_PANG = "feast_pang";
    public const string SOUND_IG_FEAST_TIME = "feast_time";
    public const string SOUND_IG_FINAL = "finale";
    public const string SOUND_IG_POINT = "point";

    // animation & result
    public const string SOUND_IG_DRAGON_OUT = "dragon_out";	//DragonOut
    public const string SOUND_IG_MOVE = "move";				// Move count -1
    public const string SOUND_IG_SHUFFLE = "shuffle";		//shuffle

    // item
    public const string SOUND_IG_FLOWER_IN = "flower_eat";		// Flower
    public const string SOUND_IG_FLOWER_OUT = "flower_overeat";	// flower_over eat
    public const string SOUND_IG_PIG = "pig_in";				// Piggy
    public const string SOUND_IG_PIG_STUN = "pig_stun";			// Pig Props Use
    public const string SOUND_IG_WATER = "watering";			// Nautilus
    public const string SOUND_IG_SPOON = "spoon";				// 숟가락 Item Use
    public const string SOUND_IG_STRAW = "straw";				// 빨대 Item Use
    public const string SOUND_IG_CLOUD = "cloud";				// 구름 Item Use
    public const string SOUND_IG_POUCH = "pouch";				// 주머니 Item Use
    public const string SOUND_IG_BUBBLE = "bubble";				// 거품 Item Use
    public const string SOUND_IG_WAND = "wand";					// 요술봉 Item Use

    // obstacle
    public const string SOUND_OBS_BARREL_IN = "cask_eat";		// Cask
    public const string SOUND_OBS_BARREL_OUT = "cask_out";		// Cask Out
    public const string SOUND_OBS_AMO = "ammonite";				// Ammo
    public const string SOUND_OBS_STONE = "stone";				// Stone
    public const string SOUND_OBS_NET = "net";					// Net
    public const string SOUND_OBS_MUD = "mud";					// Mud
    public const string SOUND_OBS_IVY_OFF = "ivy_off";			// Ivy Off
    public const string SOUND_OBS_IVY_ON = "ivy_on";			// Ivy On
    public const string SOUND_OBS_SILVER = "silver";			// Silver Break
    public const string SOUND_OBS_LIGHT = "light";				// Pollution Light
    public const string SOUND_OBS_CANNON_READY = "cannon_ready";// Cannon Ready
    public const string SOUND_OBS_CANNON_SHOOT = "cannon_shoot";// Cannon Shoot
    public const string SOUND_OBS_PEARL = "pearl";				// Pearl
    public const string SOUND_OBS_BOMB1 = "bomb_1";				// Bomb Ready
    public const string SOUND_OBS_BOMB2 = "bomb_2";				// Bomb Explosion


    public const string SOUND_COIN = "coin";
    public const string SOUND_CLICK = "click";
    public const string SOUND_FRIEND_PASS = "friend_pass";

    /// <summary>
    /// The four daily-spin clip names all share the "lobby_dailyspin_" prefix.
    /// </summary>
    public const string SOUND_DAILYSPIN_PIN		= "lobby_dailyspin_pinsound";
    public const string SOUND_DAILYSPIN_END1	= "lobby_dailyspin_1-2_end";
    public const string SOUND_DAILYSPIN_LOOP1	= "lobby_dailyspin_1-1_spinloop_simple";
    public const string SOUND_DAILYSPIN_LOOP2	= "lobby_dailyspin_2-1_spinloop";
    # endregion
}
