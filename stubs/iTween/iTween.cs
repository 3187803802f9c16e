// Replacement for the iTween animation library: the calls the scripts make, each a tween script
// on the object that moves or turns it over "time" after "delay".
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    string kind;
    Hashtable args;
    bool local;
    Vector3 from, to, amount;
    bool byAmount, running, backwards;
    float time, delay, elapsed;
    Func<float, float> ease;

    public static Hashtable Hash(params object[] args)
    {
        var table = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
        return table;
    }

    /// <summary>
    /// MoveTo reads only a "position" Vector3 here. The real iTween also takes "x", "y", "z",
    /// "islocal" and "speed", which this stub ignores.
    /// </summary>
    public static void MoveTo(GameObject target, Hashtable args) { Launch(target, "move", args, false, false); }
    public static void MoveBy(GameObject target, Hashtable args) { Launch(target, "move", args, true, false); }

    /// <summary>x, y and z are whole turns.</summary>
    public static void RotateBy(GameObject target, Hashtable args) { Launch(target, "rotate", args, true, true); }

    public static void RotateTo(GameObject target, Vector3 rotation, float time)
    {
        Launch(target, "rotate", Hash("rotation", rotation, "time", time), false, false);
    }

    static void Launch(GameObject target, string kind, Hashtable source, bool byAmount, bool local)
    {
        // Keys are read without regard to case.
        var args = new Hashtable(StringComparer.OrdinalIgnoreCase);
        foreach (DictionaryEntry e in source) args[e.Key.ToString()] = e.Value;
        foreach (iTween running in target.GetComponents<iTween>())
        {
            if (running.kind != kind) continue;
            running.enabled = false;
            Destroy(running);
        }
        iTween tween = target.AddComponent<iTween>();
        tween.kind = kind;
        tween.args = args;
        tween.byAmount = byAmount;
        tween.local = local;
        tween.time = Number(args, "time", 1f);
        tween.delay = Number(args, "delay", 0f);
        tween.ease = Ease(args["easetype"] as string);
        float turns = kind == "rotate" && byAmount ? 360f : 1f;
        tween.amount = new Vector3(Number(args, "x", 0f), Number(args, "y", 0f), Number(args, "z", 0f)) * turns;
    }

    static float Number(Hashtable args, string key, float fallback)
    {
        return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : fallback;
    }

    static Func<float, float> Ease(string name)
    {
        switch (name)
        {
            case "easeInOutCubic":
                return t => t < 0.5f ? 4 * t * t * t : 1 - (float)Math.Pow(-2 * t + 2, 3) / 2;
            case "easeInOutExpo":
                return t => t <= 0 ? 0 : t >= 1 ? 1 : t < 0.5f ? (float)Math.Pow(2, 20 * t - 10) / 2 : (2 - (float)Math.Pow(2, -20 * t + 10)) / 2;
            case "easeInOutBack":
                const float c = 1.70158f * 1.525f;
                return t => t < 0.5f
                    ? (float)(Math.Pow(2 * t, 2) * ((c + 1) * 2 * t - c)) / 2
                    : (float)(Math.Pow(2 * t - 2, 2) * ((c + 1) * (t * 2 - 2) + c) + 2) / 2;
            default:
                return t => t >= 1 ? 1 : 1 - (float)Math.Pow(2, -10 * t);
        }
    }

    Vector3 Current()
    {
        if (kind == "move") return transform.position;
        return local ? transform.localEulerAngles : transform.eulerAngles;
    }

    void Apply(Vector3 v)
    {
        if (kind == "move") transform.position = v;
        else if (local) transform.localEulerAngles = v;
        else transform.eulerAngles = v;
    }

    void Begin()
    {
        running = true;
        from = Current();
        if (byAmount) to = from + amount;
        else if (kind == "move") to = args.ContainsKey("position") ? (Vector3)args["position"] : from;
        else
        {
            // Turn the short way round to the target angles.
            Vector3 target = (Vector3)args["rotation"];
            to = from + new Vector3(Delta(from.x, target.x), Delta(from.y, target.y), Delta(from.z, target.z));
        }
    }

    static float Delta(float a, float b)
    {
        float d = (b - a) % 360f;
        if (d > 180f) d -= 360f;
        if (d < -180f) d += 360f;
        return d;
    }

    void Update()
    {
        if (!running)
        {
            delay -= Time.deltaTime;
            if (delay > 0f) return;
            Begin();
        }
        elapsed += Time.deltaTime;
        float t = time > 0f ? Mathf.Clamp01(elapsed / time) : 1f;
        float eased = ease(backwards ? 1f - t : t);
        Apply(Vector3.LerpUnclamped(from, to, eased));
        if (t < 1f) return;
        // Any other looptype ends the tween, so "loop" plays once in this stub, whereas iTween
        // restarts it.
        if ("pingPong".Equals(args["looptype"] as string, StringComparison.OrdinalIgnoreCase))
        {
            // Back and forth for ever.
            backwards = !backwards;
            elapsed = 0f;
            return;
        }
        enabled = false;
        Destroy(this);
        // In this stub, oncompletetarget and oncompleteparams are ignored and the message always
        // goes to the tweened object with no argument, unlike iTween.
        if (args.ContainsKey("oncomplete")) gameObject.SendMessage((string)args["oncomplete"], SendMessageOptions.DontRequireReceiver);
    }
}
