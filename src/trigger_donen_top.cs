using UnityEngine;

/// <summary>
/// On each ball; panel holds the AudioSource that Ball.Fail plays.
/// </summary>
public class trigger_donen_top : MonoBehaviour
{
    public GameObject panel;
}
