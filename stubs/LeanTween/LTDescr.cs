// Stands in for LeanTween's LTDescr: one running tween, set up through its chained setters.
using System;
using UnityEngine;

/// <summary>
/// One tween: after its delay it reads its start value, then moves linearly to its end value over
/// its time, optionally there and back (ping-pong), and calls its onComplete at the end.
/// </summary>
public class LTDescr
{
    /// <summary>Slack for the sums of frame times, so 5 frames of 0.02 s make 0.1 s.</summary>
    private const float Epsilon = 0.0001f;

    private readonly Action begin;
    private readonly Action<float> apply;
    private readonly float time;
    private float delay;
    private float elapsed;
    private bool started;
    private int legs = 1;
    private int leg;
    private Action onComplete;

    internal LTDescr(GameObject target, float time, Action begin, Action<float> apply)
    {
        Target = target;
        HasTarget = (object)target != null;
        this.time = time;
        this.begin = begin;
        this.apply = apply;
    }

    /// <summary>The object the tween changes, or null for a delayed call.</summary>
    internal GameObject Target { get; }

    /// <summary>Whether the tween belongs to an object (a delayed call does not).</summary>
    internal bool HasTarget { get; }

    /// <summary>Set when the tween has been dropped or has completed.</summary>
    internal bool IsDone { get; set; }

    /// <summary>Calls the action once the tween has reached its end.</summary>
    public LTDescr setOnComplete(Action onComplete)
    {
        this.onComplete = onComplete;
        return this;
    }

    /// <summary>Waits that many seconds before the tween starts.</summary>
    public LTDescr setDelay(float delay)
    {
        this.delay = delay;
        return this;
    }

    /// <summary>Goes there and back for ever; it never completes.</summary>
    public LTDescr setLoopPingPong()
    {
        legs = -1;
        return this;
    }

    /// <summary>Goes there and back that many times, then completes.</summary>
    public LTDescr setLoopPingPong(int loops)
    {
        legs = loops * 2;
        return this;
    }

    /// <summary>Moves the tween on by that many seconds; true once it has completed.</summary>
    internal bool Advance(float deltaTime)
    {
        if (delay > 0f)
        {
            delay -= deltaTime;
            if (delay > Epsilon)
            {
                return false;
            }

            deltaTime = Math.Max(0f, -delay);
            delay = 0f;
        }

        if (!started)
        {
            started = true;
            begin?.Invoke();
        }

        elapsed += deltaTime;
        if (time <= 0f)
        {
            Apply(FinalRatio());
            return legs >= 0;
        }

        while (elapsed >= time - Epsilon)
        {
            elapsed -= time;
            leg++;
            if (legs >= 0 && leg >= legs)
            {
                Apply(FinalRatio());
                return true;
            }
        }

        float ratio = Math.Max(0f, elapsed / time);
        Apply(leg % 2 == 0 ? ratio : 1f - ratio);
        return false;
    }

    /// <summary>The end of the last leg: back at the start after a whole number of ping-pongs.</summary>
    private float FinalRatio()
    {
        return legs > 0 && legs % 2 == 0 ? 0f : 1f;
    }

    /// <summary>Calls onComplete (logged when it throws).</summary>
    internal void Complete()
    {
        if (onComplete != null)
        {
            Engine.Guard(onComplete);
        }
    }

    private void Apply(float ratio)
    {
        apply?.Invoke(ratio);
    }
}
