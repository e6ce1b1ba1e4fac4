// A plain stand-in for Unity, not Unity: see UnityEngine.cs.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement;

public struct Scene
{
    public string name;
}

// The host registers a builder for each scene; a load asked for in a frame is done at its end.
public static class SceneManager
{
    public static Dictionary<string, Action> builders = new();
    static Scene active;
    static string asked;

    public static Scene GetActiveScene() => active;

    public static void LoadScene(string sceneName) => asked = sceneName;

    internal static void LoadAsked()
    {
        if (asked == null)
        {
            return;
        }
        GameObject.live.RemoveAll(o => !o.kept);
        active.name = asked;
        asked = null;
        builders[active.name]();
    }
}
