/*
 * Marks a spawn position, drawn as a yellow 0.5 sphere when selected.
 */
using UnityEngine;

public class SpawnPoint : MonoBehaviour
{
    void OnDrawGizmosSelected()
    {
        Gizmos.color = Color.yellow;
        Gizmos.DrawSphere(transform.position, 0.5f);
    }
}
