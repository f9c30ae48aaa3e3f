// Test helpers: each test starts from a fresh engine and fresh script statics, builds its scene the
// way a scene file does (objects inactive, fields filled, then activated) and ends with no script
// exception.
using System;
using System.Linq;
using System.Reflection;
using StandIn;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class SceneTest : IDisposable
{
    // The scripts' statics as the game starts, put back before each test.
    static readonly FieldInfo[] statics = typeof(LevelScript).Assembly.GetTypes()
        .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
        .Where(f => !f.IsLiteral && !f.IsInitOnly).ToArray();
    static readonly object[] initial = statics.Select(f => f.GetValue(null)).ToArray();

    protected SceneTest(string level = "")
    {
        for (int i = 0; i < statics.Length; i++) statics[i].SetValue(null, initial[i]);
        Engine.Reset(level);
    }

    public virtual void Dispose() { Assert.Empty(Engine.Errors); }

    /// <summary>A new object: a root one starts inactive, a child follows its parent.</summary>
    protected static GameObject Obj(string name, GameObject parent = null, string tag = null)
    {
        GameObject go = new GameObject(name);
        if (parent == null) go.SetActive(false);
        else
        {
            go.transform.parent = parent.transform;
            go.transform.localPosition = Vector3.zero;
        }
        if (tag != null) go.tag = tag;
        return go;
    }

    /// <summary>A new active root object at the given place.</summary>
    protected static GameObject Placed(string name, Vector3 at)
    {
        GameObject go = Obj(name);
        go.transform.position = at;
        go.SetActive(true);
        return go;
    }

    /// <summary>A new root object with the script, its fields filled before it wakes.</summary>
    protected static T Build<T>(Action<T> fill = null, string name = null, string tag = null) where T : Component, new()
    {
        T script = Obj(name ?? typeof(T).Name, null, tag).AddComponent<T>();
        if (fill != null) fill(script);
        script.gameObject.SetActive(true);
        return script;
    }

    /// <summary>Loads the level as the game does and runs the frame that loads it.</summary>
    protected static void Go(string level)
    {
        Application.LoadLevel(level);
        Engine.Frame();
    }

    /// <summary>Holds the key for one frame, then lets it go for one.</summary>
    protected static void Press(KeyCode key)
    {
        Engine.Hold(key);
        Engine.Frame();
        Engine.Release(key);
        Engine.Frame();
    }

    /// <summary>The sound manager of every scene, with a named clip for each sound.</summary>
    protected static SoundPlayScript Sound()
    {
        SoundPlayScript s = Obj("SoundManager").AddComponent<SoundPlayScript>();
        foreach (FieldInfo f in typeof(SoundPlayScript).GetFields().Where(f => f.FieldType == typeof(AudioClip)))
            f.SetValue(s, new AudioClip { name = f.Name });
        s.gameObject.SetActive(true);
        return s;
    }

    /// <summary>The sound manager's source that was made for this clip.</summary>
    protected static AudioSource Source(string clip)
    {
        return SoundPlayScript.Instance.gameObject.GetComponents<AudioSource>().First(a => a.clip != null && a.clip.name == clip);
    }

    protected static bool Printed(string line) { return Engine.Log.Contains(line); }
    protected static int Count(string line) { return Engine.Log.FindAll(l => l == line).Count; }
    protected const string ShowAd = "VservPlugin YOUR_VSERV_ZONE_ID: showAd";
}
