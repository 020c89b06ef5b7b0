/*
 * Shows a cross-promotion web page in a UniWebView and declares the XmlSerializer binding classes
 * for a game-data XML document. CrossPromotion_Button creates a GameObject with a UniWebView
 * component and calls SetInstallList to build the request URL from the installed-package list that
 * Plugin_Manager returns. It then subscribes three handlers and starts loading while a loading
 * indicator is shown. OnLoadComplete reveals the view or tears it down, OnReceivedMessage turns
 * page messages into a store link, an app launch or a close, and OnApplicationPause tears down any
 * open view. The XML classes map a PIGDRAGON root element, its attributes and its child sections
 * onto public string fields and arrays of repeated entries.
 */
using UnityEngine;
using System;
using System.IO;
using System.Xml;
using System.Collections.Generic;

public class WebView : MonoBehaviour 
{
    /// <summary>
    /// Container created each time the page opens; destroying it also destroys the UniWebView
    /// component attached to it. CrossPromotion_Button returns early while this is non-null. It is
    /// never set back to null by hand: after Destroy, Unity's overloaded equality reports the
    /// destroyed object as null, and that is what lets the page open again.
    /// </summary>
    private GameObject m_goWebView = null;
    
    /// <summary>
    /// Non-null only between CrossPromotion_Button and a teardown. OnApplicationPause uses that to
    /// decide whether there is anything to close, and OnWebViewClosed compares against it.
    /// </summary>
    private UniWebView  _webView;
    /// <summary>
    /// Rebuilt from scratch by SetInstallList on every opening, then assigned to the view just
    /// before Load.
    /// </summary>
    private string      URL = string.Empty;
    /// <summary>
    /// Holds the installed package names that pass the substring test in SetInstallList, in the
    /// order the plugin reported them. It is cleared at the start of each rebuild, so repeated
    /// openings do not pile up duplicates.
    /// </summary>
    private List<string> DorteRia_Install = new List<string>();              // 크로스프로모션 앱 리스트

    /// <summary>
    /// The one completion callback for the page load. On success it hides the indicator that
    /// CrossPromotion_Button turned on and shows the view, so the page appears only after it has
    /// loaded. On failure it runs the same teardown as the close message: unsubscribe the handlers,
    /// drop the reference, destroy the container.
    /// </summary>
    private void OnLoadComplete(UniWebView webView, bool success, string errorMessage) 
    {
        if (success)
        {
            Debug.Log("웹뷰 로드 성공 : 화면에 뿌린다");

            UIManager.PTR.ShowLoading(false);  // 크로스 프로모션 이미지 render complete. 로딩 이미지 off
            // Show is deferred until here; CrossPromotion_Button only calls Load, so the view
            // stays hidden while the page loads.
            _webView.Show();
        }
        else
        {
            Debug.Log("UniWebView Load Failed");
            UIManager.PTR.ShowLoading(false);
            // Handlers are removed before the reference is cleared, because once _webView is null
            // the instance needed to unsubscribe can no longer be reached.
            _webView.OnLoadComplete -= OnLoadComplete;
            _webView.OnReceivedMessage -= OnReceivedMessage;
            _webView.OnWebViewShouldClose -= OnWebViewClosed;
            _webView = null;
            // Unity defers Destroy to the end of the frame. m_goWebView still points at the
            // object, and the null guard in CrossPromotion_Button passes only after destruction
            // has actually happened.
            Destroy(m_goWebView);
        }
    }

    /// <summary>
    /// Dispatches messages that the page sends through the uniwebview scheme, choosing by
    /// message.path. marketurl and run_app must match exactly, while any path that merely contains
    /// "close" (for example "closeview") triggers the teardown. The three tests are separate ifs,
    /// so each one is checked against every message.
    /// </summary>
    private void OnReceivedMessage(UniWebView webView, UniWebViewMessage message) 
    {
        Debug.Log("Message : " + message);
        Debug.Log("Message Path : " + message.path);
        Debug.Log("Message RawMsg : " + message.rawMessage);

        // marketurl
        if (string.Equals(message.path, "marketurl"))
        {
            string url = message.rawMessage.Replace("uniwebview://marketurl?url=", string.Empty);
            // The web view is left open after handing the address to the operating system.
            Application.OpenURL(url);
        }

        // run_app
        if (string.Equals(message.path, "run_app"))
        {
            string name = message.rawMessage.Replace("uniwebview://run_app?package=", string.Empty);
            Debug.Log("Name : " + name);

            Start_Install_App(name);
        }

        //  close
        if (message.path.Contains("close"))
        {
            //  close webview
            _webView.Hide();
            
            // Same teardown as the failure branch of OnLoadComplete. Hide runs first, while the
            // reference is still valid.
            _webView.OnLoadComplete -= OnLoadComplete;
            _webView.OnReceivedMessage -= OnReceivedMessage;
            _webView.OnWebViewShouldClose -= OnWebViewClosed;
            
            _webView = null;
            Destroy(m_goWebView);
        }
    }

    // when app close
    private bool OnWebViewClosed(UniWebView webView) 
    {
        // Called by UniWebView when a view asks to close. It returns true only when that view is
        // the instance currently held in _webView. After a teardown _webView is null, so any
        // instance gets false.
        Debug.Log("UniWebView : WebView Closed");
        // Allow destory.
        return (webView == _webView);
    }

