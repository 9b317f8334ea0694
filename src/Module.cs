/*
 * Static bridge between game code and an Android Java helper class: ad and purchase events become
 * static calls on that class, reward availability is queried through it, and reward callbacks go
 * to the AndroidCustomAPI component. InitAndroidCustomAPI must run before isAdShow, which
 * dereferences the static instance that the component's Awake sets.
 */
using System;
using UnityEngine;

internal class Module
{
	public static void isAdShow(string adtype)
	{
		AndroidCustomAPI.instance.OnRewardCall(adtype);
	}
	
	public static void isAdShowFailed()
	{
	   AndroidJavaObject obj = new AndroidJavaObject("com.studio.shell.assist.SDKAssist");
	   obj.CallStatic("showFailed");
	}
	
	public static void InitAndroidCustomAPI()
    {
        GameObject gameObject = new GameObject("AndroidCustomAPI");
        gameObject.AddComponent<AndroidCustomAPI>();
        UnityEngine.Object.DontDestroyOnLoad(gameObject);
		Debug.Log("xxz，AndroidCustomAPI");
    }
    
    public static void isAdShowWin()
	{
		Debug.Log("xxz, kyxShowWin");
		AndroidJavaObject obj = new AndroidJavaObject("com.studio.shell.assist.SDKAssist");
	    obj.CallStatic("showWin");
	}
	
	public static string getCoinPriceStr(int index)
	{
	   string str = "";
	   switch (index)
		{
		    // Indexes 0 to 5 map to a label, so 2 gives "40000Coins". Any other index returns the
		    // empty string.
		    case 0: { str = 10000 + "Coins"; break;}
	        case 1: { str = 20000 + "Coins"; break;}
			case 2: { str = 40000 + "Coins"; break;}
	        case 3: { str = 60000 + "Coins"; break;}
			case 4: { str = 100000 + "Coins"; break;}
	        case 5: { str = 200000 + "Coins"; break;}
		}
		return str;
	}
	
	public static int getCoinPriceInt(int index)
	{
	   int num = 0;
	   switch (index)
		{
	        // Indexes 1 to 6 map to amounts, so 3 gives 40000. Any other index, including 0,
	        // returns 0.
	        case 1: { num = 10000; break;}
			case 2: { num = 20000; break;}
	        case 3: { num = 40000; break;}
			case 4: { num = 60000; break;}
	        case 5: { num = 100000; break;}
			case 6: { num = 200000; break;}
		}
		return num;
	}
	
	public static bool isRewardLoaded(string tag)
	{
		Debug.Log("xxz, isAvailable");
		// Off Android this returns false without touching JNI. On Android the using block disposes
		// the Java class reference after the call.
		if(Application.platform != RuntimePlatform.Android)
			return false;
		AndroidJNIHelper.debug = false;
		using(AndroidJavaClass _pluginClass = new AndroidJavaClass("com.studio.shell.assist.SDKAssist"))
		{
	        return _pluginClass.CallStatic<bool>("isIncentivizedAvailable", tag);
		}
	}
	
	public static void ThrowNull()
	{
	    throw new NullReferenceException();
	}
	
	public static void isRemoveAds()
	{
		Debug.Log("xxz, RemoveAds");
		AndroidJavaObject obj = new AndroidJavaObject("com.studio.shell.assist.SDKAssist");
	    obj.CallStatic("onNoAd");
	}
}
