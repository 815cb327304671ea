// Builds the Main scene (the menu) in code: only what the menu's scripts look up or are wired to.
// It runs with Awake held back; Awake then runs in creation order, so ScreenManager comes first
// (the scroll rects read GlobalValue.isIPadScreen) and LanguageManager before UIButtonManager.
// UI positions are in the 1134×640 reference pixels of the canvas, which is scaled to 20 world
// units high (an orthographic camera of size 10).
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using static Widgets;

/// <summary>
/// Assembles the Main menu scene from code. It builds the sound manager, the canvas with its
/// screens, and the ad objects, and stores the references on UIButtonManager.
/// </summary>
public static class MainScene
{
    public static void Build()
    {
        new GameObject("ScreenManager").AddComponent<ScreenManager>();
        // GameOnScene builds no SoundManager of its own, so this one is the instance the game
        // scene relies on.
        GameObject sound = BuildSound();

        var canvas = new GameObject("Canvas", typeof(RectTransform), typeof(CanvasScaler));
        canvas.tag = "Canvas";
        canvas.transform.localScale = Vector3.one / 32f;
        canvas.AddComponent<LanguageManager>();

        UIButtonManager manager = new GameObject("UIButtonManager").AddComponent<UIButtonManager>();
        manager.soundManager = sound;
        // Host.Asset receives a factory here, not a finished object.
        manager.movingImage = Host.Asset(() => new GameObject("MovingImage", typeof(RectTransform), typeof(Image)));

        GameObject start = Ui("GameStartUI", canvas.transform, 0, 0);
        start.AddComponent<Animator>();
        AnimationEvent events = start.AddComponent<AnimationEvent>();
        events.startbtn = Btn("StartBtn", start.transform, 0, -150, manager.ClickStartBtn);
        events.settingbtn = Btn("SettingBtn", start.transform, 480, 250, manager.ClickSettingBtn);
        events.characterbtn = Btn("CharacterUIBtn", start.transform, 480, 140, manager.ClickCharacterUIBtn);
        manager.GameStartUI = start;
        // The start button is held by AnimationEvent but is left out of Mainbtns; only the
        // settings and character buttons are listed there.
        manager.Mainbtns = new[] { events.settingbtn.gameObject, events.characterbtn.gameObject };

        BuildSetting(canvas.transform, manager);
        BuildLevelChoice(canvas.transform, manager);
        BuildCharacters(canvas.transform, manager);

        Overlays(canvas.transform);

        // Placed at (450, -300), which is the lower right of the 1134×640 layout.
        Ui("BuildDate", canvas.transform, 450, -300).AddComponent<BuildDate>();

        new GameObject("ChartboostSetup").AddComponent<ChartboostSetup>();
        new GameObject("BannerShow").AddComponent<BannerShow>();
        // The three ad objects are created last, after every UI object exists.
        new GameObject("ADInterManager").AddComponent<ADInterManager>();
    }

    static GameObject BuildSound()
    {
        var root = new GameObject("SoundManager");
        SoundManager sound = root.AddComponent<SoundManager>();
        // Each background clip is 8 s long. BgSource starts with BgClips[0], the same clip object
        // that is in the array, not a copy.
        sound.BgClips = new[] { Clip("Bg1", 8f), Clip("Bg2", 8f), Clip("Bg3", 8f) };
        sound.TransitionSource = Source(root, "TransitionSource", Clip("Transition", 1f));
        sound.ButtonSource = Source(root, "ButtonSource", Clip("Button", 0.2f));
        sound.DeadSource = Source(root, "DeadSource", Clip("Dead", 1f));
        sound.CollectKeySource = Source(root, "CollectKeySource", Clip("CollectKey", 0.5f));
        sound.ShowKeySource = Source(root, "ShowKeySource", Clip("ShowKey", 0.5f));
        sound.GravityChangeSource = Source(root, "GravityChangeSource", Clip("GravityChange", 0.5f));
        sound.GiftSource = Source(root, "GiftSource", Clip("Gift", 2f));
        sound.BgSource = Source(root, "BgSource", sound.BgClips[0]);
        sound.DoorOpenSource = Source(root, "DoorOpenSource", Clip("DoorOpen", 0.5f));
        return root;
    }

    static void BuildSetting(Transform canvas, UIButtonManager manager)
    {
        GameObject ui = Ui("SettingUI", canvas, 0, 0);
        ui.AddComponent<CanvasGroup>();
        Titles(ui.transform, "SettingTitle", "设置", "SETTINGS", 0, 250);
        GameObject soundBtns = Ui("SoundBtns", ui.transform, 0, 80);
        Btn("SoundOnBtn", soundBtns.transform, 0, 0, manager.ClickSoundOnBtn);
        // Like the pause menu in GameOn, both sound buttons sit on the same spot. The On button is
        // child 0.
        Btn("SoundOffBtn", soundBtns.transform, 0, 0, manager.ClickSoundOffBtn);
        manager.soundBtns = soundBtns;
        Btn("BackBtnInSettingUI", ui.transform, -500, 260, manager.ClickBackBtnInSettingUI);
        manager.SettingUI = ui;

        IAP iap = new GameObject("IAP").AddComponent<IAP>();
        // The lambda captures iap, so the click buys the product id "remove_ads" through the IAP
        // object created just above.
        iap.removeADButton = Btn("RemoveADButton", ui.transform, 0, -40, () => iap.BuyRemoveAds("remove_ads"));
        iap.restoreButton = Btn("RestoreButton", ui.transform, 0, -140, null);
        ui.SetActive(false);
    }

