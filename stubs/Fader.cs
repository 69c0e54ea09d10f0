// Stand-in for the screen fader plug-in: a squared fader object kept across scene loads that runs
// its chain of steps one after the other in time, loading scenes through the engine stand-in.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class Fader
{
    public static SquaredScreenFader Instance { get; private set; }

    public static void SetupAsSquaredFader(int squares)
    {
        var go = new GameObject("SquaredScreenFader");
        UnityEngine.Object.DontDestroyOnLoad(go);
        Instance = go.AddComponent<SquaredScreenFader>();
        Instance.squares = squares;
    }
}

public class SquaredScreenFader : MonoBehaviour
{
    public int squares;
    public Color color;

    /// <summary>How much of the screen is covered, from 0 to 1.</summary>
    public float alpha;

    readonly Queue<KeyValuePair<float, Action<float>>> steps = new Queue<KeyValuePair<float, Action<float>>>();
    float elapsed;

    SquaredScreenFader Then(float seconds, Action<float> step)
    {
        steps.Enqueue(new KeyValuePair<float, Action<float>>(seconds, step));
        return this;
    }

    public SquaredScreenFader SetColor(Color value) { color = value; return this; }
    public SquaredScreenFader FadeIn(float seconds) { return Then(seconds, k => alpha = k); }
    public SquaredScreenFader Pause(float seconds) { return Then(seconds, k => { }); }
    public SquaredScreenFader FadeOut(float seconds) { return Then(seconds, k => alpha = 1f - k); }
    public SquaredScreenFader LoadLevel(string name) { return Then(0f, k => Application.LoadLevel(name)); }
    public SquaredScreenFader LoadLevel(int index) { return Then(0f, k => Application.LoadLevel(index)); }

    void Update()
    {
        if (steps.Count == 0) return;
        KeyValuePair<float, Action<float>> step = steps.Peek();
        elapsed += Time.deltaTime;
        float k = step.Key <= 0f ? 1f : Mathf.Clamp01(elapsed / step.Key);
        step.Value(k);
        if (k < 1f) return;
        steps.Dequeue();
        elapsed = 0f;
    }
}
