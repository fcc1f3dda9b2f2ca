using System.Linq;
using System.Reflection;
using EduUtils.Interface;
using EduUtils.Visual;
using UnityEngine;

/// <summary>
/// The games' scenes, one file a game under Scenes/, each a method named after the game. A scene
/// holds the objects its scripts look up, named after the fields that hold them: blank sprites,
/// colliders where the player clicks, clips named after what they say.
/// </summary>
public static partial class Scenes
{
    public static string[] Names => typeof(Scenes).GetMethods(BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
        .Where(m => m.ReturnType == typeof(void) && m.GetParameters().Length == 0).Select(m => m.Name).OrderBy(n => n).ToArray();

    public static void Build(string game) => typeof(Scenes).GetMethod(game, BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, null);

    static Transform prefabs;

    /// <summary>An object at a local point under parent (or at the root).</summary>
    static GameObject Obj(string name, Transform parent = null, float x = 0, float y = 0)
    {
        GameObject g = new GameObject(name);
        g.transform.SetParent(parent, false);
        g.transform.localPosition = new Vector3(x, y);
        return g;
    }

    /// <summary>An object with a blank sprite.</summary>
    static SpriteRenderer Sprite(string name, Transform parent = null, float x = 0, float y = 0) => Obj(name, parent, x, y).AddComponent<SpriteRenderer>();

    /// <summary>A sprite the player clicks: it has a 1 x 1 collider.</summary>
    static GameObject Button(string name, Transform parent = null, float x = 0, float y = 0)
    {
        GameObject g = Sprite(name, parent, x, y).gameObject;
        g.AddComponent<BoxCollider2D>();
        return g;
    }

    /// <summary>An object sequence with one blank sprite child a name.</summary>
    static ObjectSequence Seq(string name, Transform parent, float x, float y, params string[] children)
    {
        GameObject g = Obj(name, parent, x, y);
        foreach (string child in children)
            Sprite(child, g.transform);
        return g.AddComponent<ObjectSequence>();
    }

    /// <summary>A clip named after what it says, with its length.</summary>
    static AudioClip Clip(string name, float seconds = 1) => AudioClip.Create(name, (int)System.Math.Round(seconds * 1000), 1, 1000, false);

    static AudioClip[] Clips(float seconds, params string[] names) => names.Select(n => Clip(n, seconds)).ToArray();

    static LifeHUD Lives()
    {
        GameObject hud = Obj("Lives", null, -8, 4.5f);
        for (int i = 1; i <= 3; i++)
            Sprite("Life" + i, hud.transform, i, 0);
        return hud.AddComponent<LifeHUD>();
    }

    static Camera Camera() => Obj("Main Camera", null, 0, 0).AddComponent<Camera>();

    /// <summary>A prefab: kept under an inactive holder, so it runs nothing until cloned.</summary>
    static GameObject Prefab(string name)
    {
        if (prefabs == null)
        {
            prefabs = Obj("Prefabs").transform;
            prefabs.gameObject.SetActive(false);
        }
        return Obj(name, prefabs);
    }

    /// <summary>A particle effect prefab that lives for duration seconds, then cleans itself up.</summary>
    static ParticleSystemCleaner Particles(string name, float duration = 0.5f)
    {
        GameObject g = Prefab(name);
        g.AddComponent<ParticleSystem>().duration = duration;
        return g.AddComponent<ParticleSystemCleaner>();
    }
}