    /// <summary>
    /// Unity calls this both when the app pauses and when it resumes. pauseStatus is not checked,
    /// so an open page is torn down on either event.
    /// </summary>
    void OnApplicationPause(bool pauseStatus)
    {
        Debug.Log("OnApplicationPause");
        // When no page is open, which is the usual case, the whole method does nothing but log.
        if (_webView != null)
        {
            _webView.Hide();
            // The indicator is cleared here as well: the handlers are unsubscribed just below, so
            // a pause during loading would otherwise leave it on with no OnLoadComplete to turn it
            // off.
            UIManager.PTR.ShowLoading(false);
            _webView.OnLoadComplete -= OnLoadComplete;
            _webView.OnReceivedMessage -= OnReceivedMessage;
            _webView.OnWebViewShouldClose -= OnWebViewClosed;
            _webView = null;
            Destroy(m_goWebView);
        }
    }

    /// <summary>
    /// Rebuilds DorteRia_Install and URL from the plugin's installed-app list. The plugin string is
    /// split on commas and filtered by a fixed substring. The matching names are written as a
    /// JSON-style array into the install_apps query parameter. CrossPromotion_Button must call this
    /// before it assigns _webView.url.
    /// </summary>
    public void SetInstallList()
    {
        string[] m_szInstallList;
        string m_sGetInstllString = string.Empty;

        // Treated as a comma-separated list of package names. Split does no trimming, so spaces
        // around the commas stay inside the pieces and end up inside the quoted entries.
        m_sGetInstllString = Plugin_Manager.PTR.GetInstalAppList();
        // An empty string splits into a single empty piece, which fails the substring test, so an
        // empty plugin result leaves the list empty.
        m_szInstallList = m_sGetInstllString.Split(',');

        DorteRia_Install.Clear();
        for (int i = 0; i < m_szInstallList.Length; i++)
        {
            // This is a substring test, so a package matches wherever "com.dorteria" appears in its
            // name, not only at the start.
            if (m_szInstallList[i].Contains("com.dorteria"))
                DorteRia_Install.Add(m_szInstallList[i]);
        }

        // 크로스 프로모션 URL 세팅
        URL = "https://crosspromo.example/crosspromotion/index.php?";
        // Parameters are appended in a fixed order, each followed by "&". install_apps comes last,
        // so it needs no trailing separator.
        URL += "call_appname=YOUR_FACEBOOK_APP_ID&";
        URL += "device=" + Main.PTR.m_sDevice + "&";
        // Opens a JSON object whose apps array is closed either by the last loop iteration or by
        // the empty-list check after the loop.
        URL += "install_apps={\"apps\":[";

        // Each entry is quoted; every entry but the last gets a trailing comma, and the last one
        // also closes the array and the object. For the names a and b the parameter becomes
        // install_apps={"apps":["a","b"]}.
        for (int i = 0; i < DorteRia_Install.Count; i++)
        {
            if (DorteRia_Install.Count - 1 > i)
            {
                URL += "\"" + DorteRia_Install[i] + "\",";
            }
            else
            {
                URL += "\"" + DorteRia_Install[i] + "\"]}";
            }
        }
        // With an empty list the loop appends nothing, so the closing brackets are added here,
        // giving install_apps={"apps":[]}.
        if (DorteRia_Install.Count == 0)
            URL += "]}";
    }

    /// <summary>
    /// Thin wrapper over the plugin launcher. OnReceivedMessage calls it with the package name
    /// taken from a run_app message.
    /// </summary>
    public void Start_Install_App(string package_name)
    {
        Plugin_Manager.PTR.Run_Application(package_name);
    }

    /// <summary>
    /// Opens the page. The two guards return early if a page is already open, so repeated calls
    /// while it loads or shows do nothing. Otherwise it builds the URL, subscribes the handlers,
    /// loads, and turns the indicator on. OnLoadComplete or OnApplicationPause turns the indicator
    /// off again.
    /// </summary>
    public void CrossPromotion_Button()
    {
        // While a container exists, the method returns before touching anything; only a completed
        // teardown lets a new one be created.
        if ( m_goWebView == null)
            m_goWebView = new GameObject("WebView");
        else
            return;

        // A fresh GameObject has no UniWebView, so this branch normally adds one. The else return
        // applies only if _webView was left set after its container was gone.
        if( _webView == null)
            _webView = m_goWebView.AddComponent<UniWebView>();
        else
            return;

        // Google play, app store 리스트 저장
        SetInstallList();

        // Subscribed before Load so the completion and message callbacks are attached before any
        // page event can fire.
        _webView.OnLoadComplete += OnLoadComplete;
        _webView.OnReceivedMessage += OnReceivedMessage;
        _webView.OnWebViewShouldClose += OnWebViewClosed;

        _webView.insets = new UniWebViewEdgeInsets(1, 1, 1, 1);
        // URL is read here, so SetInstallList must already have run in this method. Reading it
        // earlier would load the previous opening's URL, or an empty string on the first opening.
        _webView.url = URL;
        _webView.Load();
        // Every outcome turns this off again: load success, load failure, or an application pause.
        UIManager.PTR.ShowLoading(true);
    }
}




#region XML

