// Test helpers: every test starts from Host.Reset() and a fresh process's static state, with the
// game's scenes and levels registered, then plays through the host as a player would.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class Play
{
    protected Play()
    {
        Host.Reset();
        ResetStatics();
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        CultureInfo.CurrentUICulture = new CultureInfo("en-US");
        Environment.SetEnvironmentVariable("ADS_NO_FILL", null);
        Game.Register();
    }

    /// <summary>The game's own static fields (global namespace) as a new process has them, read once
    /// before any test runs: .NET runs a type initializer only once, even when invoked again.</summary>
    static readonly Dictionary<FieldInfo, object> initialStatics = ReadStatics();

    static Dictionary<FieldInfo, object> ReadStatics()
    {
        var values = new Dictionary<FieldInfo, object>();
        foreach (Type type in typeof(GlobalValue).Assembly.GetTypes())
        {
            if (type.Namespace != null || type.IsGenericTypeDefinition || type.IsEnum)
            {
                continue;
            }
            foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                if (!field.IsInitOnly && !field.IsLiteral)
                {
                    values[field] = field.GetValue(null);
                }
            }
        }
        return values;
    }

    /// <summary>The game's own static state, as a new process has it (arrays copied afresh).</summary>
    static void ResetStatics()
    {
        foreach (KeyValuePair<FieldInfo, object> entry in initialStatics)
        {
            entry.Key.SetValue(null, entry.Value is Array array ? array.Clone() : entry.Value);
        }
    }

    protected static GameObject Find(string name)
    {
        GameObject go = GameObject.Find(name);
        Assert.True(go != null, "no active object named " + name);
        return go;
    }

    protected static void Click(string name)
    {
        Assert.Null(Host.Click(Find(name)));
        Host.Frame();
    }

    /// <summary>SoundOnBtn saves 0 and mutes every source under the SoundManager; SoundOffBtn undoes it.</summary>
    protected static void SoundButtonsMuteAndUnmute()
    {
        AudioSource[] sources = Find("SoundManager").transform.GetComponentsInChildren<AudioSource>();
        Assert.Equal(9, sources.Length);
        Click("SoundOnBtn");
        Assert.Equal(0, PlayerPrefs.GetInt("SoundStatus"));
        Assert.All(sources, s => Assert.True(s.mute));
        Assert.Null(GameObject.Find("SoundOnBtn"));
        Click("SoundOffBtn");
        Assert.Equal(1, PlayerPrefs.GetInt("SoundStatus"));
        Assert.All(sources, s => Assert.False(s.mute));
        Assert.Null(GameObject.Find("SoundOffBtn"));
        Find("SoundOnBtn");
    }

    protected static void Wait(float seconds)
    {
        Host.Run(seconds);
    }
}
