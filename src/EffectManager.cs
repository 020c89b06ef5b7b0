/*
 * Keeps a scene-wide registry of visual effects and controls their life from spawn to removal. Two
 * kinds are tracked: sprite-animation effects spawned from the "Block_Obs" pool and played through
 * a tk2d animator (SA_Effect_List), and prefab effects loaded from Resources and instantiated
 * (SM_Effect_List). FirstInit must run before any create, update or delete call, because it builds
 * both lists and looks up the pool and the two parent nodes. UpdateEffect, called by the owner,
 * removes finished effects. Deletion returns SA objects to the pool and destroys SM objects, and
 * before removing a single SM entry it runs SM_Effect_Callback to report item effects to
 * BlockManager.
 */
using UnityEngine;
using System.Collections.Generic;

public class EffectManager : MonoBehaviour {
	/// <summary>
	/// Cached instance behind PTR, filled on first access by a scene search, or by creating a new
	/// GameObject that carries this component.
	/// </summary>
	private static EffectManager m_Inst = null;
	public static EffectManager PTR {
		get { 
			if( null == m_Inst )
			{
				m_Inst = FindObjectOfType(typeof(EffectManager)) as EffectManager;
			}
			// Reached only when no EffectManager exists in the scene; the created one has not had
			// FirstInit called, so its lists are still null.
			if( null == m_Inst )
			{
				GameObject goInst = new GameObject("EffectManager");
				m_Inst = goInst.AddComponent<EffectManager>();
			}
			return m_Inst; 
		}
	}

	// 2D Sprite Animation Effect
	private Pool m_PObsEffect = null;
	/// <summary>
	/// Scratch holder used by the create methods; each create call first replaces it with a fresh
	/// CEffCreate, so it carries no state from one call to the next.
	/// </summary>
	private CEffCreate m_EffectCreate = null;
	/// <summary>
	/// Effects spawned from the pool and driven by a tk2dSpriteAnimator; removing them returns
	/// their objects to the pool.
	/// </summary>
	public List<CEffCreate> SA_Effect_List = null;	
	/// <summary>
	/// Effects instantiated from prefabs under effect/Ani_Prefab; removing them destroys their
	/// objects. Name lookups search only this list.
	/// </summary>
	public List<CEffCreate> SM_Effect_List = null;	
	private GameObject m_EffectRes = null;			// Resource GameObject
	private GameObject m_GOEffParent = null;		// Effect Parent Node
	private GameObject m_GOPOPEffect = null;		// POPUP Effect Parent Node
	private tk2dSpriteAnimation m_SprAni = null;


	public void FirstInit()
	{
		// The pool must already exist under the key "Block_Obs"; CreateEffectSA spawns from it and
		// the SA delete paths return objects to it.
		m_PObsEffect = MainPool.Pools.ObjPool[ "Block_Obs" ];
		SA_Effect_List = new List<CEffCreate>();
		SM_Effect_List = new List<CEffCreate>();

		// Scene lookups by name. If a node is missing, the SM create methods leave the instance
		// unparented, while CreateEffectSA reads m_GOEffParent.transform directly.
		m_GOEffParent 	= GameObject.Find("UI_Effect_Root");
		m_GOPOPEffect	= GameObject.Find("UI_Effect_Popup");
	}

	/// <summary>
	/// Preloadings the effect.
	/// 예) 3x3이펙트의 경우 로딩의 느림이 있기때문에 초기에 로딩해줌
	/// </summary>
	public void PreLoadingEffect()
	{
		// Each call instantiates the prefab at the origin and registers it in SM_Effect_List like
		// any other effect, so it stays listed until UpdateEffect sees its Animation stop or it is
		// deleted.
		CreateEffect("e_combo_3x3", Vector3.zero, Vector3.zero);
		CreateEffect("e_combo_4x1", Vector3.zero, Vector3.zero);
		CreateEffect("e_combo_5x1", Vector3.zero, Vector3.zero);
		CreateEffect("Eff_Ingame_Star", Vector3.zero, Vector3.zero);
	}

