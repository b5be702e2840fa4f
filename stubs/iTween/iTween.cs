// Stand-in for the iTween asset (an outside tweening library): MoveTo and ValueTo with the arguments the game passes,
// stepped by the engine's frame loop, messages by name at start, on update and at the end, and Stop() for all of them or for one object.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween
{
    /// <summary>
    /// Only these five easings exist in this stub, while iTween offers many more.
    /// </summary>
    public enum EaseType { linear, easeOutQuad, easeOutExpo, easeOutQuart, easeInCirc }

    static readonly List<iTween> running = new List<iTween>();
    static readonly Action hook = TickAll;

    readonly GameObject target;
    readonly Hashtable args = new Hashtable();
    readonly bool isMove;
    readonly float delay;
    readonly EaseType ease;
    double clock;
    float duration;
    bool started;
    bool ended;
    Vector3 from;
    Vector3 to;

    iTween(GameObject target, Hashtable given, bool isMove)
    {
        this.target = target;
        this.isMove = isMove;
        foreach (DictionaryEntry e in given) args[e.Key.ToString().ToLowerInvariant()] = e.Value;
        delay = Float("delay", 0f);
        // A missing or unknown easetype falls back to linear here, unlike iTween, whose default
        // easing is easeOutExpo.
        ease = args["easetype"] is EaseType et ? et : EaseType.linear;
        duration = Float("time", 1f);
    }

    // moves to "position" or along the given axes "x"/"y"/"z", in world or (with "islocal") local coordinates
    public static void MoveTo(GameObject target, Hashtable args) => Add(new iTween(target, args, true));

    // sends "onupdate" the Vector2 between "from" and "to" each frame
    public static void ValueTo(GameObject target, Hashtable args)
    {
        var tw = new iTween(target, args, false);
        // Only Vector2 endpoints are read and anything else counts as zero, whereas iTween's
        // ValueTo also tweens floats, Vector3s, colours and rects.
        tw.from = tw.args["from"] is Vector2 f ? f : Vector2.zero;
        tw.to = tw.args["to"] is Vector2 t ? t : Vector2.zero;
        Add(tw);
    }

    // ends every running tween, without callbacks
    public static void Stop()
    {
        foreach (var tw in running) tw.ended = true;
        running.Clear();
    }

    // ends the running tweens of that object, without callbacks
    public static void Stop(GameObject target)
    {
        foreach (var tw in running) if (tw.target == (object)target) tw.ended = true;
        running.RemoveAll(tw => tw.ended);
    }

    static void Add(iTween tw)
    {
        if (!Engine.HasFrameHook(hook))
        {
            Stop();
            Engine.AddFrameHook(hook);
        }
        foreach (var old in running)
        {
            if (old.target == (object)tw.target && old.isMove == tw.isMove) old.ended = true;
        }
        running.RemoveAll(old => old.ended);
        running.Add(tw);
    }

    static void TickAll()
    {
        foreach (var tw in running.ToArray())
        {
            if (tw.ended) continue;
            if (tw.target == null)
            {
                tw.End();
                continue;
            }
            if (tw.target.activeInHierarchy) tw.Step(Time.deltaTime);
        }
    }

    void Step(float dt)
    {
        clock += dt;
        if (clock < delay - 1e-6) return;
        if (!started)
        {
            started = true;
            Begin();
            Send("onstart", null);
            if (ended) return;
        }
        double elapsed = clock - delay;
        if (duration <= 0f || elapsed >= duration - 1e-6)
        {
            End();
            Apply(1f, true);
            Send("oncomplete", null);
            return;
        }
        Apply(Ease(ease, (float)(elapsed / duration)), false);
    }

    // reads the start position (after the delay) and works out the time from "speed" if given
    void Begin()
    {
        if (!isMove) return;
        from = Position;
        to = from;
        if (args["position"] is Vector3 p) to = p;
        else if (args["position"] is Vector2 p2) to = p2;
        if (args.ContainsKey("x")) to.x = Float("x", 0f);
        if (args.ContainsKey("y")) to.y = Float("y", 0f);
        if (args.ContainsKey("z")) to.z = Float("z", 0f);
        float speed = Float("speed", 0f);
        if (speed > 0f) duration = Vector3.Distance(from, to) / speed;
    }

    void Apply(float e, bool exact)
    {
        if (!isMove)
        {
            Send("onupdate", exact ? (Vector2)to : Vector2.Lerp(from, to, e));
            return;
        }
        Vector3 pos = Position;
        Vector3 now = exact ? to : Vector3.LerpUnclamped(from, to, e);
        bool all = args.ContainsKey("position");
        if (all || args.ContainsKey("x")) pos.x = now.x;
        if (all || args.ContainsKey("y")) pos.y = now.y;
        if (all || args.ContainsKey("z")) pos.z = now.z;
        Position = pos;
    }

    void End()
    {
        ended = true;
        running.Remove(this);
    }

    bool IsLocal => args["islocal"] is bool b && b;

    Vector3 Position
    {
        get => IsLocal ? target.transform.localPosition : target.transform.position;
        set
        {
            if (IsLocal) target.transform.localPosition = value;
            else target.transform.position = value;
        }
    }

    float Float(string key, float fallback) => args[key] == null ? fallback : Convert.ToSingle(args[key]);

    void Send(string key, object value)
    {
        if (!(args[key] is string message)) return;
        var receiver = args[key + "target"] as GameObject ?? target;
        if (receiver != null) Engine.SendMessage(receiver, message, value);
    }

    static float Ease(EaseType type, float t)
    {
        t = Mathf.Clamp01(t);
        switch (type)
        {
            case EaseType.easeOutQuad: return 1f - (1f - t) * (1f - t);
            case EaseType.easeOutExpo: return t >= 1f ? 1f : 1f - Mathf.Pow(2f, -10f * t);
            case EaseType.easeOutQuart: return 1f - Mathf.Pow(1f - t, 4f);
            case EaseType.easeInCirc: return 1f - Mathf.Sqrt(1f - t * t);
            default: return t;
        }
    }
}
