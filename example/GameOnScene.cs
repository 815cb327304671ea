// The GameOn scene, built in code: the level manager and the tools it places (from Levels), the
// curtain and captions, the in-game buttons and their screens (pause, skip-over tip, comment,
// characters, gift after a gift level), the two control sets, cameras, background lights and
// colours, the ad and store overlays, and the canvas with the screen and language managers.
// The SoundManager and ADInterManager come from Main (kept across the load).
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using static Widgets;

/// <summary>
/// Assembles the GameOn scene from code by creating objects and writing references into the public
/// fields of LevelManager, GameOnUIButtonmanager, ButtonManager and BGCreater.
/// </summary>
public static class GameOnScene
{
    /// <summary>
    /// Each screen is created and then deactivated before it is stored on its manager, so it starts
    /// hidden. Levels.Equip runs last and fills the remaining LevelManager fields with the tool
    /// prefabs and the per-level strings.
    /// </summary>
    public static void Build()
    {
        var canvas = new GameObject("Canvas", typeof(RectTransform), typeof(CanvasScaler));
        canvas.tag = "Canvas";
        // At 1/32, the 640-pixel reference height becomes 20 world units, which matches the three
        // cameras below (orthographicSize 10 gives 20 units top to bottom).
        canvas.transform.localScale = Vector3.one / 32f;
        canvas.AddComponent<ScreenManager>();
        canvas.AddComponent<LanguageManager>();

        LevelManager level = new GameObject("LevelManager").AddComponent<LevelManager>();
        // "Level" is child 0 of the LevelManager and "Tools" is child 1, in creation order.
        Plain("Level", level.transform);
        Plain("Tools", level.transform);

        GameObject startBg = Plain("StartBg", null);
        startBg.AddComponent<SpriteRenderer>();
        startBg.transform.localScale = new Vector3(10, 10, 1);

        ButtonManager buttons = new GameObject("ButtonManager").AddComponent<ButtonManager>();
        buttons.speed = 5;
        GameOnUIButtonmanager manager = new GameObject("GameOnUIButtonmanager").AddComponent<GameOnUIButtonmanager>();

        // In-game buttons: they fade in once the level is open.
        GameObject uiBtns = Ui("GameOnUIbtns", canvas.transform, 0, 0);
        // Alpha 0 together with interactable false means every child under uiBtns is invisible and
        // ignores clicks until something raises the group.
        CanvasGroup uiGroup = uiBtns.AddComponent<CanvasGroup>();
        uiGroup.alpha = 0;
        uiGroup.interactable = false;
        manager.pauseBtn = Btn("PauseBtn", uiBtns.transform, -520, 280, manager.ClickPauseBtn);
        level.leveltext = Label("LevelNumber", uiBtns.transform, "", -440, 280);
        // Only the pause button and the level number are listed here; the tip button and both
        // control sets are stored separately.
        manager.UIbtns = new[] { manager.pauseBtn.gameObject, level.leveltext.gameObject };
        manager.tipbtn = Btn("TipsBtn", uiBtns.transform, 520, 280, manager.ClickTipsBtn);
        // The tip button starts inactive, so it stays hidden even after the group is shown.
        manager.tipbtn.gameObject.SetActive(false);

        // Control set 0 (iPhone X): moves under child 0, jump under child 1. Set 1: the three buttons.
        GameObject setX = Ui("ControlBtnsX", uiBtns.transform, 0, 0);
        GameObject moves = Ui("MoveBtns", setX.transform, -420, -250);
        // The move buttons sit at -75 and +75 inside MoveBtns at -420, which puts them at -495 and
        // -345 on the canvas.
        MoveButton("leftButton", moves.transform, -75, buttons.ClickMoveLeftBtn, buttons.ExitLeftBtn);
        MoveButton("rightButton", moves.transform, 75, buttons.ClickMoveRightBtn, buttons.ExitRightBtn);
        MoveButton("jumpButton", Ui("JumpBtns", setX.transform, 480, -250).transform, 0, buttons.ClickJumpBtn, buttons.ExitJumpBtn);
        GameObject set = Ui("ControlBtns", uiBtns.transform, 0, -250);
        // Only set 1's left and right buttons are stored on ButtonManager. The jump button and all
        // of set 0's buttons are reachable only through their parents.
        buttons.leftbtn = MoveButton("leftButton", set.transform, -480, buttons.ClickMoveLeftBtn, buttons.ExitLeftBtn);
        buttons.rightbtn = MoveButton("rightButton", set.transform, -330, buttons.ClickMoveRightBtn, buttons.ExitRightBtn);
        MoveButton("jumpButton", set.transform, 480, buttons.ClickJumpBtn, buttons.ExitJumpBtn);
        // Index 0 is the iPhone X set and index 1 is the three-button set, in the order described
        // above.
        manager.controlbtns = new[] { setX, set };
        level.GameOnUIbtns = uiBtns;
        // The caption is parented to the canvas, not to uiBtns, so the group's alpha of 0 does not
        // hide it.
        level.level_text = Label("LevelCaption", canvas.transform, "", 0, 100);

        // Pause menu: the sound buttons (child 0 shows while sound is on) and the test buttons.
        GameObject pause = Ui("PauseUI", canvas.transform, 0, 0);
        Btn("ContinueBtn", pause.transform, 0, 150, manager.ClickContinueBtn);
        Btn("RestartBtn", pause.transform, 0, 50, manager.ClickRestartBtn);
        Btn("HomeBtn", pause.transform, 0, -50, manager.ClickHomeBtn);
        manager.characterBtn = Btn("CharacterUIBtn", pause.transform, 0, -150, manager.ClickCharacterUIBtn);
        // Both sound buttons sit at (0, 0) inside SoundBtns, so they overlap exactly. Only their
        // child order, On first, tells them apart.
        manager.soundBtns = Ui("SoundBtns", pause.transform, 200, -150);
        Btn("SoundOnBtn", manager.soundBtns.transform, 0, 0, manager.ClickSoundOnBtn);
        Btn("SoundOffBtn", manager.soundBtns.transform, 0, 0, manager.ClickSoundOffBtn);
        Btn("NextLevelBtn", pause.transform, 400, 150, manager.ClickNextLevelBtn);
        Btn("TestPassBtn", pause.transform, 400, 50, manager.ClickTestPassBtn);
        Btn("EnterBtn", pause.transform, 400, -50, manager.ClickEnterBtn);
        // This label starts with the text "3" and sits beside the test buttons in the right-hand
        // column at x 400.
        manager.enteredLevel = Label("EnteredLevel", pause.transform, "3", 400, -150);
        pause.SetActive(false);
        manager.PauseUI = pause;

        GameObject skip = Ui("SkipOverUI", canvas.transform, 0, 0);
        Titles(skip.transform, "SkipOverText", "看视频跳过本关", "WATCH A VIDEO TO SKIP THIS LEVEL", 0, 100);
        Btn("WactchVideoBtnInSkipOverUI", skip.transform, -120, -100, manager.ClickWactchVideoBtnInSkipOverUI);
        Btn("CancelBtnInSkipOver_UI", skip.transform, 120, -100, manager.ClickCancelBtnInSkipOver_UI);
        skip.SetActive(false);
        manager.SkipOverUI = skip;

        GameObject comment = Ui("CommentUI", canvas.transform, 0, 0);
        Titles(comment.transform, "CommentText", "喜欢这个游戏吗？", "DO YOU LIKE THIS GAME?", 0, 100);
        Btn("LikeBtnInCommentUI", comment.transform, -120, -100, manager.ClickLikeBtnInCommentUI);
        Btn("CancelBtnInCommentUI", comment.transform, 120, -100, manager.ClickCancelBtnInCommentUI);
        comment.SetActive(false);
        manager.CommentUI = comment;

        BuildCharacterUI(canvas.transform, manager);

        // The gift shown after a gift level (rotateController takes it from LevelManager.giftui).
        manager.GiftUIInGameOn = GiftScreen("GiftUIInGameOn", canvas.transform, "OpenGiftBtnInGameOn", manager.ClickOpenGiftBtnInGameOn,
            "UseBtnInGameOn", manager.ClickUseBtnInGameOn, "CancleBtnInGiftUiInGameOn", manager.ClickCancleBtnInGiftUiInGameOn);
        // The manager and the LevelManager share the same gift screen object, not two copies.
        level.giftui = manager.GiftUIInGameOn;

        level.endingUi = Ui("EndingUI", canvas.transform, 0, 0);
        Titles(level.endingUi.transform, "EndingText", "全部通关", "THE END", 0, 0);
        level.endingUi.SetActive(false);

        Overlays(canvas.transform);

        manager.Cameras = new GameObject("Cameras");
        foreach (string name in new[] { "Main Camera", "BgCamera", "UICamera" })
        {
            // All three cameras are children of the Cameras object and all use the same
            // orthographic size of 10.
            Plain(name, manager.Cameras.transform).AddComponent<Camera>().orthographicSize = 10;
        }

        BGCreater bg = new GameObject("BGCreater").AddComponent<BGCreater>();
        for (int i = 0; i < 3; i++)
        {
            // The loop writes slots 0 to 2 directly, so BGCreater's lights and bgMaterials arrays
            // must already exist with at least three entries each.
            bg.lights[i] = Plain("2DLight" + i, bg.transform);
            bg.bgMaterials[i] = new Material { name = "BgMaterial" + i };
        }
        SetColours(bg);

        level.Ending_Particles = Plain("Ending_Particles", null);
        level.Ending_Particles.SetActive(false);
        // The scene opens at level 1 unless some other code changes this value later.
        level.level = 1;
        level.StartBg = startBg;
        level.Bg_ParticleSystem = Host.Asset(() => new GameObject("Bg_ParticleSystem"));
        level.boarderBg = Host.Asset(() => new GameObject("boarderBg", typeof(SpriteRenderer)));
        // Order is up, down, left, right; code that reads this array by index depends on that
        // order.
        level.ArrowSprites = new[] { new Sprite { name = "ArrowUp" }, new Sprite { name = "ArrowDown" }, new Sprite { name = "ArrowLeft" }, new Sprite { name = "ArrowRight" } };
        // All five tracking lists start empty for the new scene.
        level.keylist = new List<Transform>();
        level.closedStingsList = new List<Transform>();
        level.closedLasersList = new List<Transform>();
        level.LasersList = new List<Transform>();
        level.stingsList = new List<Transform>();
        Levels.Equip(level);
    }

