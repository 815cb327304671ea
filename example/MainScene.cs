// Builds the Main scene (the menu) in code: only what the menu's scripts look up or are wired to.
// It runs with Awake held back; Awake then runs in creation order, so ScreenManager comes first
// (the scroll rects read GlobalValue.isIPadScreen) and LanguageManager before UIButtonManager.
// UI positions are in the 1134×640 reference pixels of the canvas, which is scaled to 20 world
// units high (an orthographic camera of size 10).
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static class MainScene
{
    public static void Build()
    {
        new GameObject("ScreenManager").AddComponent<ScreenManager>();
        GameObject sound = BuildSound();

        var canvas = new GameObject("Canvas", typeof(RectTransform), typeof(CanvasScaler));
        canvas.tag = "Canvas";
        canvas.transform.localScale = Vector3.one / 32f;
        canvas.AddComponent<LanguageManager>();

        UIButtonManager manager = new GameObject("UIButtonManager").AddComponent<UIButtonManager>();
        manager.soundManager = sound;
        manager.movingImage = Host.Asset(() => new GameObject("MovingImage", typeof(RectTransform), typeof(Image)));

        GameObject start = Ui("GameStartUI", canvas.transform, 0, 0);
        start.AddComponent<Animator>();
        AnimationEvent events = start.AddComponent<AnimationEvent>();
        events.startbtn = Btn("StartBtn", start.transform, 0, -150, manager.ClickStartBtn);
        events.settingbtn = Btn("SettingBtn", start.transform, 480, 250, manager.ClickSettingBtn);
        events.characterbtn = Btn("CharacterUIBtn", start.transform, 480, 140, manager.ClickCharacterUIBtn);
        manager.GameStartUI = start;
        manager.Mainbtns = new[] { events.settingbtn.gameObject, events.characterbtn.gameObject };

        BuildSetting(canvas.transform, manager);
        BuildLevelChoice(canvas.transform, manager);
        BuildCharacters(canvas.transform, manager);

        GameObject videoObject = Ui("VideoAD", canvas.transform, 0, 0);
        VideoAD video = videoObject.AddComponent<VideoAD>();
        video.Loading = Ui("Loading", videoObject.transform, 0, 0);
        video.Loading.AddComponent<Image>();
        video.loadImage = Ui("LoadImage", video.Loading.transform, 0, 0).AddComponent<Image>();
        video.Loading.SetActive(false);

        GameObject buyObject = Ui("BuyUICallback", canvas.transform, 0, 0);
        BuyUICallback buy = buyObject.AddComponent<BuyUICallback>();
        buy.waitSeconds = 5f;
        buy.Loading = Ui("Loading", buyObject.transform, 0, 0);
        buy.Loading.AddComponent<Image>();
        buy.loadImage = Ui("LoadImage", buy.Loading.transform, 0, 0).AddComponent<Image>();
        buy.Loading.SetActive(false);
        GameObject popUp = Ui("PopUp", buyObject.transform, 0, 0);
        popUp.AddComponent<Image>();
        buy.popUp = Label("PopUpText", popUp.transform, "", 0, 0);
        popUp.SetActive(false);

        Ui("BuildDate", canvas.transform, 450, -300).AddComponent<BuildDate>();

        new GameObject("ChartboostSetup").AddComponent<ChartboostSetup>();
        new GameObject("BannerShow").AddComponent<BannerShow>();
        new GameObject("ADInterManager").AddComponent<ADInterManager>();
    }

    static GameObject BuildSound()
    {
        var root = new GameObject("SoundManager");
        SoundManager sound = root.AddComponent<SoundManager>();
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
        Btn("SoundOffBtn", soundBtns.transform, 0, 0, manager.ClickSoundOffBtn);
        manager.soundBtns = soundBtns;
        Btn("BackBtnInSettingUI", ui.transform, -500, 260, manager.ClickBackBtnInSettingUI);
        manager.SettingUI = ui;

        IAP iap = new GameObject("IAP").AddComponent<IAP>();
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
            GameObject grid = Ui("GridGroup" + page, view.transform, 0, 0);
            grid.tag = "GridGroup";
            for (int j = 0; j < 5; j++)
            {
                int i = page * 5 + j;
                LevelItem(grid.transform, "levelItem1 (" + i + ")", "LevelItem1", i * 2 + 1, -440 + 200 * j, -80);
                LevelItem(grid.transform, "levelItem2 (" + i + ")", "LevelItem2", i * 2 + 2, -340 + 200 * j, 80);
            }
        }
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
        Button button = Btn("LevelBtn" + level, item.transform, 0, 0, null);
        Label("Text", button.transform, "", 0, 0);
    }

    static void BuildCharacters(Transform canvas, UIButtonManager manager)
    {
        GameObject ui = Ui("CharacterUI", canvas, 0, 0);
        Ui("CharacterBg", ui.transform, 0, 0).AddComponent<Image>();
        GameObject panel = Ui("CharacterPanel", ui.transform, 0, 0);
        panel.AddComponent<CanvasGroup>();
        GameObject view = Ui("CharacterScrollView", panel.transform, 0, 0);
        view.AddComponent<ScrollRect>();
        CharacterBtnScrollRect scroll = view.AddComponent<CharacterBtnScrollRect>();
        // Twenty slots, eight a page. A slot holds the unlocked character (button, picture, chosen
        // marker) and the locked gift button; the scripts walk these children by index.
        for (int page = 0; page < 3; page++)
        {
            Ui("CharacterPage" + page, view.transform, 0, 0);
        }
        for (int k = 0; k < 20; k++)
        {
            int j = k % 8;
            GameObject slot = Ui("CharacterSlot" + k, view.transform.GetChild(k / 8), -120 + 180 * (j % 4), 110 - 220 * (j / 4));
            GameObject unlocked = Ui("Unlocked", slot.transform, 0, 0);
            Btn("CharacterBtn" + k, unlocked.transform, 0, 0, null).tag = "CharacterItemBtn";
            Ui("CharacterPic", unlocked.transform, 0, 0).AddComponent<Image>().tag = "CharacterItem";
            Ui("ChosenMark", unlocked.transform, 0, -70).AddComponent<Image>().gameObject.SetActive(false);
            unlocked.SetActive(false);
            GameObject locked = Ui("Locked", slot.transform, 0, 0);
            Button gift = Btn("LockGiftBtn" + k, locked.transform, 0, 0, null);
            gift.tag = "LockGiftItemBtn";
            gift.interactable = false;
            Ui("GiftImage", Ui("GiftIcon", gift.transform, 0, 10).transform, 0, 0).AddComponent<Image>();
            Label("LevelText", Ui("LevelLabel", gift.transform, 0, -60).transform, "", 0, 0);
        }
        scroll.MainCharacterPic = Ui("MainCharacterPic", panel.transform, -400, 0);
        scroll.MainCharacterPic.AddComponent<Image>();
        scroll.MainCharacterPic.AddComponent<Animator>();
        scroll.MainCharacterPic.transform.localScale = Vector3.one * 0.75f;
        scroll.spots = Ui("Spots", panel.transform, 150, -270);
        for (int i = 0; i < 3; i++)
        {
            Ui("Spot" + i, scroll.spots.transform, -40 + 40 * i, 0).AddComponent<Image>();
        }
        scroll.PreviousPageBtn = Btn("PreviousPageBtn", panel.transform, -220, 0, scroll.ClickPreviousPageBtn).gameObject;
        scroll.NextPageBtn = Btn("NextPageBtn", panel.transform, 520, 0, scroll.ClickNextPageBtn).gameObject;
        scroll.backbtn = Btn("BackBtnInCharacterUI", panel.transform, -500, 260, manager.ClickBackBtnInCharacterUI).gameObject;
        Titles(panel.transform, "CharacterTitle", "选择角色", "CHARACTERS", 0, 260);

        // The gift screen: child 1 shows while a gift is open, children 2 and 3 are the gifts,
        // child 5 holds the Open, Use and Cancel buttons, child 6 the unlocked character.
        GameObject giftUI = Ui("GiftUI", ui.transform, 0, 0);
        giftUI.AddComponent<Image>();
        giftUI.AddComponent<Animator>().runtimeAnimatorController = (RuntimeAnimatorController)Resources.Load("Animations/AnimationController/Gift1", typeof(RuntimeAnimatorController));
        giftUI.transform.localScale = Vector3.zero;
        Ui("GiftBg", giftUI.transform, 0, 0).AddComponent<Image>();
        Ui("GiftLight", giftUI.transform, 0, 0).AddComponent<Image>().gameObject.SetActive(false);
        manager.gifts = new GameObject[2];
        for (int i = 0; i < 2; i++)
        {
            manager.gifts[i] = Ui("Gift" + (i + 1), giftUI.transform, -150 + 300 * i, 0);
            manager.gifts[i].AddComponent<Image>();
        }
        Titles(Ui("GiftTitle", giftUI.transform, 0, 220).transform, "GiftTitle", "新角色", "NEW CHARACTER", 0, 0);
        GameObject giftBtns = Ui("GiftBtns", giftUI.transform, 0, -220);
        giftBtns.AddComponent<CanvasGroup>();
        manager.openBtn = Btn("OpenBtnInGiftUI", giftBtns.transform, 0, 0, manager.ClickOpenBtnInGiftUI).gameObject;
        manager.UseBtn = Btn("UseBtnInGiftUI", giftBtns.transform, -120, 0, manager.ClickUseBtnInGiftUI).gameObject;
        manager.UseBtn.SetActive(false);
        Btn("CancelBtnInGiftUI", giftBtns.transform, 120, 0, manager.ClickCancelBtnInGiftUI);
        scroll.curCharacterPic = Ui("CurCharacterPic", giftUI.transform, 0, 30);
        scroll.curCharacterPic.AddComponent<Image>();
        scroll.curCharacterPic.transform.localScale = Vector3.zero;
        scroll.giftUI = giftUI;
        giftUI.SetActive(false);

        manager.characterBtnScrollRectObj = view;
        manager.CharacterUI = ui;
        ui.SetActive(false);
    }

    static GameObject Ui(string name, Transform parent, float x, float y)
    {
        var go = new GameObject(name, typeof(RectTransform));
        go.transform.SetParent(parent, false);
        go.transform.localPosition = new Vector3(x, y, 0);
        return go;
    }

    static Button Btn(string name, Transform parent, float x, float y, UnityAction onClick)
    {
        GameObject go = Ui(name, parent, x, y);
        go.AddComponent<Image>();
        Button button = go.AddComponent<Button>();
        if (onClick != null)
        {
            button.onClick.AddListener(onClick);
        }
        return button;
    }

    static Text Label(string name, Transform parent, string text, float x, float y)
    {
        Text label = Ui(name, parent, x, y).AddComponent<Text>();
        label.text = text;
        return label;
    }

    /// <summary>A Chinese and an English text for LanguageManager to choose between.</summary>
    static void Titles(Transform parent, string name, string chinese, string english, float x, float y)
    {
        Label(name + "Ch", parent, chinese, x, y).tag = "Chinese";
        Label(name + "En", parent, english, x, y).tag = "English";
    }

    static AudioSource Source(GameObject parent, string name, AudioClip clip)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent.transform, false);
        AudioSource source = go.AddComponent<AudioSource>();
        source.clip = clip;
        return source;
    }

    static AudioClip Clip(string name, float seconds)
    {
        return AudioClip.Create(name, (int)(seconds * 44100), 1, 44100, false);
    }
}
