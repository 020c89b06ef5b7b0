using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Xml;

/// <summary>
/// Reads a bundle list from XML, splits the bundles into cached and not cached, then loads each
/// bundle's GameObject into m_AssetData by name.
/// </summary>
public class AssetBundleManager : MonoBehaviour
{
    /// <summary>
    /// Holds one child element of the XML list. The Version value is the one passed to the cache,
    /// and Size is only used to add up the download total.
    /// </summary>
    private struct Asset_Data
    {
        public string Name;
        public int Version;
        public string URL;
        public long Size;
    }

    static AssetBundleManager m_Inst = null;
    public static AssetBundleManager PTR
    {
        get
        {
            if (null == m_Inst)
            {
                m_Inst = FindObjectOfType(typeof(AssetBundleManager)) as AssetBundleManager;
            }
            if (null == m_Inst)
            {
                // The fallback object is named "UIManager", not "AssetBundleManager".
                GameObject obj = new GameObject("UIManager");
                m_Inst = obj.AddComponent<AssetBundleManager>();
            }
            return m_Inst;
        }
    }

    public Dictionary<string, GameObject> m_AssetData;          // 인스턴스화 할 Prefab 을 가진다.
    public long m_lDownLoad_Size;                              // 다운로드 하는 용량
    public string m_sXML_URL;                                   // XML 파일 경로

    List<Asset_Data> m_Asset_Data;                              // XML 파일에서 읽은 정보를 가진다.
    List<Asset_Data> m_DownLoad_Data;                           // 캐싱 버전안에 번들 정보가 없을 경우 다운로드할 Asset을 구분하기 위함 버전이 다를 경우 삭제
    List<Asset_Data> m_Load_Data;                               // 캐싱 버전안에 번들 정보가 있을 경우

    Asset_Data m_AD;                                            // XML 파일의 자료 저장

    XmlDocument xmlDoc;                                         // XML 파일 사용 변수
    XmlNodeList NodeList;                                       // XML 노드 변수

    /********* 로딩바에 따른 변수 ********************/
    public string m_sUIName;                                    // 현재 진행 중인 UIName
    public int m_iUIMaxCnt;                                     // 가져올 UI 전체 리스트 수
    public int m_iUICurrCnt;                                    // 현재까지 가져온 UI 수
    public string m_sUIPer;                                     // UI 진행 퍼센테이지 나타냄
    /*************************************************/

    //============================ 초기화 =============================
    public void FirstInit()
    {
        // FirstInit must run before loadAssetBundle, or the lists are null. The URL is cleared
        // here, so it must be set after this call.
        m_sXML_URL = string.Empty;
        m_AssetData = new Dictionary<string, GameObject>();
        m_lDownLoad_Size = 0;
        m_Asset_Data = new List<Asset_Data>();
        m_DownLoad_Data = new List<Asset_Data>();
        m_Load_Data = new List<Asset_Data>();
        // This is 100 MB (1024 * 1024 * 100 = 104,857,600 bytes).
        Caching.maximumAvailableDiskSpace = (1024 * 1024 * 100);//캐싱할 용량 용량

        m_sUIName = string.Empty;
        m_iUIMaxCnt = 0;
        m_iUICurrCnt = 0;
        m_sUIPer = string.Empty;
    }

    //===================================  Get Information From XML ==================================
    public void loadAssetBundle()
    {
        StartCoroutine(CheckAssetBundle());
    }

    /// <summary>
    /// Waits for the cache to be ready before fetching the list, because the version checks used
    /// later depend on it.
    /// </summary>
    IEnumerator CheckAssetBundle()
    {
        while (!Caching.ready) yield return null;

        WWW www = new WWW(m_sXML_URL);
        yield return www;

        if (string.IsNullOrEmpty(www.error))
        {
            xmlDoc = new XmlDocument();
            // External resolution is turned off, so the XML document loads no external entities or
            // DTDs.
            xmlDoc.XmlResolver = null;
            xmlDoc.LoadXml(www.text);
            NodeList = xmlDoc.SelectNodes("/*");

            // Each child of the first top-level node must have Name, Version, URL and Size
            // attributes. A missing attribute throws, and a value that is not a number makes
            // Convert throw.
            for (int i = 0; i < NodeList[0].ChildNodes.Count; ++i)
            {
                m_AD = new Asset_Data();
                m_AD.Name = NodeList[0].ChildNodes[i].Attributes["Name"].Value;
                m_AD.Version = System.Convert.ToInt32(NodeList[0].ChildNodes[i].Attributes["Version"].Value);
                m_AD.URL = NodeList[0].ChildNodes[i].Attributes["URL"].Value;
                m_AD.Size = System.Convert.ToInt64(NodeList[0].ChildNodes[i].Attributes["Size"].Value);
                m_Asset_Data.Add(m_AD);
            }
            m_iUIMaxCnt = m_Asset_Data.Count;
            // Moving on to the asset step is only signalled on success. On an error the status
            // stays unchanged.
            Main.PTR.m_iLoginStatus = (int)LoginStatus.ASSET_OBJ;
        }
        else
        {
            Debug.Log("에셋 번들 로드 실패 : 게임 종료");
            Application.Quit();
        }
    }

