/*
 * Login game state: entering it sets Main's scene name to "LoginScene", clears the stored level
 * and removes stage prefabs, while its per-frame and exit hooks do nothing.
 */
using UnityEngine;

public class LoginScene : GameStatus, IGameStatus
{
    public LoginScene() { }


    #region Singleton
    static LoginScene obj = null;
    /// <summary>
    /// Created lazily and then reused, so Main can match the current state against this instance by
    /// reference.
    /// </summary>
    public static LoginScene OBJ
    {
        get
        {
            if (null == obj)
            {
                obj = new LoginScene();
                return obj;
            }
            return obj;
        }
    }
    #endregion
    public void OnEnter()
    {
        Main.PTR.m_Scene = "LoginScene";
        Main.PTR.m_Level = string.Empty;    // 인게임씬 이외일 경우 각 레벨 값을 초기화시킴

        UIMGR.DeleteStagePrefab();          // InGameScene 이후에 나타나는 카드를 삭제함
    }

    public void OnUpdate()
    {
    }
    public void OnExit()
    {

    }

}
