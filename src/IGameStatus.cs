/// <summary>
/// A scene state that Main runs: ChangeGameStatus calls OnExit on the old state and OnEnter on the
/// new one, and Main.Update calls OnUpdate on the current one every frame.
/// </summary>
public interface IGameStatus
{
    void OnEnter();     // 상태 진입
    void OnUpdate();    // 매 프레임
    void OnExit();      // 상태 종료
};
