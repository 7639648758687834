// Stand-in for the iTween tweening library: moves, scales and turns a GameObject over the given time
// after the given delay, linearly (the easing types are accepted and not applied). Each tween is a
// component on its target, as in iTween; a new tween of a kind stops the running one of that kind.
using System;
using System.Collections;
using System.Linq;
using UnityEngine;

/// <summary>
/// Odd-length arguments to Hash: the final unpaired key is silently dropped here, whereas iTween
/// logs an error and returns null.
/// </summary>
public class iTween : MonoBehaviour
{
    public enum EaseType { easeOutBounce, easeOutElastic, easeInBack, easeOutBack }

    string kind, tweenName;
    Hashtable args;
    bool isLocal, running, from;
    float delay, time, elapsed;
    Vector3 start, end;
    Quaternion startRotation, endRotation;

    /// <summary>
    /// Init does nothing in this stub, whereas iTween's Init runs a zero move on the target to warm
    /// the library up.
    /// </summary>
    public static void Init(GameObject target) { }

    public static Hashtable Hash(params object[] args)
    {
        var hash = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2) hash[((string)args[i]).ToLower()] = args[i + 1];
        return hash;
    }

    public static void MoveTo(GameObject target, Hashtable args) { Launch(target, "move", args); }
    public static void MoveFrom(GameObject target, Hashtable args) { Launch(target, "move", args).from = true; }
    public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, "scale", args); }
    public static void ScaleTo(GameObject target, Vector3 scale, float time) { Launch(target, "scale", Vector(scale, time)); }
    public static void RotateTo(GameObject target, Vector3 rotation, float time) { Launch(target, "rotate", Vector(rotation, time)); }
    public static void LookTo(GameObject target, Vector3 point, float time) { Launch(target, "look", Vector(point, time)); }

    public static void StopByName(GameObject target, string name)
    {
        foreach (iTween t in target.GetComponents<iTween>().Where(t => t.tweenName == name)) t.Stop();
    }

    static Hashtable Vector(Vector3 v, float time) { return Hash("x", v.x, "y", v.y, "z", v.z, "time", time); }

    static iTween Launch(GameObject target, string kind, Hashtable args)
    {
        iTween t = target.AddComponent<iTween>();
        t.kind = kind;
        t.args = args;
        t.time = Number("time", 1);
        t.delay = Number("delay", 0);
        t.tweenName = args["name"] as string;
        t.isLocal = args["islocal"] is bool b && b;
        return t;

        float Number(string key, float otherwise) { return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : otherwise; }
    }

    void Stop()
    {
        enabled = false;
        Destroy(this);
    }

    Vector3 Given(Vector3 current)
    {
        float Axis(string key, float value) { return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : value; }
        return new Vector3(Axis("x", current.x), Axis("y", current.y), Axis("z", current.z));
    }

    void Begin()
    {
        foreach (iTween other in gameObject.GetComponents<iTween>().Where(o => o != this && o.running && o.kind == kind)) other.Stop();
        running = true;
        if (kind == "move")
        {
            start = isLocal ? transform.localPosition : transform.position;
            end = Given(start);
            if (from) { Vector3 s = start; start = end; end = s; }
        }
        if (kind == "scale")
        {
            start = transform.localScale;
            end = Given(start);
        }
        startRotation = transform.rotation;
        if (kind == "rotate") endRotation = Quaternion.Euler(Given(Vector3.zero));
        if (kind == "look") endRotation = Quaternion.LookRotation(Given(Vector3.zero) - transform.position);
    }

    void Update()
    {
        delay -= Time.deltaTime;
        if (delay > 1e-4f) return;
        if (!running) Begin();
        elapsed += Time.deltaTime;
        float p = time <= 0 ? 1 : Math.Min(1, elapsed / time);
        Vector3 v = Vector3.Lerp(start, end, p);
        if (kind == "move" && isLocal) transform.localPosition = v;
        if (kind == "move" && !isLocal) transform.position = v;
        if (kind == "scale") transform.localScale = v;
        if (kind == "rotate" || kind == "look") transform.rotation = Quaternion.Slerp(startRotation, endRotation, p);
        if (p >= 1) Stop();
    }
}
