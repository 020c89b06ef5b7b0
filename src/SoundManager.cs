/*
 * Plays background music and one-shot sound effects for a scene through one shared component.
 * FirstInit has to run first: it seeds the on/off preferences, finds the "BGM" source and "Sound"
 * transform, loads the effect prefab, fills both clip dictionaries by key and applies the music
 * switch. Effects take an AudioSource object from an idle pool, play it and park it in an in-use
 * list. FindEndOnceSound or the delete methods move those objects back to the pool. Music runs on
 * the single BGM source, whose clip is swapped by key.
 */
using System.Collections.Generic;
using UnityEngine;

public class SoundManager : MonoBehaviour
{
	#region  member variable 

	private AudioSource m_BGM;
	private AudioClip m_Clip;
	private Transform m_Parent;

	private AudioSource m_SFX;
	private GameObject m_goRes;
	private GameObject m_goInst;
	private Dictionary<string, AudioClip> BGM = new Dictionary<string, AudioClip>();
	private Dictionary<string, AudioClip> SFX = new Dictionary<string, AudioClip>();
/// <summary>
/// The pool grows by this many instances whenever it is empty. For example, the first effect
/// creates 10 objects, and an eleventh effect played while ten are still in use creates 10 more.
/// </summary>
int m_iSFX_Cnt = 10;
	/// <summary>
	/// Each pooled object sits in one of these two lists at a time. Objects move here from
	/// m_lSFXUse when stopped and leave when PlayOnceSound hands them a clip.
	/// </summary>
	private List<GameObject> m_lSFXPool = new List<GameObject>();
	private List<GameObject> m_lSFXUse = new List<GameObject>();

	#endregion

	#region static

