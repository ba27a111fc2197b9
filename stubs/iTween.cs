// Replacement for the iTween tweening library: MoveTo with its easing and oncomplete, Stop, Hash.
// Each tween is a behaviour on the moved object, as in iTween, and Engine runs its frames.
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType { easeInOutBack }

    Vector3 from, to;
    float time, elapsed;
    bool islocal;
    string oncomplete;
    GameObject oncompletetarget;

    /// <summary>Pairs of name and value.</summary>
    public static Hashtable Hash(params object[] args)
    {
        var hash = new Hashtable();
        for (int i = 0; i < args.Length; i += 2) hash[args[i]] = args[i + 1];
        return hash;
    }

    /// <summary>Keys: position, time, islocal, easetype, oncomplete, oncompletetarget.</summary>
    public static void MoveTo(GameObject target, Hashtable args)
    {
        var tween = target.AddComponent<iTween>();
        tween.islocal = args["islocal"] is true;
        tween.to = (Vector3)args["position"];
        tween.time = Convert.ToSingle(args["time"]);
        tween.oncomplete = args["oncomplete"] as string;
        tween.oncompletetarget = args["oncompletetarget"] as GameObject ?? target;
    }

    public static void Stop(GameObject target)
    {
        foreach (var tween in target.components.OfType<iTween>().ToArray()) Destroy(tween);
    }

    /// <summary>Starts from where the object is when the tween starts, as iTween does.</summary>
    void Start() => from = islocal ? transform.localPosition : transform.position;

    /// <summary>Ends exactly on its position, then sends oncomplete.</summary>
    void Update()
    {
        elapsed += Time.deltaTime;
        var t = elapsed >= time ? 1f : elapsed / time;
        var position = t < 1f ? from + (to - from) * EaseInOutBack(t) : to;
        if (islocal) transform.localPosition = position;
        else transform.position = position;
        if (t < 1f) return;
        Destroy(this);
        if (oncomplete != null) oncompletetarget.SendMessage(oncomplete);
    }

    /// <summary>Eased in and out, overshooting a little at both ends.</summary>
    static float EaseInOutBack(float t)
    {
        const float s = 1.70158f * 1.525f;
        t *= 2f;
        if (t < 1f) return 0.5f * t * t * ((s + 1f) * t - s);
        t -= 2f;
        return 0.5f * (t * t * ((s + 1f) * t + s) + 2f);
    }
}