    /// <summary>CharacterUI as in Main, with GameOn's handlers.</summary>
    static void BuildCharacterUI(Transform canvas, GameOnUIButtonmanager manager)
    {
        CharacterBtnScrollRect scroll = CharacterScreen(canvas, "BcakBtnInCharacterUI", manager.ClickBcakBtnInCharacterUI,
            "OpenGiftBtn", manager.ClickOpenGiftBtn, "UseGiftBtn", manager.ClickUseGiftBtn, "CancelGiftBtn", manager.ClickCancelGiftBtn);
        Transform gift = scroll.giftUI.transform;
        // These lookups rely on the child order that CharacterScreen builds. Child 5 holds the
        // open button (0) and the use button (1); children 2 and 3 are the two gifts.
        manager.openBtn = gift.GetChild(5).GetChild(0).gameObject;
        manager.UseBtn = gift.GetChild(5).GetChild(1).gameObject;
        manager.gifts = new[] { gift.GetChild(2).gameObject, gift.GetChild(3).gameObject };
        manager.movingImage = Host.Asset(() => new GameObject("MovingImage", typeof(RectTransform), typeof(Image)));
        manager.characterBtnScrollRectObj = scroll.gameObject;
        // The character screen's root is the scroll rect's grandparent.
        manager.CharacterUI = scroll.transform.parent.parent.gameObject;
    }

