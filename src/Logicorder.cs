/*
 * Names the in-game logic steps as consecutive integers starting at NONE = 0.
 */
using ui;

public enum Logicorder
{
    NONE = 0,

    /// <summary>
    /// FIRST_FIRE is 1 and FEASTTIME_EFFECT is 40; each member is the previous one plus one, so
    /// inserting a name shifts every later value.
    /// </summary>
    FIRST_FIRE,
    MOVE_DV,
    ITEM,
    CHECK_USER,
    PLAYER_COMBO_CHECK,
    SET_PLAYER_SCORE,
    CHECK_ICE_PEPPER,
    CHECK_DEL_BLOCK,
    CHECK_OBS_PREV,
    MATCH_EFFECT,
    MATCH_EFF_EXCUTE,
    POINT,
    DELETE,
    DELETE_SG,
    DELETE_EFFECT,
    DRAGON_GAUGE,
    BLOCK_MOVE,
    MOVE_V,
    FRAME_CHECK,
    COMBOCHECK,
    OBS_PIG,
    OBS_FLOWER,
    OBS_BARREL,
    OBS_BARREL_POLL,
    OBS_IVY,
    OBS_CANNON,
    OBS_BOMB,
    OBS_FOG,
    EXCUTE_OBS,
    EXCUTE_OBS_EFFECT,
    DRAGON_GAUGE_CHECK,
    BIGPIG_BEHAVOIR,
    FRAME_END_CHECK,
    BLOCK_COMBO_TEXT,
    LEVEL_CLEAR_CHECK,
    LEVEL_CLEAR_EFFECT,
    SHUFFLE,
    SHUFFLE_EFFECT,
    FEASTTIME,
    FEASTTIME_EFFECT,

    /// <summary>
    /// The SUB_ members continue the count, from 41 up to SUB_STAGE_END at 60.
    /// </summary>
    SUB_BLOCK_COLLECT,
    SUB_CHECK_DEL_BLOCK,
    SUB_CHECK_OBS_PREV,
    SUB_SET_PLAYER_SCORE,
    SUB_PLAYER_COMBO_CHECK,
    SUB_POINT,
    SUB_DELETE_SG,
    SUB_DELETE,
    SUB_OBS_FOG,
    SUB_BLOCKMOVE,
    SUB_MOVE_V,
    SUB_MATCH_EFFECT,
    SUB_MATCH_EFF_EXCUTE,
    SUB_FRAME_CHECK,
    SUB_OBS_BARREL,
    SUB_OBS_BARREL_POLL,
    SUB_OBS_CANNON,
    SUB_OBS_BOMB,
    SUB_CHECK,
    SUB_STAGE_END,

    PAUSE,
    /// <summary>
    /// LENGTH equals 62, one more than PAUSE, so it counts every member before it, NONE included.
    /// </summary>
    LENGTH
};
