/// <summary>
/// The connection code that the Android plug-in's GetNetworkStatus returns; Plugin_Manager counts
/// MOBILE and WIFI as online and anything else as offline. The numbers must be the plug-in's.
/// </summary>
public enum eNetworkType
{
    MOBILE_WIFI_NONE = 0,   // 연결 없음
    MOBILE = 1,             // 모바일 데이터
    WIFI = 2,               // 와이파이
};