/// <summary>
/// xml 파일 binding
/// </summary>
[System.Xml.Serialization.XmlRoot("PIGDRAGON")]
public class PIGDRAGON
{
    /// <summary>
    /// XmlRoot binds this class to a document element named PIGDRAGON. Each XmlAttribute field
    /// receives the same-named attribute of that element as raw text. Callers do any numeric or
    /// date parsing themselves, and an absent attribute leaves its field null.
    /// </summary>
    [System.Xml.Serialization.XmlAttribute("mid")]
    public string mid;
    [System.Xml.Serialization.XmlAttribute("uid")]
    public string uid;
    [System.Xml.Serialization.XmlAttribute("game_level")]
    public string game_level;
    [System.Xml.Serialization.XmlAttribute("star_point")]
    public string star_point;
    /// <summary>
    /// The star_point_NNNN members are separate attributes with fixed suffixes. XmlSerializer maps
    /// each attribute name to exactly one member, so another suffix needs another field.
    /// </summary>
    [System.Xml.Serialization.XmlAttribute("star_point_0101")]
    public string star_point_0101;
    [System.Xml.Serialization.XmlAttribute("star_point_0102")]
    public string star_point_0102;
    [System.Xml.Serialization.XmlAttribute("star_point_0103")]
    public string star_point_0103;
    [System.Xml.Serialization.XmlAttribute("star_point_0104")]
    public string star_point_0104;
    [System.Xml.Serialization.XmlAttribute("star_point_0105")]
    public string star_point_0105;
    [System.Xml.Serialization.XmlAttribute("star_point_0106")]
    public string star_point_0106;
    [System.Xml.Serialization.XmlAttribute("wdate")]
    public string wdate;
    [System.Xml.Serialization.XmlAttribute("coin")]
    public string coin;
    [System.Xml.Serialization.XmlAttribute("credit")]
    public string credit;
    [System.Xml.Serialization.XmlAttribute("life")]
    public string life;
    [System.Xml.Serialization.XmlAttribute("max_life")]
    public string max_life;
    [System.Xml.Serialization.XmlAttribute("fb_fname")]
    public string fb_fname;
    [System.Xml.Serialization.XmlAttribute("fb_name")]
    public string fb_name;
    [System.Xml.Serialization.XmlAttribute("fb_imgsrc")]
    public string fb_imgsrc;
    [System.Xml.Serialization.XmlAttribute("total_spend")]
    public string total_spend;
    [System.Xml.Serialization.XmlAttribute("total_play")]
    public string total_play;
    [System.Xml.Serialization.XmlAttribute("neighbor_count")]
    public string neighbor_count;
    [System.Xml.Serialization.XmlAttribute("life_reward_date")]
    public string life_reward_date;
    [System.Xml.Serialization.XmlAttribute("start_unix_time")]
    public string start_unix_time;
    [System.Xml.Serialization.XmlAttribute("level_zone")]
    public string level_zone;
    [System.Xml.Serialization.XmlAttribute("sound_stat")]
    public string sound_stat;
    [System.Xml.Serialization.XmlAttribute("life_process_time")]
    public string life_process_time;
    [System.Xml.Serialization.XmlAttribute("unix_life_reward_date")]
    public string unix_life_reward_date;
    [System.Xml.Serialization.XmlAttribute("dailyspin")]
    public string dailyspin;
    [System.Xml.Serialization.XmlAttribute("days")]
    public string days;
    [System.Xml.Serialization.XmlAttribute("dailyspin_leftTime")]
    public string dailyspin_leftTime;
    [System.Xml.Serialization.XmlAttribute("xmas_event_left_time")]
    public string xmas_event_left_time;
    [System.Xml.Serialization.XmlAttribute("new_year_event_left_time")]
    public string new_year_event_left_time;

    /// <summary>
    /// Each child section is a single element deserialized into its own class. A section missing
    /// from the document leaves its field null, so readers must check it before indexing into its
    /// array.
    /// </summary>
    [System.Xml.Serialization.XmlElement("DAILYBONUSINFO")]
    public XML_DailyBonus m_DailyBonusInfo;
    [System.Xml.Serialization.XmlElement("GAMEINFO")]
    public XML_Game m_GameInfo;
    [System.Xml.Serialization.XmlElement("ITEMINFO")]
    public XML_Item m_ItemInfo;
    [System.Xml.Serialization.XmlElement("LIFEITEMINFO")]
    public XML_LifeItem m_LifeItemInfo;
    [System.Xml.Serialization.XmlElement("MESSAGEINFO")]
    public XML_Message m_MessageInfo;
    [System.Xml.Serialization.XmlElement("TBOXINFO")]
    public XML_TBOX m_TBoxInfo;
    [System.Xml.Serialization.XmlElement("INVITEINFO")]
    public XML_Invite m_InviteInfo;
    [System.Xml.Serialization.XmlElement("OPTIONINFO")]
    public XML_Option m_OptionInfo;
    [System.Xml.Serialization.XmlElement("BLOCKINFO")]
    public XML_Block m_BlockInfo;
    [System.Xml.Serialization.XmlElement("GAMETEXT")]
    public XML_GameText m_GameText;
    [System.Xml.Serialization.XmlElement("STAGEINFO")]
    public XML_Stage m_StageInfo;
    [System.Xml.Serialization.XmlElement("COINPRICEINFO")]
    public XML_CoinPrice m_CoinPriceInfo;
    [System.Xml.Serialization.XmlElement("LIFEPRICEINFO")]
    public XML_LifePrice m_LifePriceInfo;
    [System.Xml.Serialization.XmlElement("CREDITPRICEINFO")]
    public XML_CreditPrice m_CreditPriceInfo;
    [System.Xml.Serialization.XmlElement("DRAGONINFO")]
    public XML_Dragon m_DragonInfo;
    [System.Xml.Serialization.XmlElement("FRIENDSINFO")]
    public XML_Friend m_FriendInfo;
}

