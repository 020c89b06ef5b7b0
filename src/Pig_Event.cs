using UnityEngine;

public class Pig_Event : MonoBehaviour {

	public SmoothMoves.BoneAnimation Pig_Ani ;
	private Animation m_Ani ;

	/// <summary>
	/// Registers on every enable; the pig is made once and never enabled again.
	/// </summary>
	void OnEnable()
	{
		Pig_Ani = GetComponent<SmoothMoves.BoneAnimation>() ;
		m_Ani = GetComponent<Animation>() ;
		
		if(null != Pig_Ani)
			Pig_Ani.RegisterUserTriggerDelegate(PigAni) ;
	}

	public void PigAni(SmoothMoves.UserTriggerEvent Event)
	{
		switch(Event.tag)
		{
		case "Default" :

			// Levels up to 101 use the normal idle clip; higher levels use the red one.
			if(PlayerManager.PTR.m_iClickLevel <= 101)
			{
				m_Ani.Play("default_pig") ;
			}
			else
			{
				m_Ani.Play("default_pig_red") ;
			}


			break ;

		// The pig is removed from the map only when its end trigger fires.
		case "End_Pig" :
			BlockManager.PTR.m_BlockObs.DelPig(BlockManager.PTR.Map_Data) ;
			break ;
			
		}
	}

}
