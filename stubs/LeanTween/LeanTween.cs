// Stand-in for the LeanTween tween library: a small working replacement with the members the game calls.
// Its tweens advance with the engine stand-in's frames, in game time.
using System;
using System.Collections.Generic;
using UnityEngine;

public class LeanTween : MonoBehaviour
{
    static LeanTween runner;
    readonly List<LTDescr> tweens = new List<LTDescr>();
    //-------------------------------------------------------
    public static LTDescr scale(GameObject gameObject, Vector3 to, float time)
    {
        // This overload needs a RectTransform and fails on an object without one. The real
        // LeanTween.scale for a GameObject scales its transform, whatever its kind.
        return scale(gameObject.GetComponent<RectTransform>(), to, time);
    }
    //-------------------------------------------------------
    public static LTDescr scale(RectTransform rectTransform, Vector3 to, float time)
    {
        Vector3 from = rectTransform.localScale;
        return add(new LTDescr(time, k => rectTransform.localScale = from + (to - from) * k));
    }
    //-------------------------------------------------------
    public static LTDescr alphaCanvas(CanvasGroup canvasGroup, float to, float time)
    {
        float from = canvasGroup.alpha;
        return add(new LTDescr(time, k => canvasGroup.alpha = from + (to - from) * k));
    }
    //-------------------------------------------------------
    static LTDescr add(LTDescr tween)
    {
        if (!runner)
        {
            runner = new GameObject("~LeanTween").AddComponent<LeanTween>();
        }
        runner.tweens.Add(tween);
        return tween;
    }
    //-------------------------------------------------------
    void Update()
    {
        foreach (LTDescr tween in tweens.ToArray())
        {
            if (tween.step(Time.deltaTime)) tweens.Remove(tween);
        }
    }
}

/// <summary>
/// One tween: the ease maps the passed share of its time to the share of the way from start to end.
/// </summary>
public class LTDescr
{
    readonly float time;
    readonly Action<float> apply;
    float passed;
    Func<float, float> ease = t => t;
    Action onComplete;
    //-------------------------------------------------------
    public LTDescr(float time, Action<float> apply)
    {
        this.time = time;
        this.apply = apply;
    }
    //-------------------------------------------------------
    // True once the end is reached, which is set exactly.
    internal bool step(float deltaTime)
    {
        passed += deltaTime;
        bool done = passed >= time;
        apply(done ? 1f : ease(passed / time));
        if (done) onComplete?.Invoke();
        return done;
    }
    //-------------------------------------------------------
    public LTDescr setOnComplete(Action onComplete)
    {
        this.onComplete = onComplete;
        return this;
    }
    //-------------------------------------------------------
    public LTDescr setEaseInOutSine()
    {
        ease = t => (1 - MathF.Cos(MathF.PI * t)) / 2;
        return this;
    }
    //-------------------------------------------------------
    public LTDescr setEaseInOutBack()
    {
        const float s = 1.70158f * 1.525f;
        ease = t => t < 0.5f ? 2 * t * 2 * t * ((s + 1) * 2 * t - s) / 2 : ((2 * t - 2) * (2 * t - 2) * ((s + 1) * (2 * t - 2) + s) + 2) / 2;
        return this;
    }
    //-------------------------------------------------------
    public LTDescr setEaseInBounce()
    {
        ease = t => 1 - bounceOut(1 - t);
        return this;
    }
    //-------------------------------------------------------
    public LTDescr setEaseInOutBounce()
    {
        ease = t => t < 0.5f ? (1 - bounceOut(1 - 2 * t)) / 2 : (1 + bounceOut(2 * t - 1)) / 2;
        return this;
    }
    //-------------------------------------------------------
    // Four falling arcs, each lower, that end at 1.
    static float bounceOut(float t)
    {
        float[] ends = { 1 / 2.75f, 2 / 2.75f, 2.5f / 2.75f, 1f };
        float[] mids = { 0, 1.5f / 2.75f, 2.25f / 2.75f, 2.625f / 2.75f };
        float[] lifts = { 0, 0.75f, 0.9375f, 0.984375f };
        int i = 0;
        while (i < 3 && t >= ends[i]) i++;
        t -= mids[i];
        return 7.5625f * t * t + lifts[i];
    }
}