	#region Update Effect
	/// <summary>
	/// Updates the effect.
	/// </summary>
	public void UpdateEffect()
	{
		// Sprite effects whose animator reports it is no longer playing are removed in place;
		// entries with no animator are left for the delete methods.
		for( int i = 0 ; i < SA_Effect_List.Count ; ++i )
		{
			if( null != SA_Effect_List[i].m_2DSA )
			{
				if( false == SA_Effect_List[i].m_2DSA.Playing )
				{
					DeleteSAEffByIndex(i);
				}
			}
		}
		
		// SM entries are judged only by their Animation component, so an entry whose prefab has
		// none, or failed to load, is not removed here.
		for( int i = 0 ; i < SM_Effect_List.Count ; ++i )
		{
			if( null != SM_Effect_List[i].m_Ani )
			{
				if( false == SM_Effect_List[i].m_Ani.isPlaying )
				{
					DeleteSMEffByIndex(i);
				}
			}
		}
	}

	#region Get_Count
	public int SpriteAniEffCount()
	{
		return SA_Effect_List.Count;
	}

	public int SmoothAniEffCount()
	{
		return SM_Effect_List.Count;
	}
	#endregion
	#endregion
	#region create Effect
	/// <summary>
	/// Creates the effect sa.
	/// </summary>
	/// <param name='EffAniLibName'>
	/// Eff ani lib name.
	/// </param>
	/// <param name='Pos'>
	/// Position.
	/// </param>
	/// <param name='Rot'>
	/// Rotation.
	/// </param>
	/// <param name='EffName'>
	/// Eff name.
	/// </param>
	public void CreateEffectSA( string EffAniLibName, Vector3 Pos, Vector3 Rot, string EffName)
	{
		// The stored name is the clip name EffName, not the library name, so SA entries are
		// identified by the clip they play.
		m_EffectCreate = new CEffCreate();
		
		m_EffectCreate.name 				= EffName;
		// Spawned under the effect root, so Pos and Rot are local to that node.
		m_EffectCreate.m_goEffect 			= m_PObsEffect.Spawn( m_GOEffParent.transform );
		m_EffectCreate.m_goEffect.transform.localPosition = Pos;
		m_EffectCreate.m_goEffect.transform.localRotation	= Quaternion.Euler( Rot );
		
		m_EffectCreate.m_2DSA 				= m_EffectCreate.m_goEffect.GetComponent<tk2dSpriteAnimator>();
		// The library comes from Resources/SpriteAni/<EffAniLibName> and is assigned to the pooled
		// animator before Play, so EffName is looked up as a clip in that library.
		GameObject Obj 			 			= Resources.Load( "SpriteAni/"+EffAniLibName) as GameObject;
		
		m_EffectCreate.m_SA 				= Obj.GetComponent<tk2dSpriteAnimation>();
		m_EffectCreate.m_2DSA.Library 		= m_EffectCreate.m_SA;
		
		m_EffectCreate.m_2DSA.Play( EffName );
		
		SA_Effect_List.Add(m_EffectCreate);
		
		m_EffectCreate 		= null;
		Obj 				= null;
	}

	/// <summary>
	/// Creates the effect.
	/// </summary>
	/// <param name='name'>
	/// Name.
	/// </param>
	/// <param name='Pos'>
	/// Position.
	/// </param>
	/// <param name='Rot'>
	/// Rotation.
	/// </param>
	/// <param name='EffName'>
	/// Eff name.
	/// </param>
	public void CreateEffect( string name, Vector3 Pos, Vector3 Rot, string EffName = "")
	{
		// CreateEffect to CreateEffect4 share one pattern: load
		// Resources/effect/Ani_Prefab/<name>, instantiate at the origin, reparent, then apply Pos
		// and Rot as local values.
		m_EffectCreate = new CEffCreate();
		m_EffectCreate.name			= name;

		m_EffectRes = Resources.Load("effect/Ani_Prefab/"+name) as GameObject;
		if( null != m_EffectRes )
		{
			m_EffectCreate.m_goEffect 	= MonoBehaviour.Instantiate( m_EffectRes, Vector3.zero, Quaternion.identity ) as GameObject;
			if( null != m_EffectCreate.m_goEffect )
			{
				if( null != m_GOEffParent )
				{
					// Reparenting comes before setting the local position, so Pos is measured in
					// the root's space; without a root it is world space.
					m_EffectCreate.m_goEffect.transform.parent 			= m_GOEffParent.transform;
				}
				
				m_EffectCreate.m_goEffect.transform.localPosition 	= Pos;
				m_EffectCreate.m_goEffect.transform.localRotation	= Quaternion.Euler( Rot );
				
				m_EffectCreate.m_Ani 				= m_EffectCreate.m_goEffect.GetComponent<Animation>();
				m_EffectCreate.m_BoneAni 			= m_EffectCreate.m_goEffect.GetComponent<SmoothMoves.BoneAnimation>();
			
				// An empty EffName plays the BoneAnimation's clip at index 0. Any other value
				// plays that named clip on the Animation component, which is also the component
				// UpdateEffect polls.
				if( EffName == string.Empty )
				{
					m_EffectCreate.m_BoneAni.Play(0);
				}
				else
				{
					m_EffectCreate.m_Ani.Play(EffName);
				}
			}
		}
		// Added even when the prefab failed to load, which leaves an entry with a null game object
		// that name lookups still find.
		SM_Effect_List.Add(m_EffectCreate);
		
		m_EffectCreate 		= null;
	}