//---------------------------------------------------------------------------- Block Info structure
/// <summary>
/// 블럭 정보
/// </summary>
[System.Serializable]
public class XML_Block
{
    /// <summary>
    /// XmlElement on an array, with no XmlArray wrapper, makes the repeated BLOCK elements sit
    /// directly inside BLOCKINFO. For example, two BLOCK children fill a two-element array in
    /// document order.
    /// </summary>
    [System.Xml.Serialization.XmlElement("BLOCK")]
    public XML_CBlock[] m_block;
}

/// <summary>
/// Holds one BLOCK element, with every flag and id kept as text. The iid members cover suffixes 1
/// to 6 and 12 only; XmlSerializer skips attributes it has no member for by default, so any other
/// suffix is not bound.
/// </summary>
[System.Serializable]
public class XML_CBlock
{
    [System.Xml.Serialization.XmlAttribute("bid")]
    public string bid;
    [System.Xml.Serialization.XmlAttribute("code")]
    public string code;
    [System.Xml.Serialization.XmlAttribute("name")]
    public string name;
    [System.Xml.Serialization.XmlAttribute("goal_enable")]
    public string goal_enable;
    [System.Xml.Serialization.XmlAttribute("spill_enable")]
    public string spill_enable;
    [System.Xml.Serialization.XmlAttribute("random_enable")]
    public string random_enable;
    [System.Xml.Serialization.XmlAttribute("fix_enable")]
    public string fix_enable;
    [System.Xml.Serialization.XmlAttribute("obstacle")]
    public string obstacle;
    [System.Xml.Serialization.XmlAttribute("delete_way")]
    public string delete_way;
    [System.Xml.Serialization.XmlAttribute("phase")]
    public string phase;
    [System.Xml.Serialization.XmlAttribute("phase_code")]
    public string phase_code;
    [System.Xml.Serialization.XmlAttribute("reiteration")]
    public string reiteration;
    [System.Xml.Serialization.XmlAttribute("create_enable")]
    public string create_enable;
    [System.Xml.Serialization.XmlAttribute("set_enable")]
    public string set_enable;
    [System.Xml.Serialization.XmlAttribute("is_blockFrame")]
    public string is_blockFrame;
    [System.Xml.Serialization.XmlAttribute("iid_1")]
    public string iid_1;
    [System.Xml.Serialization.XmlAttribute("iid_2")]
    public string iid_2;
    [System.Xml.Serialization.XmlAttribute("iid_3")]
    public string iid_3;
    [System.Xml.Serialization.XmlAttribute("iid_4")]
    public string iid_4;
    [System.Xml.Serialization.XmlAttribute("iid_5")]
    public string iid_5;
    [System.Xml.Serialization.XmlAttribute("iid_6")]
    public string iid_6;
    [System.Xml.Serialization.XmlAttribute("iid_12")]
    public string iid_12;
    [System.Xml.Serialization.XmlAttribute("is_surround")]
    public string is_surround;
    [System.Xml.Serialization.XmlAttribute("shuffle_enable")]
    public string shuffle_enable;
    [System.Xml.Serialization.XmlAttribute("dp_idx")]
    public string dp_idx;
}
//---------------------------------------------------------------------------- Block Info structure @END

//---------------------------------------------------------------------------- Coin Price structure
/// <summary>
/// 코인 가격
/// </summary>
[System.Serializable]
public class XML_CoinPrice
{
    /// <summary>
    /// Uses the same flat-array pattern: repeated COINPRICE elements directly under COINPRICEINFO.
    /// </summary>
    [System.Xml.Serialization.XmlElement("COINPRICE")]
    public XML_CCoinPrice[] m_CoinPrice;
}

[System.Serializable]
public class XML_CCoinPrice
{
    /// <summary>
    /// XML attribute names are case-sensitive, so this reads Iid with a capital I, while ITEM
    /// entries read iid. The two spellings are not interchangeable.
    /// </summary>
    [System.Xml.Serialization.XmlAttribute("Iid")]
    public string Iid;
    [System.Xml.Serialization.XmlAttribute("coin")]
    public string coin;
    [System.Xml.Serialization.XmlAttribute("price")]
    public string price;
    [System.Xml.Serialization.XmlAttribute("icon_id")]
    public string icon_id;
}
//---------------------------------------------------------------------------- Coin Price structure @END

