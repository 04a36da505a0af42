/*
 * Keeps the player's token balance in PlayerPrefs and provides one persistent manager object for
 * it. GetInstance creates that object, gives it a 64-letter user id and, if a flag is set, starts
 * a server purchase check. The first call to GetAmount loads the balance and handles first runs
 * and one-time bonuses. Every spend or add goes through SetAmount, which saves the balance and
 * posts a display update.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class CurrencyManager : MonoBehaviour
{
	/// <summary>
	/// Created only by GetInstance and kept across scene loads.
	/// </summary>
	static    CurrencyManager    Instance;
	
	public bool                    isEnabled;

	/// <summary>
	/// -2 means the balance has not been read yet. -1 means nothing is stored, so this is a first
	/// run. GetAmount resolves both values before it returns.
	/// </summary>
	private int                    amount = -2;

	private string                userId = "";
	private string                userId2 = "";
						
	private int                    defaultTokens = 6;

	private bool                isError;

	public bool isCheckPurchases;
	private bool isCheckedBonus;

	private void initUserId()
	{	
		userId = PlayerPrefs.GetString("userId", "");
		// The id is made only once and saved. Later runs reuse the saved value.
		if(userId == "")
		{
			int        length = 64; 
			userId = "";
			for (var i= 0; i < length; i++)
			{
				int c;
				
				if(Random.Range(0,2)==0)
					c = Random.Range (65, 90);
				else
					c = Random.Range (97, 122);	
				
				userId += System.Convert.ToChar (c);
			}
			
			
			PlayerPrefs.SetString("userId", userId);
			
		}
	}

	private void LoadCurrency()
	{
		

		// Clears the import key. On a first run it grants defaultTokens and sets the update-bonus
		// flag, so GetAmount does not grant the bonus a second time.
		PlayerPrefs.SetInt ("storedTokens", -1);

		if(amount == -1)//first time run, load default
		{
			isCheckedBonus = true;
			SetAmount(defaultTokens);
			PlayerPrefs.SetInt ("usedAndroidTokenBonus",1);
		}
		
	}		
	public virtual bool SpendCurrency(int spendAmount)
	{
		// Calling GetAmount here loads the balance before the comparison. The balance is only
		// reduced when it covers the full cost.
		if(spendAmount <= GetAmount())
		{
			amount-=spendAmount;
			SetAmount(amount);
			return true;
		}
		
		return false;
	}
	
	public virtual bool ForceSpendCurrency(int spendAmount)
	{
		// Unlike SpendCurrency, this always deducts and sets the balance to 0 if it would go
		// negative.
		amount=GetAmount()-spendAmount;
		if(amount < 0)
			amount = 0;
		SetAmount(amount);
		
		return false;
	}

	public virtual void AddCurrency(int addAmount)
	{	
		amount=GetAmount()+addAmount;
		SetAmount(amount);

	}
	
	public virtual int GetAmount()
	{
		if(amount == -2)
			amount = GetStoredAmount();
		
		if(amount == -1)
		{
			LoadCurrency();
		}else
		if(!isCheckedBonus)
		{
			isCheckedBonus = true;
			if(PlayerPrefs.GetInt ("usedAndroidTokenBonus",0) == 0)//used for updates
			{
				WindowSystem.GetInstance().launchWindow ("IntermediateWindow","Thanks for updating! We've given you a bonus " + defaultTokens + " Monster Tokens, enjoy!", "ok");
				PlayerPrefs.SetInt ("usedAndroidTokenBonus",1);
				AddCurrency(defaultTokens);
			}
		}

		return amount;
	}
	
		
	public virtual void SetAmount(int amount)
	{
		this.amount = amount;
		// Every change is saved and then announced to listeners.
		SetStoredAmount(this.amount);

		NotificationCenter.DefaultCenter().PostNotification(gameObject, "OnUpdateTokenDisplay");
	}
	
	private int GetStoredAmount()
	{		

		int storedAmount = PlayerPrefs.GetInt ("storedTokens", -1);

		// A stored "storedTokens" value wins once. The key is then reset and the value is saved in
		// the "data" format.
		if(storedAmount != -1)
		{//imported from HTML5 version to android version, do once

			PlayerPrefs.SetInt ("storedTokens", -1);
			SetAmount(storedAmount);
			return storedAmount;
		}

		string html5Amount = PlayerPrefs.GetString ("data", "");
		
		if(html5Amount != "")
		{			
			byte[] decodedBytes = System.Convert.FromBase64String(html5Amount);
			string decodedString = System.Text.Encoding.UTF8.GetString(decodedBytes);		
			
			// Reverses SetStoredAmount: it drops the wrapping first and last characters, decodes
			// again, removes the trailing "*" and divides by 73.
			byte[] decodedBytes2 = System.Convert.FromBase64String(decodedString.Substring(1,decodedString.Length-2));
			
			string decodedString2 = System.Text.Encoding.UTF8.GetString(decodedBytes2);		
			int amount = int.Parse(decodedString2.Substring(0,decodedString2.Length-1));
			amount/=73;

			return amount;	

		}else
		{//first time run
			return -1;
		}

	}
	
	private void SetStoredAmount(int amount)
	{

		// For example, 5 becomes "365*". That is Base64-encoded, wrapped as "g…!", and
		// Base64-encoded again.
		string storedAmount =  (System.Convert.ToString(amount * 73))+"*";
		byte[] byt = System.Text.Encoding.UTF8.GetBytes(storedAmount);
		
		string s2= System.Convert.ToBase64String(byt);
		
		byte[] byt2 = System.Text.Encoding.UTF8.GetBytes("g"+s2+"!");
		
		string s3= System.Convert.ToBase64String(byt2);
		
		PlayerPrefs.SetString("data",s3);
	}
	
	private void ClearStoredAmount()
	{
		PlayerPrefs.DeleteKey("data");
	}



	public virtual IEnumerator CheckPurchases()
	{
		
		WWWForm wwwForm = new WWWForm();
		wwwForm.AddField("user_id", userId);
		WWW getWWW = new WWW("http://www.tokenshop.example/mobile/currency/purchase_get.php", wwwForm);
			
		yield return getWWW;


		// After any successful reply the flag is cleared. Any reply other than "error" or "none"
		// is parsed as a token count and added to the balance.
		if(string.IsNullOrEmpty(getWWW.error))
		{

			PlayerPrefs.SetInt ("isCheckPurchases",0);

		
			if(getWWW.text != "error" && getWWW.text != "none")
			{
				int earned = int.Parse(getWWW.text);
				
				SetAmount(GetAmount()+earned);

				if(earned == 1)
				WindowSystem.GetInstance().launchWindow ("IntermediateWindow","You've earned " + earned + " Monster Token!", "ok");
				else
				WindowSystem.GetInstance().launchWindow ("IntermediateWindow","You've earned " + earned + " Monster Tokens!", "ok");

			}
			
		}else{
			
			Debug.Log ("error:" + getWWW.error);
			
		}
		

	}	

	public virtual string GetUserId()
	{
		return userId;
	}
	
	public static CurrencyManager GetInstance()
	{
		if( Instance == null )
		{
			GameObject go = new GameObject("Currency Manager");
			Instance = (CurrencyManager)go.AddComponent(typeof(CurrencyManager));
			
			Instance.initUserId();

			DontDestroyOnLoad(go);	

			// The check runs only while the flag is set. OnApplicationPause also runs it when the
			// app resumes.
			if(PlayerPrefs.GetInt ("isCheckPurchases",0) == 1)
			Instance.StartCoroutine(Instance.CheckPurchases());

		}
		
		return Instance;
	}

	public virtual void OnApplicationPause(bool isPause)
	{

		if(!isPause)
		{
			if(PlayerPrefs.GetInt ("isCheckPurchases",0) == 1)
			StartCoroutine(CheckPurchases());
		}

	}
}