    /// <summary>Background colours for levels 1..101: one, two or three colours in turn (101 has one).</summary>
    static void SetColours(BGCreater bg)
    {
        string[] palette = { "2E86DEFF", "E8505BFF", "F9D56EFF", "14B1ABFF", "8E44ADFF", "F3ECC2FF", "27AE60FF" };
        string[][] arrays = new string[6][];
        for (int a = 0; a < 6; a++)
        {
            // Each array has 102 slots so it can be indexed directly by level number 1 to 101.
            // Slot 0 and every slot a level does not use stay "".
            arrays[a] = new string[102];
            for (int i = 0; i < 102; i++)
            {
                arrays[a][i] = "";
            }
        }
        for (int i = 1; i <= 101; i++)
        {
            // Level 101 is forced to a single colour; without this check, 100 % 3 = 1 would make
            // it a two-colour level. Level 100 gets kind 99 % 3 = 0, so it is single too.
            int kind = i == 101 ? 0 : (i - 1) % 3;
            // Kind 1 writes into arrays 1 and 2, and kind 2 writes into arrays 3, 4 and 5.
            int start = kind == 0 ? 0 : kind == 1 ? 1 : 3;
            for (int c = 0; c <= kind; c++)
            {
                // Worked example: level 5 has kind 1, so arrays[1][5] gets palette[5] and
                // arrays[2][5] gets palette[6]. Level 6 has kind 2 and takes palette[6], [0] and
                // [1]. Level 101 takes palette[101 % 7 = 3].
                arrays[start + c][i] = palette[(i + c) % palette.Length];
            }
        }
        bg.singleHexColor = arrays[0];
        bg.doubleHexColor1 = arrays[1];
        bg.doubleHexColor2 = arrays[2];
        bg.tripleHexColor1 = arrays[3];
        bg.tripleHexColor2 = arrays[4];
        bg.tripleHexColor3 = arrays[5];
    }

    /// <summary>A movement button with its RepeatPressEventTrigger, disabled until GameOnUIButtonmanager enables it.</summary>
    static GameObject MoveButton(string name, Transform parent, float x, UnityAction down, UnityAction exit)
    {
        // Ui places the button at (x, 0) within its parent. The Image gives it a graphic on the
        // canvas.
        GameObject go = Ui(name, parent, x, 0);
        go.AddComponent<Image>();
        RepeatPressEventTrigger trigger = go.AddComponent<RepeatPressEventTrigger>();
        trigger.onPressDown.AddListener(down);
        // The two handlers are attached even while the trigger is disabled, so enabling it later
        // is the only step needed.
        trigger.onPressEixt.AddListener(exit);
        trigger.enabled = false;
        return go;
    }
}
