/// <summary>
/// Values of CBlockObstacle.m_iAtkMet for a dragon attack on the boss pig. After PROPER_ATTACK_1
/// (the first fire of the stage) the turn goes back to input; after PROPER_ATTACK_0 (a full gauge
/// during a turn) the turn goes on.
/// </summary>
public class DRAGON_ATTACK_MET
{
    public const int PROPER_ATTACK_0 = 0;
    public const int PROPER_ATTACK_1 = 1;
}
