// The levels and their tools, each played from the menu as the player does: the level unlocked in
// the save, StartBtn, LevelBtnN, then the movement buttons and keys. The layouts are
// example/Levels.cs: level N uses layout (N - 1) % 6 (walk, gravity, doors, red, green, hazards),
// 101 the ending.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using Xunit;

public class LevelTests : Play
{
    /// <summary>Main, the level screen, level n (unlocked), until the player has grown in.</summary>
    static void Enter(int level)
    {
        // This unlocks the level by raising PassedLevel to at least 1, while Math.Max keeps a 2
        // (passed) that the test set earlier, as the level 100 tests need.
        PlayerPrefs.SetInt("PassedLevel" + level, Math.Max(1, PlayerPrefs.GetInt("PassedLevel" + level)));
        Host.LoadScene("Main");
        Click("StartBtn");
        Wait(2);
        Click("LevelBtn" + level);
        // Four seconds cover the fade-in and the player's grow-in, half a second more than
        // GameOnTests waits.
        Wait(4);
    }

    /// <summary>Holds a movement button for the given time and lets go.</summary>
    static void Hold(string button, float seconds)
    {
        // PointerEnter presses the on-screen button and PointerExit releases it.
        Host.PointerEnter(Find(button));
        Wait(seconds);
        Host.PointerExit(Find(button));
        // This extra frame lets the release take effect before the caller reads positions.
        Host.Frame();
    }

    /// <summary>Runs frames until done, at most 20 s.</summary>
    static void WaitUntil(Func<bool> done)
    {
        // 1000 frames equal 20 s only at 0.02 s a frame. done is tested before each frame, so a
        // condition that is already true costs no frame.
        for (int i = 0; i < 1000 && !done(); i++)
        {
            Host.Frame();
        }
        // A last call of done makes a timeout fail with this message, and does not return quietly.
        Assert.True(done(), "not done after 20 s");
    }

    /// <summary>Holds a button until done (never lets go: the level may change meanwhile).</summary>
    static void HoldUntil(string button, Func<bool> done)
    {
        // No PointerExit follows, so the button stays pressed after this returns.
        Host.PointerEnter(Find(button));
        WaitUntil(done);
    }

    /// <summary>Pause, type the level, EnterBtn, until the player has grown in.</summary>
    static void EnterInGame(int level)
    {
        Click("PauseBtn");
        Wait(0.6f);
        // The level is typed straight into the text field that EnterBtn reads, as in GameOnTests.
        Find("EnteredLevel").GetComponent<UnityEngine.UI.Text>().text = level.ToString();
        Click("EnterBtn");
        Wait(4);
    }

    static Vector3 At(string name)
    {
        return Find(name).transform.position;
    }

    /// <summary>Jumps (press, one frame, release) and returns how high the player rose, once
    /// it has landed where it took off.</summary>
    static float Jump(Action press, Action release)
    {
        // ground is the take-off height; top is the highest y seen over the 50 frames after
        // release.
        float ground = At("player").y;
        float top = ground;
        // The press lasts exactly one frame, so this measures a tap and not a held jump.
        press();
        Host.Frame();
        release();
        for (int i = 0; i < 50; i++)
        {
            Host.Frame();
            top = Math.Max(top, At("player").y);
        }
        // After 50 frames the player must be back at take-off height to three places, or the
        // measured rise would not belong to a whole jump.
        Assert.Equal(ground, At("player").y, 3);
        return top - ground;
    }

    static int Pref(string key)
    {
        return PlayerPrefs.GetInt(key);
    }

