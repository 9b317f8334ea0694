/*
 * Keeps one Unity component alive across scene loads to receive reward callbacks keyed by an
 * ad-type string and log them. Awake publishes it through the static instance field and renames
 * its GameObject to the class name.
 */
using UnityEngine;

public class AndroidCustomAPI : MonoBehaviour{
	/// <summary>
	/// Stays null until a component wakes, and a later Awake overwrites it.
	/// </summary>
	public static AndroidCustomAPI instance;
	
	private void Awake()
	{
		instance = this;
		gameObject.name = this.GetType().ToString();
        DontDestroyOnLoad(this);
	}

	public void OnRewardCall(string adtype)
	{
		Debug.Log("AndroidCustomAPI.OnRewardCallback(), adtype is " + adtype);
		// Matched types only write a log line. A null adtype throws here, because Equals is called
		// on it.
		if(adtype.Equals("x2"))
			Debug.Log ("xxz, AndroidCustomAPI.OnRewardCallback(), rewardVideo");
		
		if(adtype.Equals("Re"))
			Debug.Log ("xxz, AndroidCustomAPI.OnRewardCallback(), rewardVideo");
		
		if(adtype.Equals("UNLOCK"))
			Debug.Log ("xxz, AndroidCustomAPI.OnRewardCallback(), rewardVideo");

		if(adtype.Equals("ONEMORE"))
			Debug.Log ("xxz, AndroidCustomAPI.OnRewardCallback(), rewardVideo");

		if(adtype.Equals("KEEP"))
			Debug.Log ("xxz, AndroidCustomAPI.OnRewardCallback(), rewardVideo");

		if(adtype.Equals("OPTIONS"))
			Debug.Log ("xxz, AndroidCustomAPI.OnRewardCallback(), rewardVideo");

		if(adtype.Equals("SHOP"))
			Debug.Log ("xxz, AndroidCustomAPI.OnRewardCallback(), rewardVideo");

		if(adtype.Equals("SKIP"))
			Debug.Log ("xxz, AndroidCustomAPI.OnRewardCallback(), rewardVideo");

	}
	
	public void OnTestCall(string str){
	   
	}
	
	
}
