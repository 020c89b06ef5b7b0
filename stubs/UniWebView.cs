// Stand-in for UniWebView, the in-game web view plug-in (UniWebView, UniWebViewMessage,
// UniWebViewEdgeInsets). It is not the plug-in's code and has no browser: Load reports on the next
// frame that the page could not be loaded, so no page is shown and no page message ever arrives.
// UniWebViewOrientation is declared by the game itself.
using UnityEngine;

public class UniWebViewEdgeInsets
{
    public int top;
    public int left;
    public int bottom;
    public int right;

    public UniWebViewEdgeInsets(int top, int left, int bottom, int right)
    {
        this.top = top;
        this.left = left;
        this.bottom = bottom;
        this.right = right;
    }
}

/// <summary>
/// A message a page sends through a uniwebview:// link.
/// </summary>
public class UniWebViewMessage
{
    public string path;
    public string rawMessage;

    public override string ToString()
    {
        return rawMessage;
    }
}

public class UniWebView : MonoBehaviour
{
    public delegate void LoadCompleteDelegate(UniWebView webView, bool success, string errorMessage);

    public delegate void ReceivedMessageDelegate(UniWebView webView, UniWebViewMessage message);

    public delegate bool WebViewShouldCloseDelegate(UniWebView webView);

    public event LoadCompleteDelegate OnLoadComplete;
    public event ReceivedMessageDelegate OnReceivedMessage;
    public event WebViewShouldCloseDelegate OnWebViewShouldClose;

    public UniWebViewEdgeInsets insets;
    public string url;

    private bool loadPending;

    public void Load()
    {
        loadPending = true;
    }

    public void Show()
    {
    }

    public void Hide()
    {
    }

    private void Update()
    {
        if (loadPending)
        {
            loadPending = false;
            LoadCompleteDelegate handler = OnLoadComplete;
            if (handler != null)
            {
                handler(this, false, "no web view in this build");
            }
        }
    }
}
