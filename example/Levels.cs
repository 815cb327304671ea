// The level prefabs (Resources paths Prefabs/level/levelN and Prefabs/levelx/levelN, N = 1..101)
// and the tool prefabs and per-level strings that LevelManager places into them. Levels are built
// in code on a grid of 1.28-unit tiles.
using System;
using UnityEngine;

public static class Levels
{
    const float Tile = 1.28f;

    public static void Register()
    {
        for (int n = 1; n <= 101; n++)
        {
            int level = n;
            Func<GameObject> build = () => Build(level);
            Host.Prefabs["Prefabs/level/level" + n] = build;
            Host.Prefabs["Prefabs/levelx/level" + n] = build;
        }
    }

    static GameObject Build(int level)
    {
        GameObject root = new GameObject("level" + level);
        Transform floors = Node("floors", root.transform, 0, 0).transform;
        Floor(floors, -16, -5, 32, 1);
        Node("playerPos", root.transform, -8, -4);
        Node("VictoryKeyPos", root.transform, 8, -4);
        return root;
    }

    public static void Equip(LevelManager manager)
    {
        manager.player = Host.Asset(() =>
        {
            GameObject go = new GameObject("player", typeof(SpriteRenderer), typeof(Rigidbody2D), typeof(PlayerController));
            go.tag = "player";
            go.transform.localScale = Vector3.one * 0.8f;
            return go;
        });
        manager.victoryKey = Host.Asset(() =>
        {
            GameObject go = new GameObject("VictoryKey", typeof(SpriteRenderer), typeof(CircleCollider2D), typeof(rotateController));
            go.GetComponent<CircleCollider2D>().isTrigger = true;
            go.GetComponent<rotateController>().rotateSpeed = 2;
            return go;
        });
        manager.LaserShootTimeStr = Strings(null);
        manager.LaserLastTimeStr = Strings(null);
        manager.HacksawInitDirectionStr = Strings(null);
        manager.HacksawMoveRangesStr = Strings(null);
        manager.HacksawMoveSpeedsStr = Strings(null);
        manager.MovingFloorInitDirectionStr = Strings(null);
        manager.MovingFloorMoveRangesStr = Strings(null);
        manager.MovingFloorMoveSpeedsStr = Strings(null);
    }

    /// <summary>101 entries (index = level), each the given list for levels whose layout uses it, else "".</summary>
    static string[] Strings(Func<int, string> perLevel)
    {
        string[] values = new string[101];
        for (int i = 0; i < values.Length; i++)
        {
            values[i] = perLevel == null ? string.Empty : perLevel(i) ?? string.Empty;
        }
        return values;
    }

    /// <summary>An empty object at tile (x, y) of its parent.</summary>
    static GameObject Node(string name, Transform parent, float x, float y)
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent);
        go.transform.localPosition = new Vector3(x * Tile, y * Tile, 0);
        return go;
    }

    /// <summary>A floor block w × h tiles whose lower left tile is (x, y): a 5.12-unit sprite
    /// scaled 0.25 per tile, as WhiteSideCreater's offsets assume.</summary>
    static GameObject Floor(Transform floors, float x, float y, float w, float h)
    {
        GameObject go = Node("floor", floors, x + (w - 1) / 2f, y + (h - 1) / 2f);
        go.tag = "floor";
        go.transform.localScale = new Vector3(0.25f * w, 0.25f * h, 1);
        go.AddComponent<SpriteRenderer>();
        go.AddComponent<BoxCollider2D>().size = new Vector2(5.12f, 5.12f);
        return go;
    }
}
