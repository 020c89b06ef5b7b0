/*
 * Connects the game to the Unibill store. FirstInit subscribes handlers to Unibiller events and
 * starts initialisation only when NetworkManager.m_bisNetwork is true; otherwise it sets the
 * UNIBILL bit on NetworkManager and sets login status 2 straight away. On a successful ready event
 * the consumable item list is cached, so Purchase_Product can only find items after that point. A
 * completed purchase becomes an item code plus device-specific receipt fields passed to
 * NetworkManager.Buy_Jewel, while cancel, deferral and failure only log and hide the loading
 * indicator.
 */
using System;
using UnityEngine;
using Unibill;

public class InAppManager : MonoBehaviour
{
	/// <summary>
	/// Stays null until onBillerReady reports success and SetBillingData fills it.
	/// </summary>
	private PurchasableItem[] items;
	
	#region << 인스턴스 >>
	private static InAppManager m_Inst = null;
	/// <summary>
	/// Returns the cached instance, else one found in the scene, else a new GameObject carrying the
	/// component, so this getter never returns null.
	/// </summary>
	public static InAppManager PTR
	{
		get
		{
			if (null == m_Inst)
			{
				m_Inst = FindObjectOfType(typeof(InAppManager)) as InAppManager;
			}
			
			if (null == m_Inst)
			{
				GameObject go = new GameObject("Main/InAppManager");
				m_Inst = go.AddComponent<InAppManager>();
			}
			
			return m_Inst;
		}
	}
	#endregion
	
	#region << 1. 초기화 메서드 >>
	/// <summary>
	/// Handlers are attached before Initialise so that the ready and purchase events already have
	/// subscribers when Unibill raises them.
	/// </summary>
	public void FirstInit()
	{
		if (NetworkManager.m_bisNetwork == true)
		{
			Unibiller.onBillerReady += onBillerReady;
			Unibiller.onTransactionsRestored += onTransactionsRestored;
			Unibiller.onPurchaseCancelled += onCancelled;
			Unibiller.onPurchaseFailed += onFailed;
            Unibiller.onPurchaseCompleteEvent += onPurchased;
            Unibiller.onPurchaseDeferred += onDeferred;
			Unibiller.Initialise(null);
		}
		else
		{
			NetworkManager.PTR.m_eNetStart |= eNetStart.UNIBILL;
			Main.PTR.m_iLoginStatus = 2;
		}
	}
	
	/// <summary>
	/// Any state other than SUCCESS leaves items unset and the login status unchanged.
	/// </summary>
	private void onBillerReady(UnibillState state)
	{
		if (state == UnibillState.SUCCESS)
		{
			Debug.Log("유니빌 초기화 완료");
			SetBillingData();
			Main.PTR.m_iLoginStatus = 2;
		}
	}
	
	private void onTransactionsRestored (bool success)
    {
    	Debug.Log("트랜잭션 복구 완료");
    }
	#endregion
	
	#region << 2. 구입 완료 후 처리 메서드 >>
	private void onPurchased(PurchaseEvent e)
	{
		string itemstr = string.Empty;
		string signdata = string.Empty;
		string signjsondata = string.Empty;
		string receipt = string.Empty;
		
		// Maps store product ids to the item codes "1" to "6"; an id not listed here leaves
		// itemstr empty, and that empty code is still sent.
		switch (e.PurchasedItem.Id)
		{
			case "credit_52" : 
				itemstr = "1"; 
				break;	
			
			case "credit_110" :
				itemstr = "2"; 
				break;
				
			case "credit_235" :
				itemstr = "3"; 
				break;
				
			case "credit_360" :
				itemstr = "4"; 
				break;
				
			case "credit_625" :
				itemstr = "5"; 
				break;
				
			case "credit_1450" :
				itemstr = "6"; 
				break;
		}
		
		// Android sends the signature and signed JSON pulled from the receipt, iOS sends the
		// product id and receipt, and aws sends the raw receipt in the second slot; any other
		// device string sends nothing.
		switch (Main.PTR.m_sDevice)
		{
			case "android" :
				signdata = JSON_Parser.GetSignatureData(e.Receipt);
				signjsondata = JSON_Parser.GetSignedJSONData(e.Receipt);
				NetworkManager.PTR.Buy_Jewel(itemstr, signdata, signjsondata);
				break;
			
			case "ios" :
                // 만약 JSON 포맷으로 되어있다면 다시 BASE64 변환을 한다.
                if (e.Receipt.IndexOf("{") > -1 && e.Receipt.IndexOf("}") > -1)
                {
                    byte[] bytes = System.Text.Encoding.UTF8.GetBytes(e.Receipt);
                    receipt = System.Convert.ToBase64String(bytes);
                }
                else
                {
                    receipt = e.Receipt;
                }
				NetworkManager.PTR.Buy_Jewel(itemstr, e.PurchasedItem.Id, receipt);
				break;

            case "aws" :
                NetworkManager.PTR.Buy_Jewel(itemstr, e.Receipt, string.Empty);
                break;
				
		}
	}
	#endregion
	
	#region << 3. 구입 실패 및 취소 처리 메서드 >>
	private void onCancelled (PurchasableItem item)
    {
    	Debug.Log ("Purchase cancelled: " + item.Id);
		UIManager.PTR.ShowLoading(false);
    }
	
	private void onDeferred (PurchasableItem item)
    {
    	Debug.Log ("Purchase deferred blud: " + item.Id);
		UIManager.PTR.ShowLoading(false);
    }
	
	private void onFailed (PurchasableItem item)
    {
    	Debug.Log ("Purchase failed: " + item.Id);
		UIManager.PTR.ShowLoading(false);
    }
	#endregion

	#region << 4. 아이템 구입목록을 세팅하는 메서드 >>
	private void SetBillingData()
	{
		items = Unibiller.AllConsumablePurchasableItems;
	}
	#endregion
	
	#region << 5. 인앱을 통한 구입 메서드 >>
	/// <summary>
	/// Linear search by Id, where the first match starts the purchase; no match, or the network
	/// flag being off, does nothing.
	/// </summary>
	public void Purchase_Product(string itemid)
	{
		if (NetworkManager.m_bisNetwork == true)
		{
			for (int i = 0; i < items.Length; i++)
			{
				if (items[i].Id.Equals(itemid))
				{
					Unibiller.initiatePurchase(items[i], string.Empty);
					break;
				}
			}
		}
	}
	#endregion
}
