using UnityEngine;
using UnityEngine.UI;

public class level : MonoBehaviour {

	// Use this for initialization
	void Start () {

    }
	
	// Update is called once per frame, so the label follows every level change
	void Update () {
        // Stored level is zero-based, shown one-based: level 0 displays as 1.
        GetComponent<Text>().text = (PlayerPrefs.GetInt("level") + 1).ToString();
	}
}
