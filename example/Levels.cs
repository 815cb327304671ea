// The level prefabs (Resources paths Prefabs/level/levelN and Prefabs/levelx/levelN, N = 1..101)
// and the tool prefabs and per-level strings that LevelManager places into them. Six small
// layouts are used in turn for levels 1..100 (level N uses layout (N - 1) % 6) and an ending
// layout for 101; the iPhone X folder holds the same layouts. Positions are in tiles of 1.28
// units, (0, 0) the middle of the screen; markers are direct children of the level root, which
// LevelManager puts at the origin, so their local positions are the tools' positions.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class Levels
{
    const float Tile = 1.28f;

    const int Walk = 0, Gravity = 1, Doors = 2, Red = 3, Green = 4, Hazards = 5;

    /// <summary>The layout of a level 1..100.</summary>
    static int Layout(int level)
    {
        return (level - 1) % 6;
    }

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
        if (level == 101)
        {
            Ending(root.transform, floors);
            return root;
        }
        switch (Layout(level))
        {
            case Walk: BuildWalk(root.transform, floors); break;
            case Gravity: BuildGravity(root.transform, floors); break;
            case Doors: BuildDoors(root.transform, floors); break;
            case Red: BuildBoxes(root.transform, floors, "Red", "Green"); break;
            case Green: BuildBoxes(root.transform, floors, "Green", "Red"); break;
            default: BuildHazards(root.transform, floors); break;
        }
        return root;
    }

    /// <summary>Flat ground. The player walks right over two small victory keys, which reveal
    /// the exit; walking left leaves the screen and comes back on the right.</summary>
    static void BuildWalk(Transform root, Transform floors)
    {
        Floor(floors, -17, -5, 34, 1);
        Marker(root, "playerPos", -12, -4);
        Marker(root, "mVictoryKeyPos1", -4, -4);
        Marker(root, "mVictoryKeyPos2", 2, -4);
        Marker(root, "VictoryKeyPos", 8, -4, 2);
    }

    /// <summary>A room where holding right takes the player round the four gravity arrows: up
    /// from the ground, right in mid-air on the way up, left on the right wall, down in mid-air
    /// on the way left; then it walks into the exit behind the start. (An arrow turns gravity
    /// cleanly only when no floor touches the player's sides across the new gravity, since the
    /// player's ground probes start just outside its collider.) A cage on the ground holds a box
    /// and a hacksaw that runs left towards it and stops at it, the end of its track.</summary>
    static void BuildGravity(Transform root, Transform floors)
    {
        Floor(floors, -17, -5, 34, 1);
        Floor(floors, -17, 7, 34, 1);
        Floor(floors, -14, -4, 1, 11);
        Floor(floors, 14, -4, 1, 11);
        Floor(floors, 2, -4, 1, 3);
        Floor(floors, 10, -4, 1, 3);
        Floor(floors, 2, -1, 9, 1);
        Arrow(root, "GravityUp", -2, -4);
        Arrow(root, "GravityRight", -2, 1);
        Arrow(root, "GravityLeft", 13, 3);
        Arrow(root, "GravityDown", -10, 2);
        Marker(root, "playerPos", -5, -4);
        Marker(root, "VictoryKeyPos", -8, -4);
        Marker(root, "RedBoxPos", 3, -4);
        Marker(root, "HackSawPos1", 6, -4);
    }

    /// <summary>Yellow, gray and blue keys each open the door after them; a portal takes the
    /// player from the ground to the platform with the exit. A box dropped on the portal at the
    /// start comes out on the platform too.</summary>
    static void BuildDoors(Transform root, Transform floors)
    {
        Floor(floors, -17, -5, 34, 1);
        Floor(floors, 7, 1, 7, 1);
        Floor(floors, 14, 1, 1, 3);
        Marker(root, "playerPos", -13, -4);
        Marker(root, "YellowKeyPos", -11, -4);
        Block(root, "YellowDoor", "door", -9, -4, 1, 2);
        Trigger(root, "GrayKey", -7, -4, 0.75f);
        Block(root, "GrayDoor", "door", -5, -4, 1, 2);
        Marker(root, "BlueKeyPos", -3, -4);
        Block(root, "BlueDoor", "door", -1, -4, 1, 2);
        GameObject portal = Node("Portal", root, 0, 0);
        DoorControl doors = portal.AddComponent<DoorControl>();
        doors.doors = new List<Transform>();
        PortalDoor(portal.transform, 3, -4);
        PortalDoor(portal.transform, 8, 2);
        Marker(root, "RedBoxPos", 3, -1);
        Marker(root, "VictoryKeyPos", 11, 2);
    }

    /// <summary>The box of one colour swings on its rope over a pit closed by a barrier of its
    /// colour; its scissor drops it through the barrier into its area, which reveals the key of
    /// the door before the exit. The box of the other colour rests on a barrier of the first
    /// colour by the start. Red: the green organ buttons remove the closed stings on the way.
    /// Green: the player starts on the red box beside a ledge (walking right pushes the box
    /// away), a scissor drops a sting from its ropes, and the red organ buttons switch off the
    /// closed laser on the way.</summary>
    static void BuildBoxes(Transform root, Transform floors, string colour, string other)
    {
        bool red = colour == "Red";
        int otherX = red ? -14 : -12;
        Floor(floors, -17, -2, otherX + 17, 1);
        Block(root, colour + "Barrier", "Barrier", otherX, -2, 1, 1);
        Floor(floors, otherX + 1, -2, -4 - otherX, 1);
        Floor(floors, -3, -6, 1, 5);
        Floor(floors, 3, -6, 1, 5);
        Floor(floors, -3, -7, 7, 1);
        Block(root, colour + "Barrier", "Barrier", -2, -2, 5, 1);
        Floor(floors, 4, -2, 13, 1);
        Marker(root, other + "BoxPos", otherX, red ? 0 : -1);
        Marker(root, colour + "AreaPos", 0, -6);
        Rope(root, colour + "BoxRopes", 0, 5, 1);
        Marker(root, colour + "BoxPos", 0, 3, 2);
        Marker(root, colour + "ScissorPos", 4, -1);
        Marker(root, (red ? "Green" : "Red") + "OrganButtonsPos", 6, -1);
        string key = red ? "Yellow" : "Blue";
        Marker(root, key + "KeyPos", 11, -1, 2);
        Block(root, key + "Door", "door", 12, -1, 1, 2);
        Marker(root, "VictoryKeyPos", 13, -1);
        if (red)
        {
            Marker(root, "playerPos", -11, -1);
            GameObject stings = Node("ClosedStings", root, 0, 0);
            Sting(stings.transform, "ClosedSting", 10, -1);
        }
        else
        {
            Marker(root, "playerPos", otherX, 0);
            Floor(floors, otherX + 1, 0, 1, 1);
            Rope(root, "Ropes", -9, 3, 2);
            GameObject sting = Sting(root, "RemovedSting", -9, 1);
            sting.AddComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Static;
            Marker(root, "ScissorPos", -7, -1);
            Marker(root, "LaserPos1", 9, 5, 1, 270).tag = "ClosedLaser";
        }
    }

    /// <summary>Walking left runs into a sting (a fixed sting behind it), standing still lets the
    /// hacksaw above the start come down on the player (about 8 s after the level opens), and
    /// the laser from the ceiling on the way to the exit rests for 2 s and shoots for 2 s in
    /// turn (on from about 3 s to 5 s, 7 s to 9 s, ...): walking right from 4 s passes it at
    /// 6 s, from 2.5 s meets it at 4.5 s. Two moving floors run above, the first turned over.</summary>
    static void BuildHazards(Transform root, Transform floors)
    {
        Floor(floors, -17, -5, 34, 1);
        Floor(floors, -17, 6, 34, 1);
        Marker(root, "playerPos", -2, -4);
        Sting(root, "sting", -7, -4);
        Sting(root, "FixedSting", -9, -4);
        Marker(root, "HackSawPos1", -2, 2);
        Marker(root, "LaserPos1", 6, 5, 2, 270);
        Marker(root, "VictoryKeyPos", 11, -4);
        GameObject moving = Node("MovingFloors", root, 0, 0);
        moving.AddComponent<MovingFloorControl>().movingFloorList = new List<Transform>();
        GameObject turned = Floor(moving.transform, -11, 2, 3, 1);
        turned.tag = "MovingFloor";
        turned.transform.localEulerAngles = new Vector3(0, 0, 180);
        Floor(moving.transform, 10, 1, 2, 1).tag = "MovingFloor";
    }

    /// <summary>Level 101: the gift key ends the game.</summary>
    static void Ending(Transform root, Transform floors)
    {
        Floor(floors, -17, -5, 34, 1);
        Marker(root, "playerPos", -8, -4);
        Trigger(root, "GiftKey", 4, -4, 1);
        GameObject title = Node("TheEnd", root, 0, 3);
        title.AddComponent<SpriteRenderer>();
    }

    public static void Equip(LevelManager manager)
    {
        manager.player = Host.Asset(() =>
        {
            GameObject go = Sprite("player");
            go.tag = "player";
            go.AddComponent<Rigidbody2D>();
            go.AddComponent<PlayerController>();
            go.transform.localScale = Vector3.one * 0.8f;
            return go;
        });
        manager.victoryKey = Host.Asset(() =>
        {
            GameObject go = Sprite("VictoryKey");
            go.AddComponent<CircleCollider2D>().isTrigger = true;
            go.AddComponent<rotateController>().rotateSpeed = 2;
            return go;
        });
        manager.mVictoryKey = Host.Asset(() =>
        {
            GameObject go = Sprite("mVictoryKey");
            go.tag = "mVictoryKey";
            go.AddComponent<CircleCollider2D>().isTrigger = true;
            go.AddComponent<mVictoryKeyControl>();
            Child(go.transform, "Inside");
            Child(go.transform, "passOutside").transform.localScale = Vector3.one * 2.5f;
            return go;
        });
        manager.laser = Host.Asset(() =>
        {
            GameObject go = Sprite("Laser");
            Child(go.transform, "LaserHead");
            GameObject beam = Child(go.transform, "LaserBeam");
            beam.transform.localPosition = new Vector3(0.64f, 0, 0);
            beam.transform.localEulerAngles = new Vector3(0, 0, -90);
            beam.transform.localScale = new Vector3(0.5f, 1, 1);
            beam.AddComponent<LaserControl>();
            return go;
        });
        manager.hacksaw = Host.Asset(() =>
        {
            GameObject go = new GameObject("HackSaw");
            go.AddComponent<CircleCollider2D>();
            go.AddComponent<HacksawControl>().rotateSpeed = 10;
            Child(go.transform, "Blade");
            return go;
        });
        manager.redbox = Host.Asset(() => Box("RedBox"));
        manager.greenbox = Host.Asset(() => Box("GreenBox"));
        manager.redScissor = Host.Asset(() => Scissor("RedScissor"));
        manager.greenScissor = Host.Asset(() => Scissor("GreenScissor"));
        manager.scissor = Host.Asset(() => Scissor("Scissor"));
        manager.greenOrganButton = Host.Asset(() => OrganButtons("GreenOrganButtons"));
        manager.redOrganButton = Host.Asset(() => OrganButtons("RedOrganButtons"));
        manager.yellowKey = Host.Asset(() => Key("YellowKey"));
        manager.blueKey = Host.Asset(() => Key("BlueKey"));
        manager.RedArea = Host.Asset(() => Area("RedArea", "RedBoxTrigger"));
        manager.GreenArea = Host.Asset(() => Area("GreenArea", "GreenBoxTrigger"));
        manager.whiteSide = Host.Asset(() => Sprite("whiteSide"));
        manager.floormanager = Host.Asset(() => new GameObject("floormanager"));

        manager.LaserShootTimeStr = Strings(Green, "1,", Hazards, "2,");
        manager.LaserLastTimeStr = Strings(Green, "1,", Hazards, "2,");
        manager.HacksawInitDirectionStr = Strings(Gravity, "2,", Hazards, "1,");
        manager.HacksawMoveRangesStr = Strings(Gravity, "2.68,", Hazards, "7,");
        manager.HacksawMoveSpeedsStr = Strings(Gravity, "3,", Hazards, "1,");
        manager.MovingFloorInitDirectionStr = Strings(Hazards, "3,0,");
        manager.MovingFloorMoveRangesStr = Strings(Hazards, "3,2,");
        manager.MovingFloorMoveSpeedsStr = Strings(Hazards, "2,1,");
    }

    /// <summary>101 entries (index = level): the list of each given layout for its levels, else "".
    /// Decimals are written with a dot.</summary>
    static string[] Strings(params object[] layoutsAndLists)
    {
        string[] values = new string[101];
        for (int i = 0; i < values.Length; i++)
        {
            values[i] = string.Empty;
            for (int j = 0; i > 0 && j < layoutsAndLists.Length; j += 2)
            {
                if (Layout(i) == (int)layoutsAndLists[j])
                {
                    values[i] = (string)layoutsAndLists[j + 1];
                }
            }
        }
        return values;
    }

    static GameObject Box(string name)
    {
        GameObject go = Sprite(name);
        go.tag = "box";
        go.layer = 11;
        go.AddComponent<Rigidbody2D>();
        go.AddComponent<BoxCollider2D>().size = new Vector2(Tile, Tile);
        go.AddComponent<BoxController>();
        return go;
    }

    static GameObject Scissor(string name)
    {
        GameObject go = Sprite(name);
        go.AddComponent<CircleCollider2D>().isTrigger = true;
        go.AddComponent<ScissorsControl>();
        return go;
    }

    /// <summary>Child 0 shows the buttons off, child 1 on.</summary>
    static GameObject OrganButtons(string name)
    {
        GameObject go = new GameObject(name);
        BoxCollider2D collider = go.AddComponent<BoxCollider2D>();
        collider.size = new Vector2(Tile, Tile);
        collider.isTrigger = true;
        Child(go.transform, "Off");
        Child(go.transform, "On").SetActive(false);
        return go;
    }

    /// <summary>A key tagged "key": shown by the box areas when its marker hides it.</summary>
    static GameObject Key(string name)
    {
        GameObject go = Sprite(name);
        go.tag = "key";
        go.transform.localScale = Vector3.one * 0.75f;
        go.AddComponent<CircleCollider2D>().isTrigger = true;
        return go;
    }

    /// <summary>A box area three tiles wide: its child is the trigger that takes the box.</summary>
    static GameObject Area(string name, string trigger)
    {
        GameObject go = Sprite(name);
        GameObject area = Child(go.transform, trigger);
        area.tag = "Area";
        BoxCollider2D collider = area.AddComponent<BoxCollider2D>();
        collider.size = new Vector2(3 * Tile, Tile);
        collider.isTrigger = true;
        area.AddComponent<BoxTriggerControl>();
        return go;
    }

    static GameObject Sprite(string name)
    {
        GameObject go = new GameObject(name);
        go.AddComponent<SpriteRenderer>();
        return go;
    }

    static GameObject Child(Transform parent, string name)
    {
        GameObject go = Sprite(name);
        go.transform.SetParent(parent);
        return go;
    }

    /// <summary>An empty object at tile (x, y) of its parent.</summary>
    static GameObject Node(string name, Transform parent, float x, float y)
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent);
        go.transform.localPosition = new Vector3(x * Tile, y * Tile, 0);
        return go;
    }

    /// <summary>A marker for LevelManager.Place: z scale 2 is its flag (hidden key, static or
    /// swinging box, timed laser); the z angle turns the tool.</summary>
    static GameObject Marker(Transform root, string name, float x, float y, float z = 1, float angle = 0)
    {
        GameObject go = Node(name, root, x, y);
        go.transform.localScale = new Vector3(1, 1, z);
        go.transform.localEulerAngles = new Vector3(0, 0, angle);
        return go;
    }

    /// <summary>A floor block w × h tiles whose lower left tile is (x, y): a 5.12-unit sprite
    /// scaled 0.25 per tile, as WhiteSideCreater's offsets assume.</summary>
    static GameObject Floor(Transform parent, float x, float y, float w, float h)
    {
        GameObject go = Node("floor", parent, x + (w - 1) / 2f, y + (h - 1) / 2f);
        go.tag = "floor";
        go.transform.localScale = new Vector3(0.25f * w, 0.25f * h, 1);
        go.AddComponent<SpriteRenderer>();
        go.AddComponent<BoxCollider2D>().size = new Vector2(4 * Tile, 4 * Tile);
        return go;
    }

    /// <summary>A solid block w × h tiles (doors, barriers) whose lower left tile is (x, y).</summary>
    static GameObject Block(Transform root, string name, string tag, float x, float y, float w, float h)
    {
        GameObject go = Node(name, root, x + (w - 1) / 2f, y + (h - 1) / 2f);
        go.tag = tag;
        go.AddComponent<SpriteRenderer>();
        go.AddComponent<BoxCollider2D>().size = new Vector2(w * Tile, h * Tile);
        return go;
    }

    /// <summary>A spike strip on the lower half of tile (x, y).</summary>
    static GameObject Sting(Transform parent, string tag, float x, float y)
    {
        GameObject go = Node(tag, parent, x, y - 0.25f);
        go.tag = tag;
        go.AddComponent<SpriteRenderer>();
        go.AddComponent<BoxCollider2D>().size = new Vector2(Tile, Tile / 2);
        return go;
    }

    static GameObject Trigger(Transform root, string name, float x, float y, float scale)
    {
        GameObject go = Node(name, root, x, y);
        go.transform.localScale = Vector3.one * scale;
        go.AddComponent<SpriteRenderer>();
        go.AddComponent<CircleCollider2D>().isTrigger = true;
        return go;
    }

    /// <summary>A gravity arrow: LevelManager replaces its box collider with the arrow outline.</summary>
    static void Arrow(Transform root, string tag, float x, float y)
    {
        GameObject go = Node(tag, root, x, y);
        go.tag = tag;
        go.AddComponent<SpriteRenderer>();
        go.AddComponent<BoxCollider2D>().isTrigger = true;
    }

    /// <summary>One door of a portal: a small trigger, so that what comes out 0.75 beside it
    /// does not touch it again.</summary>
    static void PortalDoor(Transform portal, float x, float y)
    {
        GameObject go = Node("DoorCollider", portal, x, y);
        go.AddComponent<SpriteRenderer>();
        go.AddComponent<CircleCollider2D>().radius = 0.25f;
        go.GetComponent<CircleCollider2D>().isTrigger = true;
        go.AddComponent<DoorCollider>().rotateSpeed = 3;
    }

    /// <summary>Ropes hanging from (x, y): each rope's child 1 is the line a scissor cuts.</summary>
    static void Rope(Transform root, string name, float x, float y, int count)
    {
        GameObject ropes = Node(name, root, x, y);
        for (int i = 0; i < count; i++)
        {
            GameObject rope = Child(ropes.transform, "Rope" + i);
            rope.transform.localPosition = new Vector3((i - (count - 1) / 2f) * 0.5f, 0, 0);
            Child(rope.transform, "Knot");
            Child(rope.transform, "Line").transform.localScale = new Vector3(1, 2, 1);
        }
    }
}