	static SoundManager m_inst = null;
	/// <summary>
	/// Looks for an existing SoundManager in the scene first, otherwise builds a new GameObject
	/// with one, and caches the result. A freshly built instance has had no FirstInit, so m_BGM and
	/// the dictionaries stay unset until it is called.
	/// </summary>
	public static SoundManager PTR
	{
		get
		{
			if( null == m_inst)
			{
				m_inst = FindObjectOfType( typeof(SoundManager)) as SoundManager;
			}
			if( null == m_inst)
			{

				GameObject go = new GameObject( "SoundManager" );
				m_inst = go.AddComponent<SoundManager>();
			}
			return m_inst;
		}
	}
	#endregion


	
	public void FirstInit()
	{
		// Preferences hold 1 for on and 0 for off. Defaults are written only when a key is absent,
		// so a saved choice survives later calls.
		if(!AESPlayerPrefs.HasKey("Player_Sound_BGM"))
		{
			AESPlayerPrefs.SetInt("Player_Sound_BGM", 1);
		}
		if(!AESPlayerPrefs.HasKey("Player_Sound_SFX"))
		{
			AESPlayerPrefs.SetInt("Player_Sound_SFX", 1);
		}

		// Needs active scene objects named "BGM", carrying an AudioSource, and "Sound". Music
		// starts silent until SetBGMSwitcher applies the saved preference.
		m_BGM = GameObject.Find("BGM").GetComponent<AudioSource>();
		m_BGM.volume = 0;
		m_Parent = GameObject.Find("Sound").transform;
		m_goRes = Resources.Load("Prefab/Sound/SFX_Sound") as GameObject;

		// Dictionary.Add throws on a key that already exists, so a second FirstInit on the same
		// instance fails inside SetSoundList.
		SetSoundList();
		SetBGMSwitcher();
	}
	public void SetBGMSwitcher()
	{
		// Any stored value other than 1 mutes the music.
		if(AESPlayerPrefs.GetInt("Player_Sound_BGM") == 1)
		{
			m_BGM.volume = 1f;
		}
		else
		{
			m_BGM.volume = 0f;
		}
	}
	public void SetSoundList()
	{


		//-----------------BGM-----------------
		m_Clip = Resources.Load("Sound/BGM/" + "lobby") as AudioClip;
		// Keys match the asset names under Resources/Sound/BGM. The "as" cast stores null for a
		// missing asset instead of failing here.
		BGM.Add("lobby", m_Clip);
		m_Clip = Resources.Load("Sound/BGM/" + "ingame") as AudioClip;
		BGM.Add("ingame", m_Clip);
		m_Clip = Resources.Load("Sound/BGM/" + "success") as AudioClip;
		BGM.Add("success", m_Clip);
		m_Clip = Resources.Load("Sound/BGM/" + "fail") as AudioClip;
		BGM.Add("fail", m_Clip);



		//-----------------SFX-----------------
		m_Clip = Resources.Load("Sound/SFX/" + "block_1") as AudioClip;
		SFX.Add("block_1", m_Clip);
		m_Clip = Resources.Load("Sound/SFX/" + "block_2") as AudioClip;
		SFX.Add("block_2", m_Clip);
		m_Clip = Resources.Load("Sound/SFX/" + "block_3") as AudioClip;
		SFX.Add("block_3", m_Clip);
		m_Clip = Resources.Load("Sound/SFX/" + "block_4") as AudioClip;
		SFX.Add("block_4", m_Clip);
		m_Clip = Resources.Load("Sound/SFX/" + "block_5") as AudioClip;
		SFX.Add("block_5", m_Clip);

		m_Clip = Resources.Load("Sound/SFX/" + "combo33") as AudioClip;
  SFX.Add("combo33", m_Clip);
		m_Clip = Resources.Load("Sound/SFX/" + "combo41") as AudioClip;
		SFX.Add("combo41", m_Clip);
		m_Clip = Resources.Load("Sound/SFX/" + "combo51") as AudioClip;
		SFX.Add("combo51", m_Clip);

		m_Clip = Resources.Load("Sound/SFX/" + "feast_pang") as AudioClip;
		SFX.Add("feast_pang", m_Clip);
		m_Clip = Resources.Load("Sound/SFX/" + "feast_time") as AudioClip;
		SFX.Add("feast_time", m_Clip);

		m_Clip = Resources.Load("Sound/SFX/" + "finale") as AudioClip;
		SFX.Add("finale", m_Clip);

		m_Clip = Resources.Load("Sound/SFX/" + "point") as AudioClip;
		SFX.Add("point", m_Clip);

		m_Clip = Resources.Load("Sound/SFX/" + "dragon_out") as AudioClip;
		SFX.Add("dragon_out", m_Clip);

		m_Clip = Resources.Load("Sound/SFX/" + "move") as AudioClip;
		SFX.Add("move", m_Clip);
		m_Clip = Resources.Load("Sound/SFX/" + "shuffle") as AudioClip;
		SFX.Add("shuffle", m_Clip);

		m_Clip = Resources.Load("Sound/SFX/" + "flower_eat") as AudioClip;
		SFX.Add("flower_eat", m_Clip);
		m_Clip = Resources.Load("Sound/SFX/" + "flower_overeat") as AudioClip;
		SFX.Add("flower_overeat", m_Clip);

		m_Clip = Resources.Load("Sound/SFX/" + "pig_in") as AudioClip;
		SFX.Add("pig_in", m_Clip);
		m_Clip = Resources.Load("Sound/SFX/" + "pig_stun") as AudioClip;
		SFX.Add("pig_stun", m_Clip);

		m_Clip = Resources.Load("Sound/SFX/" + "watering") as AudioClip;
		SFX.Add("watering", m_Clip);

		m_Clip = Resources.Load("Sound/SFX/" + "spoon") as AudioClip;
		SFX.Add("spoon", m_Clip);
		m_Clip = Resources.Load("Sound/SFX/" + "straw") as AudioClip;
		SFX.Add("straw", m_Clip);

		m_Clip = Resources.Load("Sound/SFX/" + "cloud") as AudioClip;
		SFX.Add("cloud", m_Clip);

		m_Clip = Resources.Load("Sound/SFX/" + "pouch") as AudioClip;
		SFX.Add("pouch", m_Clip);

		m_Clip = Resources.Load("Sound/SFX/" + "bubble") as AudioClip;
		SFX.Add("bubble", m_Clip);

		m_Clip = Resources.Load("Sound/SFX/" + "wand") as AudioClip;
		SFX.Add("wand", m_Clip);

		m_Clip = Resources.Load("Sound/SFX/" + "coin") as AudioClip;
		SFX.Add("coin", m_Clip);

		m_Clip = Resources.Load("Sound/SFX/" + "click") as AudioClip;
		SFX.Add("click", m_Clip);

		m_Clip = Resources.Load("Sound/SFX/" + "friend_pass") as AudioClip;
		SFX.Add("friend_pass", m_Clip);

		m_Clip = Resources.Load("Sound/SFX/" + "cask_eat") as AudioClip;
		SFX.Add("cask_eat", m_Clip);
		m_Clip = Resources.Load("Sound/SFX/" + "cask_out") as AudioClip;
		SFX.Add("cask_out", m_Clip);

		m_Clip = Resources.Load("Sound/SFX/" + "ammonite") as AudioClip;
		SFX.Add("ammonite", m_Clip);

		m_Clip = Resources.Load("Sound/SFX/" + "stone") as AudioClip;
		SFX.Add("stone", m_Clip);

		m_Clip = Resources.Load("Sound/SFX/" + "net") as AudioClip;
		SFX.Add("net", m_Clip);
		m_Clip = Resources.Load("Sound/SFX/" + "mud") as AudioClip;
		SFX.Add("mud", m_Clip);
		m_Clip = Resources.Load("Sound/SFX/" + "ivy_off") as AudioClip;
		SFX.Add("ivy_off", m_Clip);
		m_Clip = Resources.Load("Sound/SFX/" + "ivy_on") as AudioClip;
		SFX.Add("ivy_on", m_Clip);

		m_Clip = Resources.Load("Sound/SFX/" + "silver") as AudioClip;
		SFX.Add("silver", m_Clip);
		m_Clip = Resources.Load("Sound/SFX/" + "light") as AudioClip;
		SFX.Add("light", m_Clip);

		m_Clip = Resources.Load("Sound/SFX/" + "cannon_ready") as AudioClip;
		SFX.Add("cannon_ready", m_Clip);
		m_Clip = Resources.Load("Sound/SFX/" + "cannon_shoot") as AudioClip;
		SFX.Add("cannon_shoot", m_Clip);

		m_Clip = Resources.Load("Sound/SFX/" + "pearl") as AudioClip;
		SFX.Add("pearl", m_Clip);

		m_Clip = Resources.Load("Sound/SFX/" + "bomb_1") as AudioClip;
		SFX.Add("bomb_1", m_Clip);
		m_Clip = Resources.Load("Sound/SFX/" + "bomb_2") as AudioClip;
		SFX.Add("bomb_2", m_Clip);


		m_Clip = Resources.Load("Sound/SFX/" + "lobby_dailyspin_pinsound") as AudioClip;
		SFX.Add("lobby_dailyspin_pinsound", m_Clip);
		m_Clip = Resources.Load("Sound/SFX/" + "lobby_dailyspin_1-2_end") as AudioClip;
		SFX.Add("lobby_dailyspin_1-2_end", m_Clip);
		m_Clip = Resources.Load("Sound/SFX/" + "lobby_dailyspin_1-1_spinloop_simple") as AudioClip;
		SFX.Add("lobby_dailyspin_1-1_spinloop_simple", m_Clip);
		m_Clip = Resources.Load("Sound/SFX/" + "lobby_dailyspin_2-1_spinloop") as AudioClip;
		SFX.Add("lobby_dailyspin_2-1_spinloop", m_Clip);
	}
	public void SetSFXAudioObject()
	{

		// Instances are placed at the origin with no parent. The prefab must carry an AudioSource,
		// since PlayOnceSound and the delete methods fetch it with GetComponent.
		for( int i = 0; i < m_iSFX_Cnt; ++i)
		{
			m_goInst = Instantiate(m_goRes, Vector3.zero, Quaternion.identity) as GameObject;
			m_lSFXPool.Add(m_goInst);
		}
	}
	//-------------------
	//AutoPlay Sound
	//--------------------
	public void PlayOnceSound( string name)
	{
		// An off setting returns before any pool work, so the volume check further down only mutes
		// values other than 0 and 1.
		if(AESPlayerPrefs.GetInt("Player_Sound_SFX") == 0)
		{
			return;
		}

		string str = string.Empty;

		if( m_lSFXPool.Count <= 0)
		{
			SetSFXAudioObject();
		}

		// Blocks a repeat of a clip that is still in the in-use list, including one that has
		// finished but has not yet been returned. The listed clips may overlap themselves: a
		// second "coin" call returns here, while a second "combo51" plays again.
		for( int i = 0; i < m_lSFXUse.Count; ++i)
		{
			str = m_lSFXUse[i].GetComponent<AudioSource>().clip.name;
			if( str.Equals( "feast_pang") || str.Equals( "combo51") || str.Equals( "combo41") || str.Equals( "combo33") ||
				str.Equals( "stone") || str.Equals("lobby_dailyspin_pinsound") )
			{
				continue;
			}
			if(str.Equals(name))
			{
				return;
			}
		}

		// Always takes the first idle object, which is removed from the pool only after Play.
		GameObject go= m_lSFXPool[0];
		m_SFX = go.GetComponent<AudioSource>();

		if(AESPlayerPrefs.GetInt("Player_Sound_SFX") == 1)
		{
			m_SFX.volume = 1f;
		}
		else
		{
			m_SFX.volume = 0f;
		}

		m_SFX.loop = false;
		// An unregistered name throws KeyNotFoundException. At that point the object has not yet
		// moved lists.
		m_SFX.clip = SFX[name];
		m_SFX.Play();

		m_lSFXUse.Add(go);
		m_lSFXPool.RemoveAt(0);
		
	}
	public void FindEndOnceSound()
	{
		// Walks backward because DeleteOnceSound removes at i, and a forward walk would skip the
		// element shifted into that slot. Unless this runs regularly, finished objects stay in use
		// and keep blocking repeats of their clip.
		for( int i = m_lSFXUse.Count - 1; i >= 0; --i)
		{

			m_SFX = m_lSFXUse[i].GetComponent<AudioSource>();

			if(!m_SFX.isPlaying)
			{
				DeleteOnceSound(i);
			}
			
		}
	}

