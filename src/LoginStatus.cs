/// <summary>
/// Steps of Main.m_iLoginStatus set by AssetBundleManager; LogoScene.OnUpdate takes each one on.
/// ASSET_OBJ (6) shows the download question, ASSET_CREATE (10) shows the login screen.
/// </summary>
public enum LoginStatus
{
    ASSET_OBJ = 6,          // 에셋 목록 로드 완료
    ASSET_CREATE = 10,      // 에셋 번들 로드 완료
};