//---------------------------------------------------------------------------- Credit price structure
/// <summary>
/// 크레딧 가격
/// </summary>
[System.Serializable]
public class XML_CreditPrice
{
    /// <summary>
    /// Repeated CREDITPRICE elements sit directly under CREDITPRICEINFO and are kept in document
    /// order.
    /// </summary>
    [System.Xml.Serialization.XmlElement("CREDITPRICE")]
    public XML_CCreditPrice[] m_CreditPrice;
}
[System.Serializable]
public class XML_CCreditPrice
{
    [System.Xml.Serialization.XmlAttribute("cid")]
    public string cid;
    [System.Xml.Serialization.XmlAttribute("credit")]
    public string credit;
    [System.Xml.Serialization.XmlAttribute("price")]
    public string price;
    [System.Xml.Serialization.XmlAttribute("icon_id")]
    public string icon_id;
    /// <summary>
    /// Among the three price entry classes here, mobile_id appears only on credit prices.
    /// </summary>
    [System.Xml.Serialization.XmlAttribute("mobile_id")]
    public string mobile_id;
}
//---------------------------------------------------------------------------- Credit price structure @END

//---------------------------------------------------------------------------- DAILYBONUS structure
/// <summary>
/// 데일리 보상
/// </summary>
[System.Serializable]
public class XML_DailyBonus
{
    /// <summary>
    /// Repeated DAILYBONUSREWARD elements directly under DAILYBONUSINFO.
    /// </summary>
    [System.Xml.Serialization.XmlElement("DAILYBONUSREWARD")]
    public XML_DailyReward[] m_DailyReward;
}

[System.Serializable]
public class XML_DailyReward
{
    /// <summary>
    /// Each reward is described by separate type, index and amount strings; combining them into an
    /// actual reward is left to the reader.
    /// </summary>
    [System.Xml.Serialization.XmlAttribute("rid")]
    public string rid;
    [System.Xml.Serialization.XmlAttribute("r_type")]
    public string r_type;
    [System.Xml.Serialization.XmlAttribute("r_index")]
    public string r_index;
    [System.Xml.Serialization.XmlAttribute("r_amount")]
    public string r_amount;
}
//---------------------------------------------------------------------------- DAILYBONUS structure @END

//---------------------------------------------------------------------------- Dragon Info structure
/// <summary>
/// 드래곤 정보
/// </summary>
[System.Serializable]
public class XML_Dragon
{
    /// <summary>
    /// Repeated DRAGON elements directly under DRAGONINFO.
    /// </summary>
    [System.Xml.Serialization.XmlElement("DRAGON")]
    public XML_CDragon[] m_Dragon;
}
[System.Serializable]
public class XML_CDragon
{
    [System.Xml.Serialization.XmlAttribute("did")]
    public string did;
    [System.Xml.Serialization.XmlAttribute("dragon_name")]
    public string dragon_name;
    [System.Xml.Serialization.XmlAttribute("star_type")]
    public string star_type;
    /// <summary>
    /// The five star requirements are separate attributes, one per suffix from 1 to 5, not a list.
    /// </summary>
    [System.Xml.Serialization.XmlAttribute("star_req_level_1")]
    public string star_req_level_1;
    [System.Xml.Serialization.XmlAttribute("star_req_level_2")]
    public string star_req_level_2;
    [System.Xml.Serialization.XmlAttribute("star_req_level_3")]
    public string star_req_level_3;
    [System.Xml.Serialization.XmlAttribute("star_req_level_4")]
    public string star_req_level_4;
    [System.Xml.Serialization.XmlAttribute("star_req_level_5")]
    public string star_req_level_5;
    [System.Xml.Serialization.XmlAttribute("intro")]
    public string intro;
    [System.Xml.Serialization.XmlAttribute("activation_user_level")]
    public string activation_user_level;
    [System.Xml.Serialization.XmlAttribute("color")]
    public string color;
    [System.Xml.Serialization.XmlAttribute("share_unlock_icon")]
    public string share_unlock_icon;
    [System.Xml.Serialization.XmlAttribute("share_levelup_icon")]
    public string share_levelup_icon;
}
//---------------------------------------------------------------------------- Dragon Info structure @END

//---------------------------------------------------------------------------- Friend Info structure
/// <summary>
/// 이웃 정보
/// </summary>
[System.Serializable]
public class XML_Friend
{
    /// <summary>
    /// Each FRIENDS element binds to one entry, even though the element name is plural; all of them
    /// sit directly under FRIENDSINFO.
    /// </summary>
    [System.Xml.Serialization.XmlElement("FRIENDS")]
    public XML_CFriend[] m_Friend;
}
[System.Serializable]
public class XML_CFriend
{
    /// <summary>
    /// Friend entries reuse the root's attribute names for identity, level, star points, profile
    /// fields and level_zone, so both can be read with the same keys. sendable and waiting exist
    /// only here.
    /// </summary>
    [System.Xml.Serialization.XmlAttribute("mid")]
    public string mid;
    [System.Xml.Serialization.XmlAttribute("uid")]
    public string uid;
    [System.Xml.Serialization.XmlAttribute("game_level")]
    public string game_level;
    [System.Xml.Serialization.XmlAttribute("star_point")]
    public string star_point;
    [System.Xml.Serialization.XmlAttribute("star_point_0101")]
    public string star_point_0101;
    [System.Xml.Serialization.XmlAttribute("star_point_0102")]
    public string star_point_0102;
    [System.Xml.Serialization.XmlAttribute("star_point_0103")]
    public string star_point_0103;
    [System.Xml.Serialization.XmlAttribute("star_point_0104")]
    public string star_point_0104;
    [System.Xml.Serialization.XmlAttribute("star_point_0105")]
    public string star_point_0105;
    [System.Xml.Serialization.XmlAttribute("star_point_0106")]
    public string star_point_0106;
    [System.Xml.Serialization.XmlAttribute("fb_fname")]
    public string fb_fname;
    [System.Xml.Serialization.XmlAttribute("fb_name")]
    public string fb_name;
    [System.Xml.Serialization.XmlAttribute("fb_imgsrc")]
    public string fb_imgsrc;
    [System.Xml.Serialization.XmlAttribute("level_zone")]
    public string level_zone;
    [System.Xml.Serialization.XmlAttribute("sendable")]
    public string sendable;
    [System.Xml.Serialization.XmlAttribute("waiting")]
    public string waiting;
}
//---------------------------------------------------------------------------- Friend Info structure @END