	/// <summary>
	/// Creates the effect2.
	/// </summary>
	/// <returns>
	/// The effect2.
	/// </returns>
	/// <param name='name'>
	/// Name.
	/// </param>
	/// <param name='Pos'>
	/// Position.
	/// </param>
	/// <param name='Rot'>
	/// Rotation.
	/// </param>
	/// <param name='EffName'>
	/// Eff name.
	/// </param>
	public GameObject CreateEffect2( string name, Vector3 Pos, Vector3 Rot, string EffName = "")
	{
		// Same steps as CreateEffect, but hands back the instance, which is null when the prefab
		// could not be loaded.
		m_EffectCreate = new CEffCreate();
		m_EffectCreate.name			= name;
		
		m_EffectRes = Resources.Load("effect/Ani_Prefab/"+name) as GameObject;
		if( null != m_EffectRes )
		{
			m_EffectCreate.m_goEffect 	= MonoBehaviour.Instantiate( m_EffectRes, Vector3.zero, Quaternion.identity ) as GameObject;
			if( null != m_EffectCreate.m_goEffect )
			{
				if( null != m_GOEffParent )
				{
					m_EffectCreate.m_goEffect.transform.parent 			= m_GOEffParent.transform;
				}
				
				m_EffectCreate.m_goEffect.transform.localPosition 	= Pos;
				m_EffectCreate.m_goEffect.transform.localRotation	= Quaternion.Euler( Rot );
				
				m_EffectCreate.m_Ani 				= m_EffectCreate.m_goEffect.GetComponent<Animation>();
				m_EffectCreate.m_BoneAni 			= m_EffectCreate.m_goEffect.GetComponent<SmoothMoves.BoneAnimation>();
				
				if( EffName == string.Empty )
				{
					m_EffectCreate.m_BoneAni.Play(0);
				}
				else
				{
					m_EffectCreate.m_Ani.Play(EffName);
				}
			}
		}
		SM_Effect_List.Add(m_EffectCreate);
		
		return m_EffectCreate.m_goEffect;
	}

	/// <summary>
	/// Creates the effect3.
	/// </summary>
	/// <param name='name'>
	/// Name.
	/// </param>
	/// <param name='Pos'>
	/// Position.
	/// </param>
	/// <param name='Rot'>
	/// Rotation.
	/// </param>
	/// <param name='EffName'>
	/// Eff name.
	/// </param>
	public void CreateEffect3( string name, Vector3 Pos, Vector3 Rot, string EffName = "")
	{
		// Same steps as CreateEffect, but the instance goes under the popup node UI_Effect_Popup.
		m_EffectCreate = new CEffCreate();
		m_EffectCreate.name			= name;
		
		m_EffectRes = Resources.Load("effect/Ani_Prefab/"+name) as GameObject;
			if( null != m_EffectRes )
			{
				m_EffectCreate.m_goEffect 	= MonoBehaviour.Instantiate( m_EffectRes, Vector3.zero, Quaternion.identity ) as GameObject;
				if( null != m_EffectCreate.m_goEffect )
				{
					if( null != m_GOPOPEffect )
					{
						m_EffectCreate.m_goEffect.transform.parent 			= m_GOPOPEffect.transform;
					}
					
					m_EffectCreate.m_goEffect.transform.localPosition 	= Pos;
					m_EffectCreate.m_goEffect.transform.localRotation	= Quaternion.Euler( Rot );
					
					m_EffectCreate.m_Ani 				= m_EffectCreate.m_goEffect.GetComponent<Animation>();
					m_EffectCreate.m_BoneAni 			= m_EffectCreate.m_goEffect.GetComponent<SmoothMoves.BoneAnimation>();
					
					if( EffName == string.Empty )
					{
						m_EffectCreate.m_BoneAni.Play(0);
					}
					else
					{
						m_EffectCreate.m_Ani.Play(EffName);
					}
				}
			}
		SM_Effect_List.Add(m_EffectCreate);

		m_EffectCreate 		= null;
	}