    [Fact]
    public void EnteringALevelPlacesItsToolsAndDressesIt()
    {
        // A locale that writes decimals with a comma reads the level data's 2.68 alike.
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        Enter(2);
        Assert.Equal(2, Pref("LastChoseLevelCount"));
        Assert.Equal(1, Pref("FailedCountForEachLevel2"));
        // The box starts at its marker's x.
        Assert.Equal(At("RedBoxPos").x, At("RedBox").x, 3);
        Assert.Equal("box", Find("RedBox").tag);
        HacksawControl saw = Find("HackSaw1").GetComponent<HacksawControl>();
        Assert.Equal(3f, saw.moveSpeed);
        Assert.Equal(2.68f, saw.moveRange);
        // After the 4 s entry the saw lies between its marker and 2.7 to its left, just past the
        // 2.68 range it reads from the level data.
        Assert.InRange(saw.transform.position.x, At("HackSawPos1").x - 2.7f, At("HackSawPos1").x);
        GameObject up = Find("GravityUp");
        // The up arrow has a trigger polygon collider and no box collider, and its negative y
        // scale flips the sprite.
        Assert.Null(up.GetComponent<BoxCollider2D>());
        Assert.True(up.GetComponent<PolygonCollider2D>().isTrigger);
        Assert.Equal(new Vector3(0.32f, -0.32f, 0.32f), up.transform.localScale);
        Assert.Equal("ArrowUp", up.GetComponent<SpriteRenderer>().sprite.name);
        // GravityLeft is turned 270 degrees about z.
        Assert.Equal(270f, Find("GravityLeft").transform.localEulerAngles.z, 3);
        Transform floors = Find("floors").transform;
        int count = 0;
        for (int i = 0; i < floors.childCount; i++)
        {
            if (floors.GetChild(i).tag == "floor")
            {
                count++;
                Assert.Equal(11, floors.GetChild(i).gameObject.layer);
            }
        }
        // The children must number exactly five times the tagged floors: with 6 floors there must
        // be 30 children.
        Assert.Equal(5 * count, floors.childCount);
        int borders = 0;
        foreach (Transform t in Find("LevelManager").transform.GetComponentsInChildren<Transform>())
        {
            // The "(Clone)" suffix is the name that Unity gives to instantiated copies; four
            // border clones are expected anywhere under LevelManager.
            borders += t.name == "boarderBg(Clone)" ? 1 : 0;
        }
        Assert.Equal(4, borders);
        Assert.Equal("1", Find("player").GetComponent<SpriteRenderer>().sprite.name);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void WalkStopJumpWrapAndPushABox()
    {
        Enter(1);
        Vector3 start = At("player");
        Hold("rightButton", 1);
        Vector3 walked = At("player");
        // One second of walking right moves between 4.5 and 5.5 units.
        Assert.InRange(walked.x - start.x, 4.5f, 5.5f);
        Wait(0.5f);
        // After release and 0.5 s the position is exactly unchanged, so the player stops without
        // sliding.
        Assert.Equal(walked, At("player"));
        // Space and jumpButton must give the same tap jump, with a rise between 1.28 and 2.56.
        Assert.InRange(Jump(() => Host.PressKey(KeyCode.Space), () => Host.ReleaseKey(KeyCode.Space)), 1.28f, 2.56f);
        Assert.InRange(Jump(() => Host.PointerEnter(Find("jumpButton")), () => Host.PointerExit(Find("jumpButton"))), 1.28f, 2.56f);
        Hold("leftButton", 1.8f);
        // About 1.8 s of walking left at the measured speed carries the player past the left edge,
        // and an x above 10 shows it came back on the right.
        Assert.True(At("player").x > 10, "the player came back in on the right");

        // Level 5 starts on the red box beside a ledge: walking right into the ledge pushes the
        // box the other way, out of the screen on the left and in again on the right.
        EnterInGame(5);
        // Level 5 uses layout (5 - 1) % 6 = 4, the red one, where the box starts at x -15.36.
        Assert.Equal(-15.36f, At("RedBox").x, 2);
        Hold("rightButton", 1);
        Wait(0.5f);
        // An x above 18 after the push can only come from wrapping, because the box was pushed
        // left from -15.36.
        Assert.True(At("RedBox").x > 18, "the box went out on the left and came in on the right");
        Assert.Equal(-1.44f, At("player").y, 2);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void GravityArrowsTurnGravityThePlayerAndTheBox()
    {
        // Level 2 uses layout (2 - 1) % 6 = 1, gravity.
        Enter(2);
        float boxY = At("RedBox").y;
        var gravities = new List<Vector2>();
        var angles = new List<float>();
        var places = new List<Vector3>();
        // Walking right crosses the gravity arrows. Each frame compares gravity before and after,
        // and on each change it records the new gravity, the player's z angle and its position.
        Host.PointerEnter(Find("rightButton"));
        for (int i = 0; i < 600 && gravities.Count < 4; i++)
        {
            Vector2 before = Physics2D.gravity;
            Host.Frame();
            if (Physics2D.gravity != before)
            {
                gravities.Add(Physics2D.gravity);
                angles.Add(Find("player").transform.localEulerAngles.z);
                places.Add(At("player"));
                // At the second change the box must have risen by more than 0.5.
                if (gravities.Count == 2)
                {
                    Assert.True(At("RedBox").y > boxY + 0.5f, "the box falls up in its cage");
                    // boxY is reused here to hold the box's x for the third change, which needs
                    // the box at least 2 further right.
                    boxY = At("RedBox").x;
                }
                if (gravities.Count == 3)
                {
                    Assert.True(At("RedBox").x > boxY + 2, "the box fell right in its cage");
                }
            }
        }
        // The four changes must come in this order, up, right, left, then down, and the angles
        // must follow in the same order.
        Assert.Equal(new[] { new Vector2(0, 10), new Vector2(10, 0), new Vector2(-10, 0), new Vector2(0, -10) }, gravities);
        Assert.Equal(new[] { 180f, 90f, 270f, 0f }, angles);
        // places[2] is the third change, gravity to the left, which must happen with the player at
        // x 16.8.
        Assert.Equal(16.8f, places[2].x, 2);
        // Once gravity points down again, the test waits until the player has fallen below y -5.2.
        WaitUntil(() => At("player").y < -5.2f);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void KeysOpenDoorsAndThePortalCarriesThePlayerAndABox()
    {
        Enter(3);
        // Level 3 (doors) has already moved the box during the 4 s entry, so it starts high and on
        // the right.
        Assert.True(At("RedBox").y > 2 && At("RedBox").x > 15, "the box fell into the lower door and came out of the upper one");
        Host.PointerEnter(Find("rightButton"));
        Wait(2);
        Assert.Null(GameObject.Find("YellowKey"));
        // An opened door has zero scale, and its key can no longer be found.
        Assert.Equal(Vector3.zero, Find("YellowDoor").transform.localScale);
        // The player rising above y 1 marks the portal ride; by then the gray and blue doors are
        // also at zero scale.
        WaitUntil(() => At("player").y > 1);
        Assert.Equal(Vector3.zero, Find("GrayDoor").transform.localScale);
        Assert.Equal(Vector3.zero, Find("BlueDoor").transform.localScale);
        Assert.Null(GameObject.Find("GrayKey"));
        Assert.InRange(At("player").x, 10.5f, 12);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void BoxesSwitchesScissorsAndBarriers()
    {
        Enter(5);
        GameObject green = Find("GreenBox");
        float swing = green.transform.position.x;
        Wait(0.5f);
        // Over half a second the green box's x must change, so it is swinging.
        Assert.NotEqual(swing, green.transform.position.x);
        Assert.Equal(-1.28f, At("RedBox").y, 2);
        // The right button stays held while the player runs past x 13 through the layout's
        // switches.
        HoldUntil("rightButton", () => At("player").x > 13);
        // Afterwards the green box is static between y -7.7 and -6, and its barrier is solid and
        // not a trigger.
        Assert.Equal(RigidbodyType2D.Static, green.GetComponent<Rigidbody2D>().bodyType);
        Assert.InRange(green.transform.position.y, -7.7f, -6);
        Assert.False(Find("GreenBarrier").GetComponent<BoxCollider2D>().isTrigger);
        Assert.True(Find("BlueKey").activeInHierarchy);
        Assert.True(Find("RedOrganButtons").transform.GetChild(1).gameObject.activeSelf);
        // The laser is out: Laser1 has zero scale and its beam's stopRaycast is true.
        Assert.Equal(Vector3.zero, Find("Laser1").transform.localScale);
        Assert.True(Find("LaserBeam").GetComponent<LaserControl>().stopRaycast);
        Assert.Equal(-1.6f, At("RemovedSting").y, 2);
        // The scissor has been removed.
        Assert.Null(GameObject.Find("Scissor"));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void HazardsEndTheTryTimedLaserHacksawAndMovingFloors()
    {
        Enter(6);
        Transform beam = Find("LaserBeam").transform;
        var lengths = new HashSet<float>();
        MovingFloorControl moving = Find("MovingFloors").GetComponent<MovingFloorControl>();
        Transform turned = moving.transform.GetChild(0);
        // lowest and highest start at the first floor's x and widen over the 150 frames.
        float lowest = turned.position.x, highest = lowest;
        for (int i = 0; i < 150; i++)
        {
            Host.Frame();
            // Beam lengths are rounded to whole units so that the set keeps only a few values.
            lengths.Add((float)Math.Round(beam.localScale.y));
            lowest = Math.Min(lowest, turned.position.x);
            highest = Math.Max(highest, turned.position.x);
        }
        // Within the 150 frames the timed laser must be both off (length 0) and at its full length
        // of 9.
        Assert.Contains(0f, lengths);
        Assert.Contains(9f, lengths);
        // The floor turned over turns at its limits as the others do.
        Assert.InRange(lowest, moving.targetLeftPos[0] - 0.1f, highest - 2);
        Assert.InRange(highest, lowest + 2, moving.targetRightPos[0] + 0.1f);
        // Standing still, the hacksaw above the start comes down at about 8 s; each try reloads
        // the level (at 1 s) and counts one more.
        WaitUntil(() => Pref("FailedCountForEachLevel6") == 2);
        // Each later try waits 4 s and then holds left, then right, until the count rises by one,
        // from 2 up to 4.
        Wait(4);
        HoldUntil("leftButton", () => Pref("FailedCountForEachLevel6") == 3);
        Wait(1.5f);
        HoldUntil("rightButton", () => Pref("FailedCountForEachLevel6") == 4);
        // None of the tries passed level 6, so level 7 stays locked at 0.
        Assert.Equal(0, Pref("PassedLevel7"));

        // Level 2: the hacksaw runs left to the box at the end of its track and stays there.
        Wait(4);
        EnterInGame(2);
        HacksawControl saw = Find("HackSaw1").GetComponent<HacksawControl>();
        WaitUntil(() => saw.stopMoving);
        Wait(1);
        // One second after stopMoving, the saw is still between x 4.98 and 5.25.
        Assert.InRange(saw.transform.position.x, 4.98f, 5.25f);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void SmallKeysRevealTheExitAndAGiftLevelShowsTheGift()
    {
        Enter(55);
        // curVickeyCount reaches 1 when the player takes the VictoryKey, which can then no longer
        // be found.
        HoldUntil("rightButton", () => Find("player").GetComponent<PlayerController>().curVickeyCount == 1);
        Assert.Null(GameObject.Find("VictoryKey"));
        // Passing level 55 marks it 2, unlocks 56 at 1, records the gift screen for 55 as shown
        // and opens GiftUIInGameOn.
        HoldUntil("rightButton", () => Pref("PassedLevel55") == 2);
        Assert.Equal(1, Pref("PassedLevel56"));
        Assert.Equal(1, Pref("IsShowedGiftUI55"));
        Assert.True(Find("GiftUIInGameOn").activeInHierarchy);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void AfterEveryLevelPassedLevel100LeadsToTheEndingAndItsGiftKey()
    {
        // Levels 1 to 99 are all marked passed before level 100, so no level is left.
        for (int i = 1; i < 100; i++)
        {
            PlayerPrefs.SetInt("PassedLevel" + i, 2);
        }
        Enter(100);
        // With nothing left, passing 100 sets IsEnteredTHEENDLevel, and 4.5 s later the current
        // level is 101, the ending.
        HoldUntil("rightButton", () => Pref("IsEnteredTHEENDLevel") == 1);
        Wait(4.5f);
        Assert.Equal(101, GlobalValue.currentLevel);
        Assert.Equal(2, Pref("PassedLevel100"));
        HoldUntil("rightButton", () => GameObject.Find("EndingUI") != null);
        // Reaching EndingUI sets the last chosen level back to 1.
        Assert.Equal(1, Pref("LastChoseLevelCount"));
        // The ending's floor is drawn fully transparent.
        Assert.Equal(0f, Find("floor").GetComponent<SpriteRenderer>().color.a, 3);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void Level100WithALevelLeftGoesBackToTheMenuAtThatLevel()
    {
        for (int i = 1; i < 100; i++)
        {
            // Level 37 alone stays at 1, open but not passed.
            PlayerPrefs.SetInt("PassedLevel" + i, i == 37 ? 1 : 2);
        }
        Enter(100);
        // Passing 100 now leads back to Main with IsEnteredTHEENDLevel unset, and both the saved
        // and the current level point at 37.
        HoldUntil("rightButton", () => Host.ActiveScene == "Main");
        Assert.Equal(2, Pref("PassedLevel100"));
        Assert.Equal(0, Pref("IsEnteredTHEENDLevel"));
        Assert.Equal(37, Pref("LastChoseLevelCount"));
        Assert.Equal(37, GlobalValue.currentLevel);
    }

    [Fact]
    public void AfterEightPassesTheCommentScreenShowsInsteadOfTheNextLevel()
    {
        // With seven passes counted, passing level 3 makes eight. That shows CommentUI, yet level
        // 4 is still made current and unlocked.
        PlayerPrefs.SetInt("ShowCommentUILevelPassCount", 7);
        Enter(3);
        HoldUntil("rightButton", () => Pref("PassedLevel3") == 2);
        Wait(1);
        // The counter stays at 8 after the comment screen shows; it is not reset.
        Assert.Equal(8, Pref("ShowCommentUILevelPassCount"));
        Assert.True(Find("CommentUI").activeInHierarchy);
        Assert.Equal(4, GlobalValue.currentLevel);
        Assert.Equal(1, Pref("PassedLevel4"));
    }
}