	/// <summary>
	/// index must be valid for m_lSFXUse. The object returns to the end of the pool, so
	/// PlayOnceSound reuses it after the objects already idle.
	/// </summary>
	public void DeleteOnceSound(int index)
	{
		GameObject tmp = m_lSFXUse[index];
		m_SFX = tmp.GetComponent<AudioSource>();
		m_SFX.loop = false;
		m_SFX.Stop();
		m_lSFXPool.Add(tmp);
		m_lSFXUse.RemoveAt(index);
	}
	public void DeleteAllOnceSound()
	{
		// Iterates backward for the same reason as FindEndOnceSound, since each step removes
		// element i.
		for( int i = m_lSFXUse.Count - 1; i >= 0; --i)
		{

			m_SFX = m_lSFXUse[i].GetComponent<AudioSource>();
			m_SFX.loop = false;
			m_SFX.Stop();
			m_lSFXPool.Add(m_lSFXUse[i]);
			m_lSFXUse.RemoveAt(i);
			
			
		}
	}


	//-------------------
	//AutoPlay Sound
	//--------------------
	public void PlayLoopSound( string Name)
	{
								// Restarts even when the requested clip is already playing.
								// Callers can check SameBGMPlay first to avoid that. An unknown
								// key throws KeyNotFoundException.
								m_BGM.loop = true;
		m_BGM.Stop();
		m_BGM.clip = BGM[Name];
		m_BGM.Play();
	}
	public bool SameBGMPlay( string Name)
	{
		// Needs a clip already assigned, for example by PlayLoopSound. It compares the asset name
		// against the dictionary key, which matches because keys equal the loaded file names.
		if(m_BGM.clip.name == Name)
		{
			return true;
		}
		else
		{
			return false;
		}
	}
	public void StopLoopSound()
	{
		// Keeps the clip assigned, so SameBGMPlay still matches the stopped track.
		m_BGM.Stop();
	}

}
