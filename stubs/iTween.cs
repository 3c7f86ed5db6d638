// Replacement for the iTween plug-in: only ScaleTo. Like iTween's own, it is a script added to
// the target, so it runs on scaled time frame by frame, ends with its object, and a newer
// ScaleTo on the same object takes over from a running one.
using System;
using UnityEngine;

public class iTween : MonoBehaviour
{
    Vector3 from, to;
    float time, elapsed;

    /// <summary>Eases target's localScale from where it is to scale over time seconds, ending exactly at scale.</summary>
    public static void ScaleTo(GameObject target, Vector3 scale, float time)
    {
        target.components.RemoveAll(c => c is iTween);
        target.AddComponent(new iTween { from = target.transform.localScale, to = scale, time = time });
    }

    void Update()
    {
        elapsed += Time.deltaTime;
        float t = Math.Min(1, elapsed / time);
        // Ease out: fast at first, slowing into the target.
        transform.localScale = t < 1 ? from + (to - from) * (t * (2 - t)) : to;
        if (t >= 1) gameObject.components.Remove(this);
    }
}
