/// <summary>
/// One clear goal of a stage: the block code, how many are needed and how many are done.
/// This is a value type, so callers copy an entry out of GOALBLOCK, change it and store it back.
/// </summary>
public struct GoalBlock
{
    public string BlockID;      // 목표 블록 코드
    public int m_iGoalCnt;      // 목표 개수
    public int m_iCurrCnt;      // 현재 개수
};
