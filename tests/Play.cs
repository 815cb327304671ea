// Test helpers: every test starts from Host.Reset() and a fresh process's static state, with the
// game's scenes and levels registered, then plays through the host as a player would.
using System;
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

    /// <summary>The game's own static state (global namespace), as a new process has it.</summary>
    static void ResetStatics()
    {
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
                    field.SetValue(null, field.FieldType.IsValueType ? Activator.CreateInstance(field.FieldType) : null);
                }
            }
            type.TypeInitializer?.Invoke(null, null);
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

    protected static void Wait(float seconds)
    {
        Host.Run(seconds);
    }
}
