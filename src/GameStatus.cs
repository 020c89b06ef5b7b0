/*
 * Base class for the game's states. Its constructor looks up each manager GameObject in the scene
 * by its exact name and caches that object's component in a protected field, so every subclass can
 * use the managers directly. GameObject.Find finds only active objects. Each of these objects must
 * therefore exist and be active when a state is first built, or the GetComponent call fails on a
 * null object.
 */
using UnityEngine;

//모든 상태클래스의 부모가 되는 클래스이다.
public class GameStatus
{
	protected InputManager InputMGR ;
	protected BlockManager BlockMGR ;
	protected NetworkManager NetworkMGR ;
	protected PlayerManager PlayerMGR  ;
	protected ObjectPoolManager ObjectPoolMGR ;
	protected UIManager UIMGR ;
	protected PopupManager PopupMGR ;
	protected GameDataManager GameDataMGR ;
	protected EffectManager EffectMgr ;
	protected InAppManager InAppMGR ;
	protected TutorialManager TutoMGR ;
	protected SoundManager SoundMGR ;
	protected LocalDataManager LocalMGR ;
	protected AssetBundleManager ABMGR ;
	protected Plugin_Manager pluginMGR ;

	/// <summary>
	/// Runs once for each state instance; the subclasses build their single instance on the first
	/// access to OBJ.
	/// </summary>
	public GameStatus()
	{
		BlockMGR = GameObject.Find("BlockManager").GetComponent<BlockManager>() ;
		InputMGR = GameObject.Find("InputManager").GetComponent<InputManager>() ;
		NetworkMGR = GameObject.Find("NetworkManager").GetComponent<NetworkManager>() ;
		PlayerMGR = GameObject.Find("PlayerManager").GetComponent<PlayerManager>() ;
		ObjectPoolMGR = GameObject.Find("ObjectPoolManager").GetComponent<ObjectPoolManager>() ;
		UIMGR = GameObject.Find("UIManager").GetComponent<UIManager>() ;
		PopupMGR = GameObject.Find("PopupManager").GetComponent<PopupManager>() ;
		GameDataMGR = GameObject.Find("GameDataManager").GetComponent<GameDataManager>() ;	
		EffectMgr = GameObject.Find("EffectManager").GetComponent<EffectManager>() ;	
		InAppMGR = GameObject.Find("InAppManager").GetComponent<InAppManager>() ;
		TutoMGR = GameObject.Find("TutorialManager").GetComponent<TutorialManager>() ;
		SoundMGR = GameObject.Find("SoundManager").GetComponent<SoundManager>() ;
		LocalMGR = GameObject.Find("LocalDataManager").GetComponent<LocalDataManager>() ;
		ABMGR = GameObject.Find("AssetBundleManager").GetComponent<AssetBundleManager>() ;
		pluginMGR = GameObject.Find("PluginManager").GetComponent<Plugin_Manager>() ;
	}
}
