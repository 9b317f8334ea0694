// Stand-in for DOTween's DOTweenAnimation (an animation engine): nothing moves; DOPlay counts the plays.
using UnityEngine;

namespace DG.Tweening
{
    public class DOTweenAnimation : MonoBehaviour
    {
        public int playCount;

        public void DOPlay() => playCount++;
    }
}