//---------------------------------------------------------------------------- Game Info structure
/// <summary>
/// 스테이지 정보
/// </summary>
[System.Serializable]
public class XML_Game
{
    /// <summary>
    /// Repeated GAME elements directly under GAMEINFO.
    /// </summary>
    [System.Xml.Serialization.XmlElement("GAME")]
    public XML_CGame[] m_game;
}

[System.Serializable]
public class XML_CGame
{
    [System.Xml.Serialization.XmlAttribute("gid")]
    public string gid;
    [System.Xml.Serialization.XmlAttribute("game_mode")]
    public string game_mode;
    [System.Xml.Serialization.XmlAttribute("game_level")]
    public string game_level;
    [System.Xml.Serialization.XmlAttribute("area_id")]
    public string area_id;
    [System.Xml.Serialization.XmlAttribute("bg_code")]
    public string bg_code;
    [System.Xml.Serialization.XmlAttribute("bgm_code")]
    public string bgm_code;
    [System.Xml.Serialization.XmlAttribute("pop")]
    public string pop;
    [System.Xml.Serialization.XmlAttribute("map_insert_block")]
    public string map_insert_block;
    [System.Xml.Serialization.XmlAttribute("map_insert_block_frame")]
    public string map_insert_block_frame;
    [System.Xml.Serialization.XmlAttribute("map_insert_block_cover")]
    public string map_insert_block_cover;
    [System.Xml.Serialization.XmlAttribute("goal_block")]
    public string goal_block;
    [System.Xml.Serialization.XmlAttribute("create_block")]
    public string create_block;
    [System.Xml.Serialization.XmlAttribute("is_pig_use")]
    public string is_pig_use;
    [System.Xml.Serialization.XmlAttribute("dragon_ex_level")]
    public string dragon_ex_level;
    [System.Xml.Serialization.XmlAttribute("star_type")]
    public string star_type;
    [System.Xml.Serialization.XmlAttribute("is_boss_level")]
    public string is_boss_level;
    [System.Xml.Serialization.XmlAttribute("move_count")]
    public string move_count;
    [System.Xml.Serialization.XmlAttribute("level_ball_x")]
    public string level_ball_x;
    [System.Xml.Serialization.XmlAttribute("level_ball_y")]
    public string level_ball_y;
    [System.Xml.Serialization.XmlAttribute("star_point_1")]
    public string star_point_1;
    [System.Xml.Serialization.XmlAttribute("star_point_2")]
    public string star_point_2;
    [System.Xml.Serialization.XmlAttribute("star_point_3")]
    public string star_point_3;
    [System.Xml.Serialization.XmlAttribute("star_reward_1")]
    public string star_reward_1;
    [System.Xml.Serialization.XmlAttribute("star_reward_2")]
    public string star_reward_2;
    [System.Xml.Serialization.XmlAttribute("star_reward_3")]
    public string star_reward_3;
    [System.Xml.Serialization.XmlAttribute("reward_type")]
    public string reward_type;
    [System.Xml.Serialization.XmlAttribute("reward_id")]
    public string reward_id;
    [System.Xml.Serialization.XmlAttribute("reward_value")]
    public string reward_value;
    /// <summary>
    /// RANKINFO is nested inside each GAME element, so every entry carries its own rank section.
    /// The field is null when that child element is absent.
    /// </summary>
    [System.Xml.Serialization.XmlElement("RANKINFO")]
    public XML_Rank m_Rankinfo;
}
//---------------------------------------------------------------------------- Game Info structure @END

//---------------------------------------------------------------------------- GameText Info structure
/// <summary>
/// 텍스트 정보
/// </summary>
[System.Serializable]
public class XML_GameText
{
    /// <summary>
    /// GAMETEXT binds to a single object rather than an array. Unlike the other sections, it
    /// carries its data as attributes directly rather than as a list of child elements.
    /// </summary>
    [System.Xml.Serialization.XmlAttribute("id")]
    public string id;
    [System.Xml.Serialization.XmlAttribute("textID")]
    public string textID;
    [System.Xml.Serialization.XmlAttribute("game_text")]
    public string game_text;
}
//---------------------------------------------------------------------------- GameText Info structure @END

//---------------------------------------------------------------------------- Invite Info structure
/// <summary>
/// 요청 정보
/// </summary>
[System.Serializable]
public class XML_Invite
{
    /// <summary>
    /// Repeated INVITE elements directly under INVITEINFO.
    /// </summary>
    [System.Xml.Serialization.XmlElement("INVITE")]
    public XML_CInvite[] m_Invite;
}
[System.Serializable]
public class XML_CInvite
{
    [System.Xml.Serialization.XmlAttribute("uid")]
    public string uid;
    [System.Xml.Serialization.XmlAttribute("first_name")]
    public string first_name;
    [System.Xml.Serialization.XmlAttribute("picture")]
    public string picture;
}
//---------------------------------------------------------------------------- Invite Info structure @END

