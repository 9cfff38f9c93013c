// Stands in for the iTween library: a tween reaches its end value once its time (after its delay) has passed on the simulated clock; callbacks go through SendMessage.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class iTween : MonoBehaviour
{
    public enum EaseType { linear, easeInOutQuad, easeOutCubic, easeInExpo, easeOutQuint, easeInOutSine, easeInBack, easeOutBack, easeInOutBack }

    string type;
    Hashtable args;
    float startAt, duration;
    bool captured, begun, stopped;
    Vector3 from, to;
    Dictionary<Graphic, float> endAlpha;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable h = new Hashtable();
        // Unity's iTween.Hash logs an error and returns null for an odd number of arguments; this
        // stub silently drops the last key that has no value.
        for (int i = 0; i + 1 < args.Length; i += 2) h[args[i]] = args[i + 1];
        return h;
    }

    public static void MoveTo(GameObject target, Hashtable args) { Launch(target, "move", args, false); }
    public static void MoveTo(GameObject target, Vector3 position, float time) { MoveTo(target, Hash("position", position, "time", time)); }
    public static void MoveFrom(GameObject target, Hashtable args) { Launch(target, "move", args, true); }
    public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, "scale", args, false); }
    public static void ScaleTo(GameObject target, Vector3 scale, float time) { ScaleTo(target, Hash("scale", scale, "time", time)); }
    public static void ScaleFrom(GameObject target, Hashtable args) { Launch(target, "scale", args, true); }
    public static void ScaleFrom(GameObject target, Vector3 scale, float time) { ScaleFrom(target, Hash("scale", scale, "time", time)); }
    public static void RotateTo(GameObject target, Hashtable args) { Launch(target, "rotate", args, false); }
    public static void FadeTo(GameObject target, Hashtable args) { Launch(target, "fade", args, false); }
    public static void FadeFrom(GameObject target, Hashtable args) { Launch(target, "fade", args, true); }

    static void Launch(GameObject target, string type, Hashtable given, bool isFrom)
    {
        Hashtable args = new Hashtable();
        foreach (DictionaryEntry e in given) args[e.Key.ToString().ToLower()] = e.Value;
        // A new tween of the same kind replaces the one running on the object, as iTween does.
        foreach (iTween old in target.GetComponents<iTween>().Where(t => t.type == type && !t.stopped))
        {
            old.stopped = true;
            Destroy(old);
        }
        iTween tween = target.AddComponent<iTween>();
        tween.type = type;
        tween.args = args;
        tween.duration = Number(args, "time", 1f);
        tween.startAt = Time.time + Number(args, "delay", 0f);
        if (isFrom)
        {
            // The object jumps to the given value now and tweens back to where it was.
            tween.Capture();
            if (type == "fade")
            {
                Dictionary<Graphic, float> startAlpha = tween.endAlpha;
                tween.endAlpha = startAlpha.ToDictionary(g => g.Key, g => g.Key.color.a);
                SetAlpha(startAlpha);
            }
            else
            {
                Vector3 original = tween.from;
                tween.Set(tween.to);
                tween.from = tween.to;
                tween.to = original;
            }
        }
        if (target.activeInHierarchy) tween.Update();   // a tween with no time and no delay ends at once
    }

    static float Number(Hashtable args, string key, float fallback) { return args.Contains(key) ? Convert.ToSingle(args[key]) : fallback; }
    bool Local { get { return args.Contains("islocal") && (bool)args["islocal"]; } }

    // Where the tween ends: the value given for its kind, or the x/y/z given over the current value.
    void Capture()
    {
        captured = true;
        if (type == "fade")
        {
            float alpha = Number(args, "alpha", 0f);
            endAlpha = GetComponentsInChildren<Graphic>().ToDictionary(g => g, g => alpha);
            return;
        }
        from = type == "move" ? (Local ? transform.localPosition : transform.position)
            : type == "scale" ? transform.localScale
            : Local ? transform.localEulerAngles : transform.eulerAngles;
        object v = args[type == "move" ? "position" : type == "scale" ? "scale" : "rotation"];
        if (type == "move" && args["path"] is Transform[] path && path.Length > 0) v = path[path.Length - 1];
        if (v is Transform t) to = type == "move" ? t.position : type == "scale" ? t.localScale : t.eulerAngles;
        else if (v is Vector3 vec) to = vec;
        else to = new Vector3(Number(args, "x", from.x), Number(args, "y", from.y), Number(args, "z", from.z));
    }

    void Set(Vector3 value)
    {
        if (type == "scale") transform.localScale = value;
        else if (type == "move") { if (Local) transform.localPosition = value; else transform.position = value; }
        else if (Local) transform.localEulerAngles = value;
        else transform.eulerAngles = value;
    }

    static void SetAlpha(Dictionary<Graphic, float> alphas)
    {
        foreach (KeyValuePair<Graphic, float> g in alphas)
        {
            Color c = g.Key.color;
            c.a = g.Value;
            g.Key.color = c;
        }
    }

    void Update()
    {
        if (stopped || Time.time < startAt) return;
        if (!begun)
        {
            begun = true;
            if (!captured) Capture();
            // Only onstart and oncomplete are ever sent; iTween's onupdate messages, which it
            // sends every frame while a tween runs, never come from this stub.
            Callback("onstart");
        }
        if (Time.time < startAt + duration) return;
        if (type == "fade") SetAlpha(endAlpha); else Set(to);
        Callback("oncomplete");
        string loop = args.Contains("looptype") ? args["looptype"].ToString().ToLower() : "none";
        if (loop == "loop") { Set(from); startAt = Time.time; }
        else if (loop == "pingpong") { Vector3 f = from; from = to; to = f; startAt = Time.time; }
        else { stopped = true; Destroy(this); }
    }

    void Callback(string name)
    {
        if (!args.Contains(name)) return;
        GameObject target = args[name + "target"] as GameObject ?? gameObject;
        target.SendMessage(args[name].ToString(), args[name + "params"], SendMessageOptions.DontRequireReceiver);
    }
}
