/// <summary>
/// Whether InGameScene hands the frame to the player's input or to BlockManager.BlockLogic.
/// INPUT is 0, so a BlockManager that has not been set yet waits for input.
/// </summary>
public enum LogicStatus
{
    INPUT = 0,      // 인풋 처리
    LOGIC,          // 로직 처리
};