//---------------------------------------------------------------------------- Item Info structure
/// <summary>
/// 아이템 정보
/// </summary>
[System.Serializable]
public class XML_Item
{
    /// <summary>
    /// Repeated ITEM elements directly under ITEMINFO.
    /// </summary>
    [System.Xml.Serialization.XmlElement("ITEM")]
    public XML_CItem[] m_Item;
}

[System.Serializable]
public class XML_CItem
{
    /// <summary>
    /// Lower-case iid here, unlike the capital Iid read by the coin price, life item and life price
    /// entries.
    /// </summary>
    [System.Xml.Serialization.XmlAttribute("iid")]
    public string iid;
    [System.Xml.Serialization.XmlAttribute("item_index")]
    public string item_index;
    [System.Xml.Serialization.XmlAttribute("itid")]
    public string itid;
    [System.Xml.Serialization.XmlAttribute("unlock_star_point")]
    public string unlock_star_point;
    [System.Xml.Serialization.XmlAttribute("unlock_level")]
    public string unlock_level;
    [System.Xml.Serialization.XmlAttribute("item_name")]
    public string item_name;
    [System.Xml.Serialization.XmlAttribute("icon_id")]
    public string icon_id;
    [System.Xml.Serialization.XmlAttribute("pos_x")]
    public string pos_x;
    [System.Xml.Serialization.XmlAttribute("pos_y")]
    public string pos_y;
    [System.Xml.Serialization.XmlAttribute("description")]
    public string description;
    [System.Xml.Serialization.XmlAttribute("message")]
    public string message;
    [System.Xml.Serialization.XmlAttribute("suggest_msg")]
    public string suggest_msg;
    [System.Xml.Serialization.XmlAttribute("valid_day")]
    public string valid_day;
    [System.Xml.Serialization.XmlAttribute("price_coin")]
    public string price_coin;
    [System.Xml.Serialization.XmlAttribute("price_credit")]
    public string price_credit;
    [System.Xml.Serialization.XmlAttribute("price_type")]
    public string price_type;
    [System.Xml.Serialization.XmlAttribute("bundle_size")]
    public string bundle_size;
    [System.Xml.Serialization.XmlAttribute("share_icon")]
    public string share_icon;
    [System.Xml.Serialization.XmlAttribute("onsale")]
    public string onsale;
    [System.Xml.Serialization.XmlAttribute("refill_duration")]
    public string refill_duration;
    [System.Xml.Serialization.XmlAttribute("left_time")]
    public string left_time;
    [System.Xml.Serialization.XmlAttribute("left_count")]
    public string left_count;
    [System.Xml.Serialization.XmlAttribute("free_item_left_time")]
    public string free_item_left_time;
}
//---------------------------------------------------------------------------- Item Info structure @END

//---------------------------------------------------------------------------- LifeItem Info structure
/// <summary>
/// 라이프 아이템 정보
/// </summary>
[System.Serializable]
public class XML_LifeItem
{
    /// <summary>
    /// Repeated LIFEITEM elements directly under LIFEITEMINFO.
    /// </summary>
    [System.Xml.Serialization.XmlElement("LIFEITEM")]
    public XML_CLifeItem[] m_LifeItem;
}

[System.Serializable]
public class XML_CLifeItem
{
    /// <summary>
    /// Capital Iid again, as in COINPRICE and LIFEPRICE.
    /// </summary>
    [System.Xml.Serialization.XmlAttribute("Iid")]
    public string Iid;
    [System.Xml.Serialization.XmlAttribute("name")]
    public string name;
    [System.Xml.Serialization.XmlAttribute("price")]
    public string price;
    [System.Xml.Serialization.XmlAttribute("param_count")]
    public string param_count;
    [System.Xml.Serialization.XmlAttribute("icon_id")]
    public string icon_id;
    [System.Xml.Serialization.XmlAttribute("left_time")]
    public string left_time;
    [System.Xml.Serialization.XmlAttribute("left_count")]
    public string left_count;
}
//---------------------------------------------------------------------------- LifeItem Info structure

//---------------------------------------------------------------------------- Lifeprice Info structure
/// <summary>
/// 라이프 가격 정보
/// </summary>
[System.Serializable]
public class XML_LifePrice
{
    /// <summary>
    /// Repeated LIFEPRICE elements directly under LIFEPRICEINFO.
    /// </summary>
    [System.Xml.Serialization.XmlElement("LIFEPRICE")]
    public XML_CLifePrice[] m_LifePrice;
}

[System.Serializable]
public class XML_CLifePrice
{
    /// <summary>
    /// Shares Iid, name, price, param_count and icon_id with the life item entry; only the life
    /// item also has left_time and left_count.
    /// </summary>
    [System.Xml.Serialization.XmlAttribute("Iid")]
    public string Iid;
    [System.Xml.Serialization.XmlAttribute("name")]
    public string name;
    [System.Xml.Serialization.XmlAttribute("price")]
    public string price;
    [System.Xml.Serialization.XmlAttribute("param_count")]
    public string param_count;
    [System.Xml.Serialization.XmlAttribute("icon_id")]
    public string icon_id;
}
//---------------------------------------------------------------------------- Lifeprice Info structure @END