    static void BuildLevelChoice(Transform canvas, UIButtonManager manager)
    {
        GameObject ui = Ui("LevelChoiceUI", canvas, 0, 0);
        ui.AddComponent<CanvasGroup>();
        Ui("LevelChoiceBg", ui.transform, 0, 0).AddComponent<Image>();
        // Child 1, child 0 is the button ClickStartBtn holds back until the fade ends.
        GameObject panel = Ui("LevelPanel", ui.transform, 0, 0);
        Button back = Btn("BackBtnInLevelChoiceUI", panel.transform, -500, 260, manager.ClickBackBtnInLevelChoiceUI);
        GameObject view = Ui("LevelScrollView", panel.transform, 0, 0);
        view.AddComponent<ScrollRect>();
        view.AddComponent<CanvasGroup>();
        LevelBtnScrollRect scroll = view.AddComponent<LevelBtnScrollRect>();
        // Ten pages of ten levels: levelItem1 (i) holds level 2i+1, levelItem2 (i) level 2i+2. The
        // stand-in scroll rect moves no content, so every page lies at the same place.
        for (int page = 0; page < 10; page++)
        {
            // Every grid is tagged "GridGroup", which gives ten grids with that tag.
            GameObject grid = Ui("GridGroup" + page, view.transform, 0, 0);
            grid.tag = "GridGroup";
            for (int j = 0; j < 5; j++)
            {
                int i = page * 5 + j;
                // Worked example: page 2 with j = 3 gives i = 13, which makes level 27 at (160,
                // -80) and level 28 at (260, 80). Across the ten pages this covers levels 1 to
                // 100.
                LevelItem(grid.transform, "levelItem1 (" + i + ")", "LevelItem1", i * 2 + 1, -440 + 200 * j, -80);
                LevelItem(grid.transform, "levelItem2 (" + i + ")", "LevelItem2", i * 2 + 2, -340 + 200 * j, 80);
            }
        }
        // There are three frame sprites, indexed 0 to 2.
        scroll.frameSprites = new[] { new Sprite { name = "frame0" }, new Sprite { name = "frame1" }, new Sprite { name = "frame2" } };
        scroll.backbtn = back.gameObject;
        scroll.playerUI = Ui("PlayerUI", panel.transform, -440, -190);
        scroll.playerUI.AddComponent<Image>();
        // The page label is the last of three children that the page change hides and regrows.
        GameObject pageBg = Ui("PageTextBg", panel.transform, 0, 250);
        Ui("PageLeftDeco", pageBg.transform, -60, 0).AddComponent<Image>();
        Ui("PageRightDeco", pageBg.transform, 60, 0).AddComponent<Image>();
        scroll.pageText = Label("PageText", pageBg.transform, "", 0, 0);
        scroll.changePageBtns = Ui("ChangePageBtns", panel.transform, 0, 0);
        Btn("PreviousPageBtn", scroll.changePageBtns.transform, -500, 0, scroll.ClickPreviousPageBtn);
        Btn("NextPageBtn", scroll.changePageBtns.transform, 500, 0, scroll.ClickNextPageBtn);
        Titles(ui.transform, "LevelTitle", "选择关卡", "LEVELS", 0, 180);
        manager.LevelChoiceUI = ui;
        ui.SetActive(false);
    }

    static void LevelItem(Transform grid, string name, string tag, int level, float x, float y)
    {
        GameObject item = Ui(name, grid, x, y);
        item.tag = tag;
        // The level button is created with no click handler. Its Text child starts empty.
        Button button = Btn("LevelBtn" + level, item.transform, 0, 0, null);
        Label("Text", button.transform, "", 0, 0);
    }

    static void BuildCharacters(Transform canvas, UIButtonManager manager)
    {
        CharacterBtnScrollRect scroll = CharacterScreen(canvas, "BackBtnInCharacterUI", manager.ClickBackBtnInCharacterUI,
            "OpenBtnInGiftUI", manager.ClickOpenBtnInGiftUI, "UseBtnInGiftUI", manager.ClickUseBtnInGiftUI, "CancelBtnInGiftUI", manager.ClickCancelBtnInGiftUI);
        // The gift child lookups repeat GameOnScene.BuildCharacterUI and depend on the same child
        // order from CharacterScreen.
        Transform gift = scroll.giftUI.transform;
        manager.openBtn = gift.GetChild(5).GetChild(0).gameObject;
        manager.UseBtn = gift.GetChild(5).GetChild(1).gameObject;
        manager.gifts = new[] { gift.GetChild(2).gameObject, gift.GetChild(3).gameObject };
        manager.characterBtnScrollRectObj = scroll.gameObject;
        manager.CharacterUI = scroll.transform.parent.parent.gameObject;
    }

    static AudioSource Source(GameObject parent, string name, AudioClip clip)
    {
        var go = new GameObject(name);
        // Passing false keeps the source at its local origin under SoundManager instead of keeping
        // its world position.
        go.transform.SetParent(parent.transform, false);
        AudioSource source = go.AddComponent<AudioSource>();
        source.clip = clip;
        return source;
    }

    static AudioClip Clip(string name, float seconds)
    {
        // The sample count is the length times 44100, truncated by the cast: 0.2 s gives 8820
        // samples and 8 s gives 352800. Every clip is mono and not streamed.
        return AudioClip.Create(name, (int)(seconds * 44100), 1, 44100, false);
    }
}
