using UnityEngine;

public class Effect_Event : MonoBehaviour {

	public SmoothMoves.BoneAnimation Eff_Ani ;

	private bool m_bRegistered = false ;

	/// <summary>
	/// Registers the handler once, so a pooled effect that is enabled again keeps a single
	/// registration.
	/// </summary>
	void OnEnable()
	{
		Eff_Ani = GetComponent<SmoothMoves.BoneAnimation>() ;
		
		if(null != Eff_Ani && !m_bRegistered)
		{
			Eff_Ani.RegisterUserTriggerDelegate(EndAnimation) ;
			m_bRegistered = true ;
		}
	}

	public void EndAnimation(SmoothMoves.UserTriggerEvent Event)
	{
		// The 3X3, 4X1 and 5X1 tags stop the effect. Sub_Eff leaves it running and adds the sub
		// effect on the current map.
		switch(Event.tag)
		{
		case "3X3_1" :
			Eff_Ani.Stop() ;
			break;

		case "3X3_2" :
			Eff_Ani.Stop() ;
			break ;

		case "4X1_1" :
			Eff_Ani.Stop() ;
			break ;

		case "5X1_1" :
			Eff_Ani.Stop() ;
			break ;

		case "5X1_2" :
			Eff_Ani.Stop() ;
			break ;
		case "Sub_Eff" :
			BlockManager.PTR.m_BlockCombo.CreateSubEffect(BlockManager.PTR.Map_Data, BlockManager.PTR.Map_Cover) ;
			break ;
		}
	}
}
