// Stand-in for 2D Toolkit (tk2d): sprites with a colour and a sprite name, and the platform setting.
using UnityEngine;

public class tk2dSprite : MonoBehaviour
{
    public Color color = Color.white;
    public string spriteName = "";

    public void SetSprite(string name) { spriteName = name; }
}

public static class tk2dSystem
{
    public static string CurrentPlatform;
}
