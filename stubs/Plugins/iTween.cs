// Stand-in for the iTween plug-in: tweens draw nothing here; a non-looping ScaleTo or MoveTo sets its
// end value at once.
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType { easeInQuad, easeOutQuad, easeInOutQuad, easeInCubic, easeOutCubic, easeInOutCubic, easeInQuart, easeOutQuart, easeInOutQuart, easeInQuint, easeOutQuint, easeInOutQuint, easeInSine, easeOutSine, easeInOutSine, easeInExpo, easeOutExpo, easeInOutExpo, easeInCirc, easeOutCirc, easeInOutCirc, linear, spring, easeInBounce, easeOutBounce, easeInOutBounce, easeInBack, easeOutBack, easeInOutBack, easeInElastic, easeOutElastic, easeInOutElastic, punch }

    public enum LoopType { none, loop, pingPong }

    public static Hashtable Hash(params object[] args)
    {
        Hashtable hash = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2) hash[args[i]] = args[i + 1];
        return hash;
    }

    static bool Looping(Hashtable args) { return args["looptype"] is LoopType l && l != LoopType.none; }

    public static void ScaleTo(GameObject target, Hashtable args)
    {
        // No "oncomplete" message is ever sent, unlike iTween, which calls it on the target once
        // the tween ends.
        if (!Looping(args) && args["scale"] is Vector3 scale) target.transform.localScale = scale;
    }

    public static void MoveTo(GameObject target, Hashtable args)
    {
        if (Looping(args) || !(args["position"] is Vector3 position)) return;
        if (args["islocal"] is bool local && local) target.transform.localPosition = position;
        else target.transform.position = position;
    }

    /// <summary>
    /// Empty, so the object keeps its place and colour, whereas iTween's MoveFrom and FadeFrom jump
    /// to the given value first and then animate back.
    /// </summary>
    public static void MoveFrom(GameObject target, Hashtable args) { }

    public static void FadeFrom(GameObject target, Hashtable args) { }

    public static void Stop(GameObject target) { }
}
