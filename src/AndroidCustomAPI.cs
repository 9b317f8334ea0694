using UnityEngine;

public class AndroidCustomAPI : MonoBehaviour{
	public static AndroidCustomAPI instance;
	
	private void Awake()
	{
		// A later instance overwrites this static, so the most recent Awake wins.
		instance = this;
		gameObject.name = this.GetType().ToString();
        // On a component this keeps its whole root GameObject alive across scene loads.
        DontDestroyOnLoad(this);
	}

	public void OnRewardCall(string adtype)
	{
		// Throws on a null adtype, since Equals is called on it.
		Debug.Log("AndroidCustomAPI.OnRewardCallback(), adtype is " + adtype);
		// Matches are exact and case-sensitive, and every known type logs the same line.
		bool result = adtype.Equals("x2"); if(result)
			Debug.Log ("xxz, AndroidCustomAPI.OnRewardCallback(), rewardVideo");
		
		result = adtype.Equals("Re"); if(result)
			Debug.Log ("xxz, AndroidCustomAPI.OnRewardCallback(), rewardVideo");
		
		result = adtype.Equals("UNLOCK"); if(result)
			Debug.Log ("xxz, AndroidCustomAPI.OnRewardCallback(), rewardVideo");

		result = adtype.Equals("ONEMORE"); if(result)
			Debug.Log ("xxz, AndroidCustomAPI.OnRewardCallback(), rewardVideo");

		result = adtype.Equals("KEEP"); if(result)
			Debug.Log ("xxz, AndroidCustomAPI.OnRewardCallback(), rewardVideo");

		result = adtype.Equals("OPTIONS"); if(result)
			Debug.Log ("xxz, AndroidCustomAPI.OnRewardCallback(), rewardVideo");

		result = adtype.Equals("SHOP"); if(result)
			Debug.Log ("xxz, AndroidCustomAPI.OnRewardCallback(), rewardVideo");

		result = adtype.Equals("SKIP"); if(result)
			Debug.Log ("xxz, AndroidCustomAPI.OnRewardCallback(), rewardVideo");

	}
	
	public void OnTestCall(string str){
	   
	}
	
	
}