    //=================================== Get Pool Manager Prefab From XML ========================================
    public void LoadAssetBundleObject()
    {
        // This runs before the coroutine starts, so both lists are filled before the first load.
        CheckAssetBundle_Download(); // XML 안에 정보를 비교하여 로드할 파일들을 다운로드

        StartCoroutine(LoadAssetBundle());
    }

    /// <summary>
    /// Cached bundles are loaded first, then downloaded ones. m_iUICurrCnt counts up to m_iUIMaxCnt
    /// across both loops.
    /// </summary>
    IEnumerator LoadAssetBundle()
    {
        //==================================== Load =====================================
        for (int i = 0; i < m_Load_Data.Count; i++)
        {
            ++m_iUICurrCnt;
            m_sUIName = m_Load_Data[i].Name;

            WWW www = WWW.LoadFromCacheOrDownload(m_Load_Data[i].URL, m_Load_Data[i].Version);
            yield return www;
            if (!string.IsNullOrEmpty(www.error))
            {
                Debug.Log("에셋 로드 실패 : " + m_Load_Data[i].Name);
                continue;
            }

            // The bundle is disposed right after its prefab is taken out. Unity keeps the loaded
            // GameObject, but the bundle is not unloaded.
            GameObject m_goTemp = www.assetBundle.Load(m_Load_Data[i].Name, typeof(GameObject)) as GameObject;
            // Dictionary.Add throws on a repeated key, so each Name in the XML must be unique.
            m_AssetData.Add(m_Load_Data[i].Name, m_goTemp);
            www.Dispose();
            Debug.Log("에셋 로드 완료 : " + m_Load_Data[i].Name);
        }

        //=================================== Download ===================================
        for (int i = 0; i < m_DownLoad_Data.Count; i++)
        {
            ++m_iUICurrCnt;
            m_sUIName = m_DownLoad_Data[i].Name;

            WWW www = WWW.LoadFromCacheOrDownload(m_DownLoad_Data[i].URL, m_DownLoad_Data[i].Version);
            yield return www;
            if (!string.IsNullOrEmpty(www.error))
            {
                Debug.Log("에셋 로드 실패 : " + m_DownLoad_Data[i].Name);
                continue;
            }

            GameObject m_goTemp = www.assetBundle.Load(m_DownLoad_Data[i].Name, typeof(GameObject)) as GameObject;
            m_AssetData.Add(m_DownLoad_Data[i].Name, m_goTemp);
            www.Dispose();
            Debug.Log("에셋 다운로드 완료 : " + m_DownLoad_Data[i].Name);
        }

        Debug.Log("에셋 번들 인스턴스 데이터 로드 완료");

        // This status is only set after both loops have run; a bundle that fails to download is
        // skipped. An exception in either loop stops the coroutine before it gets here.
        Main.PTR.m_iLoginStatus = (int)LoginStatus.ASSET_CREATE;
    }

    /// <summary>
    /// The lists are appended to and never cleared, so running this twice adds every bundle again,
    /// which makes the Add calls above throw. Only the size total is reset.
    /// </summary>
    public void CheckAssetBundle_Download()
    {
        m_lDownLoad_Size = 0;
        for (int i = 0; i < m_Asset_Data.Count; i++)
        {
            // A bundle counts as cached only when this exact URL and version pair is in the cache.
            // Changing either one puts the bundle in the download list.
            if (false == Caching.IsVersionCached(m_Asset_Data[i].URL, m_Asset_Data[i].Version))
            {
                m_lDownLoad_Size += m_Asset_Data[i].Size; // 다운로드 수치

                m_DownLoad_Data.Add(m_Asset_Data[i]); // 버전이 다르면 다운로드
            }
            else//캐시에서 로드
            {
                m_Load_Data.Add(m_Asset_Data[i]); // 버전이 같으면 로드
            }
        }
    }

    #region Debug
    public void Test()
    {
        Debug.Log("A : " + Caching.spaceFree);
        Debug.Log("B : " + Caching.spaceOccupied);

        List<string> TempKeys = new List<string>(m_AssetData.Keys);

        for (int i = 0; i < TempKeys.Count; i++)
        {
            // Each copy is placed 640 units to the right of the one before, starting at x = 1500,
            // so the third one is at 2780.
            Instantiate(m_AssetData[TempKeys[i]], new Vector3(1500 + (i * 640), 0, 0), Quaternion.identity);
        }
    }
    #endregion
}