	/// <summary>
	/// Creates the effect4.
	/// </summary>
	/// <returns>
	/// The effect4.
	/// </returns>
	/// <param name='name'>
	/// Name.
	/// </param>
	/// <param name='Pos'>
	/// Position.
	/// </param>
	/// <param name='Rot'>
	/// Rotation.
	/// </param>
	/// <param name='EffName'>
	/// Eff name.
	/// </param>
	public GameObject CreateEffect4( string name, Vector3 Pos, Vector3 Rot, string EffName = "")
	{
		// Popup-node variant that also returns the instance, as CreateEffect2 does for the root
		// node.
		m_EffectCreate = new CEffCreate();
		m_EffectCreate.name			= name;
		
		m_EffectRes = Resources.Load("effect/Ani_Prefab/"+name) as GameObject;
		if( null != m_EffectRes )
		{
			m_EffectCreate.m_goEffect 	= MonoBehaviour.Instantiate( m_EffectRes, Vector3.zero, Quaternion.identity ) as GameObject;
			if( null != m_EffectCreate.m_goEffect )
			{
				if( null != m_GOPOPEffect )
				{
					m_EffectCreate.m_goEffect.transform.parent 			= m_GOPOPEffect.transform;
				}

				m_EffectCreate.m_goEffect.transform.localPosition 	= Pos;
				m_EffectCreate.m_goEffect.transform.localRotation	= Quaternion.Euler( Rot );
				
				m_EffectCreate.m_Ani 				= m_EffectCreate.m_goEffect.GetComponent<Animation>();
				m_EffectCreate.m_BoneAni 			= m_EffectCreate.m_goEffect.GetComponent<SmoothMoves.BoneAnimation>();
				
				if( EffName == string.Empty )
				{
					m_EffectCreate.m_BoneAni.Play(0);
				}
				else
				{
					m_EffectCreate.m_Ani.Play(EffName);
				}
			}
		}
		SM_Effect_List.Add(m_EffectCreate);
		
		return m_EffectCreate.m_goEffect;
	}
	#endregion

	#region SM Effect Callback Function
	/// <summary>
	/// Runs before an SM entry is removed by index or by name. DeleteAllEffect does not call it, so
	/// clearing everything sends no signal to BlockManager.
	/// </summary>
	private void SM_Effect_Callback( int index )
	{
		string name = SM_Effect_List[index].name;
		// Only an exact, case-sensitive match on "Eff_Item" marks the block item as ended and sets
		// its trick, spoon and straw states to 3.
		if( name.Equals("Eff_Item") )
		{
			BlockManager.PTR.m_BlockItem.m_bItemEnd = true;
			BlockManager.PTR.m_BlockItem.m_iTrickState = 3;
			BlockManager.PTR.m_BlockItem.m_iSpoonState = 3;
			BlockManager.PTR.m_BlockItem.m_iStrawState = 3;
		}
	}
	#endregion

	#region Delete Animation Sprite Effect
	/// <summary>
	/// index must lie within SA_Effect_List. The fields are cleared before RemoveAt, so the removed
	/// CEffCreate keeps no reference to the pooled object or the library.
	/// </summary>
	public void DeleteSAEffByIndex( int index )
	{
		if( null != SA_Effect_List[index].m_goEffect )
		{
			// DeSpawn rather than Destroy, because the object belongs to the pool and Spawn will
			// hand it out again.
			m_PObsEffect.DeSpawn( SA_Effect_List[index].m_goEffect );
		}
		SA_Effect_List[index].m_2DSA		= null;
		SA_Effect_List[index].m_Ani			= null;
		SA_Effect_List[index].m_BoneAni		= null;
		SA_Effect_List[index].m_SA			= null;
		SA_Effect_List[index].name			= string.Empty;
		
		SA_Effect_List.RemoveAt(index);
	}

