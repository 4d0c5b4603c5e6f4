// Stand-in for the CrossPromotion plug-in, a panel that advertises other games: prints when it is asked to show or hide.
using System.Collections;
using UnityEngine;

public class CrossPromotion : MonoBehaviour
{
    public IEnumerator showCrossPromotion()
    {
        Engine.Service("CrossPromotion", "show");
        yield break;
    }

    public IEnumerator hideCrossPromotion()
    {
        Engine.Service("CrossPromotion", "hide");
        yield break;
    }
}
