// Stand-in for the 2D Toolkit (tk2d) plug-in: sprites, text meshes, sprite animation and the tk2d UI items, written
// from how the game calls them. There is no art here: sprites, texts, bars and scroll areas only keep what the game
// sets, so the host can print them, and a sprite animation plays for a short fixed time.
using System;
using UnityEngine;

// The game names this namespace only in a using line; a namespace exists in a built library only through a type.
namespace tk2dRuntime.TileMap
{
    static class TileMapNamespace
    {
    }
}

/// <summary>
/// The sprite a sprite shows; the game reads only its name.
/// </summary>
public class tk2dSpriteDefinition
{
    public string name;
}

/// <summary>
/// A sprite collection asset (art); the game only loads it and hands it to a sprite.
/// </summary>
public class tk2dSpriteCollectionData : UnityEngine.Object
{
}

/// <summary>
/// What every tk2d sprite keeps: its collection, the name of the sprite it shows, its colour and scale.
/// </summary>
public class tk2dBaseSprite : MonoBehaviour
{
    public tk2dSpriteCollectionData Collection;
    public Color color = new Color(1f, 1f, 1f, 1f);
    public Vector3 scale = new Vector3(1f, 1f, 1f);
    string m_sSpriteName = string.Empty;

    public tk2dSpriteDefinition CurrentSprite
    {
        get { return new tk2dSpriteDefinition { name = m_sSpriteName }; }
    }

    public void SetSprite(string name)
    {
        m_sSpriteName = name;
    }
}

public class tk2dSprite : tk2dBaseSprite
{
}

public class tk2dSlicedSprite : tk2dBaseSprite
{
}

public class tk2dTextMesh : MonoBehaviour
{
    public string text = string.Empty;
    public Color color = new Color(1f, 1f, 1f, 1f);
    public Color color2 = new Color(1f, 1f, 1f, 1f);
}

/// <summary>
/// A library of sprite animation clips (art).
/// </summary>
public class tk2dSpriteAnimation : MonoBehaviour
{
}

/// <summary>
/// Plays a clip by name for ClipTime seconds of game time, then stops. The art's frames are not here: a clip that
/// is reset to its first frame shows the sprite named after the clip with "1" added (the rock's clip "b_0501_ston"
/// starts on "b_0501_ston1"), on the sprite of the same object.
/// </summary>
public class tk2dSpriteAnimator : MonoBehaviour
{
    public const float ClipTime = 0.5f;

    public tk2dSpriteAnimation Library;
    public bool playAutomatically = true;
    string m_sClip;
    bool m_bPlaying;
    float m_fElapsed;

    public bool Playing
    {
        get { return m_bPlaying; }
    }

    public tk2dSpriteAnimationClip CurrentClip
    {
        get { return m_sClip == null ? null : new tk2dSpriteAnimationClip { name = m_sClip }; }
    }

    public bool IsPlaying(string name)
    {
        return m_bPlaying && m_sClip == name;
    }

    public void Play(string name)
    {
        m_sClip = name;
        m_bPlaying = true;
        m_fElapsed = 0f;
    }

    public void StopAndResetFrame()
    {
        m_bPlaying = false;
        m_fElapsed = 0f;
        tk2dBaseSprite sprite = GetComponent<tk2dBaseSprite>();
        if (m_sClip != null && sprite != null)
        {
            sprite.SetSprite(m_sClip + "1");
        }
    }

    void Update()
    {
        if (!m_bPlaying)
        {
            return;
        }
        m_fElapsed += Time.deltaTime;
        if (m_fElapsed >= ClipTime)
        {
            m_bPlaying = false;
        }
    }
}

public class tk2dSpriteAnimationClip
{
    public string name;
}

public class tk2dCamera : MonoBehaviour
{
    public float ZoomFactor = 1f;
}

public class tk2dUIProgressBar : MonoBehaviour
{
    float m_fValue;

    public float Value
    {
        get { return m_fValue; }
        set { m_fValue = Mathf.Clamp01(value); }
    }
}

public class tk2dUIScrollableArea : MonoBehaviour
{
    public float ContentLength;
    public float Value;
    public GameObject contentContainer;
}

/// <summary>
/// The tk2d UI's input switch: while InputEnabled is false no item is pressed.
/// </summary>
public class tk2dUIManager : MonoBehaviour
{
    public static tk2dUIManager Instance;

    public bool InputEnabled = true;

    void Awake()
    {
        Instance = this;
    }
}

/// <summary>
/// The touch that pressed an item.
/// </summary>
public struct tk2dUITouch
{
    public Vector2 position;
}

/// <summary>
/// A button of the tk2d UI. A press raises OnDown, then OnClick; where the game set m_sTargetName and m_sMethodName
/// the press also sends that method to the object of that name, with m_iValue when m_bisValue is set (the game's own
/// change to tk2d).
/// </summary>
public class tk2dUIItem : MonoBehaviour
{
    [field: NonSerialized]
    public event Action OnDown;
    [field: NonSerialized]
    public event Action OnClick;

    public tk2dUITouch Touch;

    public string m_sTargetName = string.Empty;
    public string m_sMethodName = string.Empty;
    public bool m_bisValue;
    // The game's ValueType enum (declared in the game, which this assembly cannot see); only INT is used.
    public Enum VT;
    public int m_iValue;

    /// <summary>
    /// Presses the item as the tk2d UI would. Returns false, and nothing happens, while tk2dUIManager's input is
    /// disabled or the item is not active and enabled.
    /// </summary>
    public bool SimulateClick()
    {
        if (tk2dUIManager.Instance != null && !tk2dUIManager.Instance.InputEnabled)
        {
            return false;
        }
        if (!enabled || !gameObject.activeInHierarchy)
        {
            return false;
        }
        if (OnDown != null)
        {
            OnDown();
        }
        if (OnClick != null)
        {
            OnClick();
        }
        if (!string.IsNullOrEmpty(m_sTargetName) && !string.IsNullOrEmpty(m_sMethodName))
        {
            GameObject target = GameObject.Find(m_sTargetName);
            if (m_bisValue)
            {
                target.SendMessage(m_sMethodName, m_iValue);
            }
            else
            {
                target.SendMessage(m_sMethodName);
            }
        }
        return true;
    }
}