//---------------------------------------------------------------------------- Message Info structure
/// <summary>
/// 메시지 정보
/// </summary>
[System.Serializable]
public class XML_Message
{
    /// <summary>
    /// MESSAGEINFO holds four sub-sections, each a wrapper whose MESSAGE children are collected
    /// into m_Msg. The same element name MESSAGE binds to XML_MESSAGE under the REQ, RES and NOR
    /// sections, but to XML_MESSAGE_KEY under MESSAGE_KEY.
    /// </summary>
    [System.Xml.Serialization.XmlElement("MESSAGE_REQ")]
    public XML_CREQ m_MSG_REQ;
    [System.Xml.Serialization.XmlElement("MESSAGE_RES")]
    public XML_CRES m_MSG_RES;
    [System.Xml.Serialization.XmlElement("MESSAGE_NOR")]
    public XML_CNOR m_MSG_NOR;
    [System.Xml.Serialization.XmlElement("MESSAGE_KEY")]
    public XML_CKEY m_MSG_KEY;
}

/// <summary>
/// The REQ, RES and NOR wrappers have identical shape; they differ only in which MESSAGEINFO child
/// element binds to them.
/// </summary>
[System.Serializable]
public class XML_CREQ
{
    [System.Xml.Serialization.XmlElement("MESSAGE")]
    public XML_MESSAGE [] m_Msg;
}

[System.Serializable]
public class XML_CRES
{
    [System.Xml.Serialization.XmlElement("MESSAGE")]
    public XML_MESSAGE[] m_Msg;
}

[System.Serializable]
public class XML_CNOR
{
    [System.Xml.Serialization.XmlElement("MESSAGE")]
    public XML_MESSAGE[] m_Msg;
}

[System.Serializable]
public class XML_CKEY
{
    /// <summary>
    /// Uses the key variant, so MESSAGE children here fill hid, target_box and the wdate fields
    /// instead of fb_name.
    /// </summary>
    [System.Xml.Serialization.XmlElement("MESSAGE")]
    public XML_MESSAGE_KEY[] m_Msg;
}

/// <summary>
/// Element type shared by the three plain message wrappers.
/// </summary>
[System.Serializable]
public class XML_MESSAGE
{
    [System.Xml.Serialization.XmlAttribute("type")]
    public string type;
    [System.Xml.Serialization.XmlAttribute("senduid")]
    public string senduid;
    [System.Xml.Serialization.XmlAttribute("recvuid")]
    public string recvuid;
    [System.Xml.Serialization.XmlAttribute("fb_name")]
    public string fb_name;
    [System.Xml.Serialization.XmlAttribute("fb_fname")]
    public string fb_fname;
    [System.Xml.Serialization.XmlAttribute("fb_imgsrc")]
    public string fb_imgsrc;
}

/// <summary>
/// Element type used only under MESSAGE_KEY.
/// </summary>
[System.Serializable]
public class XML_MESSAGE_KEY
{
    [System.Xml.Serialization.XmlAttribute("hid")]
    public string hid;
    [System.Xml.Serialization.XmlAttribute("senduid")]
    public string senduid;
    [System.Xml.Serialization.XmlAttribute("recvuid")]
    public string recvuid;
    [System.Xml.Serialization.XmlAttribute("target_box")]
    public string target_box;
    [System.Xml.Serialization.XmlAttribute("wdate")]
    public string wdate;
    [System.Xml.Serialization.XmlAttribute("wdate_key")]
    public string wdate_key;
    [System.Xml.Serialization.XmlAttribute("type")]
    public string type;
    [System.Xml.Serialization.XmlAttribute("fb_fname")]
    public string fb_fname;
    [System.Xml.Serialization.XmlAttribute("fb_imgsrc")]
    public string fb_imgsrc;
}
//---------------------------------------------------------------------------- Message Info structure @END

//---------------------------------------------------------------------------- Option Info structure
/// <summary>
/// 옵션 정보
/// </summary>
[System.Serializable]
public class XML_Option
{
    /// <summary>
    /// Repeated OPTION elements directly under OPTIONINFO. Each is a pair of option_id and
    /// option_value strings.
    /// </summary>
    [System.Xml.Serialization.XmlElement("OPTION")]
    public XML_COption[] m_Option;
}

[System.Serializable]
public class XML_COption
{
    [System.Xml.Serialization.XmlAttribute("oid")]
    public string oid;
    [System.Xml.Serialization.XmlAttribute("option_id")]
    public string option_id;
    [System.Xml.Serialization.XmlAttribute("option_value")]
    public string option_value;
    [System.Xml.Serialization.XmlAttribute("usage")]
    public string usage;
}
//---------------------------------------------------------------------------- Option Info structure @END

//---------------------------------------------------------------------------- Rank Info structure
/// <summary>
/// 랭킹 정보
/// </summary> 
[System.Serializable]
public class XML_Rank
{
    /// <summary>
    /// Repeated RANK elements directly inside the RANKINFO of one GAME entry.
    /// </summary>
    [System.Xml.Serialization.XmlElement("RANK")]
    public XML_CRank[] m_Rank;
}
#endregion
