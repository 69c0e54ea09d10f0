// Stand-in for NGUI: the widgets, tweens and carousel that the scripts use. Nothing is drawn; the
// Host's show command prints what they hold.
using System;
using UnityEngine;

public class UILabel : MonoBehaviour
{
    public string text = "";
    public Color color = Color.white;
}

public class UISprite : MonoBehaviour
{
    public string spriteName = "";
}

/// <summary>Marks a camera that draws NGUI widgets.</summary>
public class UICamera : MonoBehaviour
{
}

/// <summary>
/// While enabled its alpha runs from its from-value to its to-value over its duration; then it
/// disables itself and calls its on-finished callbacks.
/// </summary>
public class TweenAlpha : MonoBehaviour
{
    public float from = 1f, to = 0f, duration = 1f;
    public float value = 1f;
    public Action onFinished;
    float factor;

    void OnEnable()
    {
        if (factor >= 1f) ResetToBeginning();
    }

    void Update()
    {
        factor = Mathf.Clamp01(factor + Time.deltaTime / duration);
        value = Mathf.Lerp(from, to, factor);
        if (factor < 1f) return;
        enabled = false;
        if (onFinished != null) onFinished();
    }

    public void ResetToBeginning()
    {
        factor = 0f;
        value = from;
    }

    public void Play() { enabled = true; }
}

/// <summary>A carousel: centres one of its children and tells who listens.</summary>
public class UICenterOnChild : MonoBehaviour
{
    public delegate void OnCenterCallback(GameObject centeredObject);

    public OnCenterCallback onCenter;

    public GameObject centeredObject { get; private set; }

    /// <summary>Centres on the first active child, before the other scripts' Start.</summary>
    void OnEnable()
    {
        foreach (Transform child in transform)
        {
            if (!child.gameObject.activeSelf) continue;
            CenterOn(child);
            return;
        }
    }

    public void CenterOn(Transform target)
    {
        centeredObject = target.gameObject;
        if (onCenter != null) onCenter(centeredObject);
    }
}

public static class NGUITools
{
    /// <summary>Both ends included.</summary>
    public static int RandomRange(int min, int max)
    {
        return UnityEngine.Random.Range(min, max + 1);
    }
}
