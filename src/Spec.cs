using UnityEngine;

/// <summary>
/// Price and label data for one ball skin; value picks coins (money) or diamonds (money2).
/// </summary>
public class Spec : MonoBehaviour {

    public int money;
    public int money2;
    public string name;
    public bool value;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