	/// <summary>
	/// Deletes the smooth effect by index.
	/// </summary>
	/// <param name='index'>
	/// Index.
	/// </param>
	public void DeleteSMEffByIndex( int index )
	{
		// The callback runs first, while the entry's name is still set; clearing the name before
		// it would stop the Eff_Item check from matching.
		SM_Effect_Callback( index );

		if( null != SM_Effect_List[index].m_goEffect )
		{
			MonoBehaviour.Destroy(SM_Effect_List[index].m_goEffect);
		}
		SM_Effect_List[index].m_2DSA		= null;
		SM_Effect_List[index].m_Ani			= null;
		SM_Effect_List[index].m_BoneAni		= null;
		SM_Effect_List[index].m_SA			= null;
		SM_Effect_List[index].name			= string.Empty;

		SM_Effect_List.RemoveAt(index);
	}

	/// <summary>
	/// Deletes the smooth effect by name.
	/// </summary>
	/// <param name='name'>
	/// Name.
	/// </param>
	public void DeleteSMEffByName( string name )
	{
		// Names are not kept unique, so only the first entry with a matching name is removed; if
		// nothing matches, the method returns with nothing changed.
		int index = -1;
		for( int i = 0 ; i < SM_Effect_List.Count ; ++i )
		{
			if( SM_Effect_List[i].name.Equals(name) )
			{
				index = i;
				break;
			}
		}

		if( index < 0 )
		{
			return;
		}

		SM_Effect_Callback( index );

		if( null != SM_Effect_List[index].m_goEffect )
		{
			MonoBehaviour.Destroy(SM_Effect_List[index].m_goEffect);
		}
		SM_Effect_List[index].m_2DSA		= null;
		SM_Effect_List[index].m_Ani			= null;
		SM_Effect_List[index].m_BoneAni		= null;
		SM_Effect_List[index].m_SA			= null;
		SM_Effect_List[index].name			= string.Empty;
		
		SM_Effect_List.RemoveAt(index);
	}
	#endregion

	/// <summary>
	/// Deletes all effect.
	/// </summary>
	public void DeleteAllEffect()
	{
		// Every SM object is destroyed first and the list is cleared in one step afterwards, which
		// keeps the indices stable during the loop.
		for( int i = 0 ; i < SM_Effect_List.Count ; ++i )
		{
			if( null != SM_Effect_List[i].m_goEffect )
			{
				MonoBehaviour.Destroy(SM_Effect_List[i].m_goEffect);
			}
			SM_Effect_List[i].m_2DSA		= null;
			SM_Effect_List[i].m_Ani			= null;
			SM_Effect_List[i].m_BoneAni		= null;
			SM_Effect_List[i].m_SA			= null;
			SM_Effect_List[i].name			= string.Empty;
		}
		SM_Effect_List.Clear();
		
		// SA objects go back to the pool, as in DeleteSAEffByIndex.
		for( int i = 0 ; i < SA_Effect_List.Count ; ++i )
		{
			if( null != SA_Effect_List[i].m_goEffect )
			{
				m_PObsEffect.DeSpawn( SA_Effect_List[i].m_goEffect );
			}
			SA_Effect_List[i].m_2DSA		= null;
			SA_Effect_List[i].m_Ani			= null;
			SA_Effect_List[i].m_BoneAni		= null;
			SA_Effect_List[i].m_SA			= null;
			SA_Effect_List[i].name			= string.Empty;
		}
		SA_Effect_List.Clear();
	}

	#region Get Effect Obj
	/// <summary>
	/// Gets the effect game object.
	/// </summary>
	/// <returns>
	/// The effect game object.
	/// </returns>
	/// <param name='name'>
	/// Name.
	/// </param>
	public GameObject GetEffectGameObject( string name )
	{
		// Returns the object of the first SM entry with this name. The result is null when nothing
		// matches or when that entry's prefab failed to load, and SA entries are not searched.
		GameObject temp = null;
		for( int i = 0 ; i < SM_Effect_List.Count ; ++i )
		{
			if( name.Equals( SM_Effect_List[i].name ) )
			{
				temp = SM_Effect_List[i].m_goEffect;
				break;
			}
		}
		return temp;
	}

	/// <summary>
	/// Effects the exist.
	/// </summary>
	/// <returns>
	/// <c>true</c>, if exist was effected, <c>false</c> otherwise.
	/// </returns>
	/// <param name='name'>
	/// Name.
	/// </param>
	public bool EffectExist( string name )
	{
		// True when any SM entry carries this name, including one whose prefab failed to load; SA
		// entries are not considered.
		bool bExist = false;
		for( int i = 0 ; i < SM_Effect_List.Count ; ++i )
		{
			if( name.Equals( SM_Effect_List[i].name ) )
			{
				bExist = true;
				break;
			}
		}

		return bExist;
	}
	#endregion
}
