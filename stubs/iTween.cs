// Stand-in for the iTween animation library. There is no screen to animate on, so each call leaves
// the object where the real tween ends it.
using System.Collections;
using UnityEngine;

public class iTween
{
    public enum EaseType
    {
        easeOutBack,
        spring
    }

    public enum LoopType
    {
        loop
    }

    public static Hashtable Hash(params object[] args)
    {
        Hashtable hash = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            hash[args[i]] = args[i + 1];
        }
        return hash;
    }

    // Ends at the "scale" it is given.
    public static void ScaleTo(GameObject target, Hashtable args)
    {
        target.transform.localScale = (Vector3)args["scale"];
    }

    // Ends where the object already is.
    public static void MoveFrom(GameObject target, Hashtable args)
    {
    }

    // Ends where the object already is.
    public static void PunchScale(GameObject target, Hashtable args)
    {
    }
}
