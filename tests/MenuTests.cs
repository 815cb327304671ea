// The main menu's screens, sound, level and character choice, language, screen fit, music, build
// date and loading screen, each played in the Main scene along the player's own path.
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : Play
{
    /// <summary>
    /// Looks up an object by name and returns its component of type T.
    /// </summary>
    static T Get<T>(string name)
    {
        return Find(name).GetComponent<T>();
    }

    static void Load()
    {
        // The 0.1 s wait lets the scene start up before the test reads the save.
        Host.LoadScene("Main");
        Wait(0.1f);
    }

    [Fact]
    public void FirstLaunchSeedsTheSaveAndTheMenuOpensItsScreens()
    {
        Load();
        // With an empty save, loading Main seeds it. Reading with a default of -1 shows that a key
        // was written as 0 and is not simply missing.
        Assert.Equal(1, PlayerPrefs.GetInt("PassedLevel1"));
        Assert.Equal(0, PlayerPrefs.GetInt("PassedLevel2", -1));
        Assert.Equal(1, PlayerPrefs.GetInt("LastChoseLevelCount"));
        Assert.Equal(1, PlayerPrefs.GetInt("SoundStatus"));
        Assert.Equal(1, PlayerPrefs.GetInt("UnlockCharacter0"));
        Assert.Equal(0, PlayerPrefs.GetInt("UnlockCharacter1", -1));
        Assert.Equal(1, PlayerPrefs.GetInt("IsShowedGiftUI1"));
        Assert.Equal(0, PlayerPrefs.GetInt("IsShowedGiftUI10", -1));
        Assert.Equal(0, PlayerPrefs.GetInt("FirstTimeToShowInter", -1));
        // Without a Chinese UI culture the English intro animator is used.
        Assert.Equal("GameStart_en", Get<Animator>("GameStartUI").runtimeAnimatorController.name);

        // Each row lists the button that opens a screen, the screen, the CanvasGroup that fades
        // in, and the screen's back button.
        string[][] screens =
        {
            new[] { "SettingBtn", "SettingUI", "SettingUI", "BackBtnInSettingUI" },
            new[] { "CharacterUIBtn", "CharacterUI", "CharacterPanel", "BackBtnInCharacterUI" },
            new[] { "StartBtn", "LevelChoiceUI", "LevelChoiceUI", "BackBtnInLevelChoiceUI" },
        };
        foreach (string[] s in screens)
        {
            Click(s[0]);
            Assert.Null(GameObject.Find("GameStartUI"));
            Find(s[1]);
            CanvasGroup fade = Get<CanvasGroup>(s[2]);
            // The fade lasts about 2 s: alpha is between 0.4 and 0.6 at 1 s and is 1 at 2.1 s.
            Wait(1f);
            Assert.InRange(fade.alpha, 0.4f, 0.6f);
            Wait(1.1f);
            Assert.Equal(1f, fade.alpha);
            Click(s[3]);
            Assert.Null(GameObject.Find(s[1]));
            Find("GameStartUI");
        }

        // After DisActiveButton, each of the three menu buttons is clicked and the click's result
        // checked; ActiveButton then restores them, and SettingBtn opens its screen again.
        Assert.True(Host.Send(Find("GameStartUI"), "DisActiveButton", null));
        foreach (string name in new[] { "StartBtn", "SettingBtn", "CharacterUIBtn" })
        {
            Assert.NotNull(Host.Click(Find(name)));
        }
        Assert.True(Host.Send(Find("GameStartUI"), "ActiveButton", null));
        Click("SettingBtn");
        Find("SettingUI");
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void SoundButtonsMuteAndUnmuteEverySource()
    {
        Load();
        Click("SettingBtn");
        SoundButtonsMuteAndUnmute();
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void LevelSelectShowsProgressChangesPagesAndEntersALevel()
    {
        // Level 3 is passed and chosen last, while level 2 stays at its seeded 0.
        PlayerPrefs.SetInt("PassedLevel3", 2);
        PlayerPrefs.SetInt("LastChoseLevelCount", 3);
        Load();
        Click("StartBtn");
        Wait(2.1f);
        // The three buttons get three frames: frame0 for open level 1, frame1 for locked level 2
        // and frame2 for passed level 3.
        Assert.Equal("frame0", Get<Image>("LevelBtn1").sprite.name);
        Assert.Equal("frame1", Get<Image>("LevelBtn2").sprite.name);
        Assert.False(Get<Button>("LevelBtn2").interactable);
        // The locked level's label is drawn at alpha 0.25.
        Assert.Equal(0.25f, Find("LevelBtn2").transform.GetChild(0).GetComponent<Text>().color.a);
        Assert.Equal("frame2", Get<Image>("LevelBtn3").sprite.name);
        // The PlayerUI marker stands over level 3, the last chosen level.
        Assert.Equal(Find("LevelBtn3").transform.position.x, Find("PlayerUI").transform.position.x, 3);

        Text page = Get<Text>("PageText");
        ScrollRect scroll = Get<ScrollRect>("LevelScrollView");
        // Page numbers are shown as Roman numerals.
        Assert.Equal("Ⅰ", page.text);
        // On the first page PreviousPageBtn can still be clicked.
        Assert.NotNull(Host.Click(Find("PreviousPageBtn")));
        Click("NextPageBtn");
        Wait(4f);
        Assert.Equal("Ⅱ", page.text);
        // Each page is one ninth of the scroll: page 2 is at 1/9 and page 3 at 2/9.
        Assert.Equal(1f / 9, scroll.horizontalNormalizedPosition, 3);
        // A swipe from 600 to 300 moves one page forward.
        Host.Swipe(600, 300);
        Wait(4f);
        Assert.Equal("Ⅲ", page.text);
        Assert.Equal(2f / 9, scroll.horizontalNormalizedPosition, 3);
        // Swiping back (page 3 to 2) and then PreviousPageBtn (2 to 1) returns to position 0.
        Host.Swipe(300, 600);
        Click("PreviousPageBtn");
        Wait(4f);
        Assert.Equal("Ⅰ", page.text);
        Assert.Equal(0f, scroll.horizontalNormalizedPosition, 3);

        Assert.Empty(Host.Errors);
        Click("LevelBtn1");
        Assert.Equal(1, GlobalValue.currentLevel);
        Assert.Equal("GameOn", Host.ActiveScene);
        Find("SoundManager");
    }

    [Fact]
    public void CharacterSelectChoosesAnUnlockedCharacterAndPages()
    {
        // Character 3 is unlocked and gift 15 has been shown. LockGiftBtn1 still names its level
        // and is disabled, LockGiftBtn2 offers OPEN, and there is no third lock button.
        PlayerPrefs.SetInt("UnlockCharacter3", 1);
        PlayerPrefs.SetInt("IsShowedGiftUI15", 1);
        Load();
        Click("CharacterUIBtn");
        // Each label is the first child of the button's second child.
        Text label1 = Find("LockGiftBtn1").transform.GetChild(1).GetChild(0).GetComponent<Text>();
        Text label2 = Find("LockGiftBtn2").transform.GetChild(1).GetChild(0).GetComponent<Text>();
        Assert.Equal("LEVEL 10", label1.text);
        Assert.False(Get<Button>("LockGiftBtn1").interactable);
        Assert.Equal("OPEN", label2.text);
        Assert.True(Get<Button>("LockGiftBtn2").interactable);
        Assert.Null(GameObject.Find("LockGiftBtn3"));

        Click("3");
        Wait(1.6f);
        Assert.Equal(3, PlayerPrefs.GetInt("lastChosenCharacterNum"));
        // The third child beside a character marks it as chosen: it is on for 3 and off for 0.
        Assert.True(Find("3").transform.parent.GetChild(2).gameObject.activeSelf);
        Assert.False(Find("0").transform.parent.GetChild(2).gameObject.activeSelf);
        Assert.Equal("4", Get<Animator>("MainCharacterPic").runtimeAnimatorController.name);

        Transform spots = Find("Spots").transform;
        ScrollRect scroll = Get<ScrollRect>("CharacterScrollView");
        Click("NextPageBtn");
        Wait(1f);
        // Three spots show the page, with alpha 1 for the current one and 0.4 for the others; the
        // middle of three pages is at scroll 0.5.
        Assert.Equal(new[] { 0.4f, 1f, 0.4f }, Array.ConvertAll(new[] { 0, 1, 2 }, i => spots.GetChild(i).GetComponent<Image>().color.a));
        Assert.Equal(0.5f, scroll.horizontalNormalizedPosition, 3);
        // A forward swipe reaches the third page, and NextPageBtn can still be clicked there.
        Host.Swipe(600, 300);
        Assert.Equal(1f, spots.GetChild(2).GetComponent<Image>().color.a);
        Assert.NotNull(Host.Click(Find("NextPageBtn")));
        // Two back swipes return from the third page to the first.
        Host.Swipe(300, 600);
        Host.Swipe(300, 600);
        Wait(1f);
        Assert.Equal(new[] { 1f, 0.4f, 0.4f }, Array.ConvertAll(new[] { 0, 1, 2 }, i => spots.GetChild(i).GetComponent<Image>().color.a));
        Assert.Equal(0f, scroll.horizontalNormalizedPosition, 3);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void CharacterScreenOpensOnThePageOfTheChosenCharacter()
    {
        // Character 8 is chosen and is on the middle page.
        PlayerPrefs.SetInt("UnlockCharacter8", 1);
        PlayerPrefs.SetInt("lastChosenCharacterNum", 8);
        Load();
        // The screen must open on that page both the first and the second time.
        for (int open = 0; open < 2; open++)
        {
            Click("CharacterUIBtn");
            Wait(1f);
            Assert.Equal(1f, Find("Spots").transform.GetChild(1).GetComponent<Image>().color.a);
            Assert.Equal(0.5f, Get<ScrollRect>("CharacterScrollView").horizontalNormalizedPosition, 2);
            Click("BackBtnInCharacterUI");
        }
    }

    [Fact]
    public void ChineseShowsTheChineseTexts()
    {
        // The Chinese UI culture picks the plain GameStart animator and shows the Chinese setting
        // title in place of the English one.
        CultureInfo.CurrentUICulture = new CultureInfo("zh-CN");
        Load();
        Assert.Equal("GameStart", Get<Animator>("GameStartUI").runtimeAnimatorController.name);
        Click("SettingBtn");
        Assert.Equal("设置", Get<Text>("SettingTitleCh").text);
        Assert.Null(GameObject.Find("SettingTitleEn"));
        Assert.Empty(Host.Errors);
    }

    /// <summary>
    /// The columns are the resolution, the canvas match, the intro animator, PlayerUI's y, and how
    /// far the edge buttons move inward. For 2436 × 1125, SettingBtn moves from 15 to 14 and the
    /// back button from -15.625 to -14.625.
    /// </summary>
    [Theory]
    [InlineData(1024, 768, 0f, "GameStart_en_1", -7.1f, 0f)]
    [InlineData(2436, 1125, 1f, "GameStart_en", -5.9375f, 1f)]
    [InlineData(1334, 750, 1f, "GameStart_en", -5.9375f, 0f)]
    public void ScreenSizeFitsTheMenu(int width, int height, float match, string intro, float arrowY, float shift)
    {
        Screen.SetResolution(width, height, true);
        Load();
        // In Unity's CanvasScaler, 0 matches the width and 1 matches the height.
        Assert.Equal(match, Get<CanvasScaler>("Canvas").matchWidthOrHeight);
        Assert.Equal(intro, Get<Animator>("GameStartUI").runtimeAnimatorController.name);
        // Only 2436 × 1125 moves the edge buttons; 1334 × 750 matches the height but keeps them in
        // place.
        Assert.Equal(15f - shift, Find("SettingBtn").transform.position.x, 3);
        Click("StartBtn");
        Assert.Equal(arrowY, Find("PlayerUI").transform.position.y, 3);
        Assert.Equal(-15.625f + shift, Find("BackBtnInLevelChoiceUI").transform.position.x, 3);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void BackgroundMusicPlaysEachClipThreeTimesThenPauses()
    {
        Load();
        // The clip and play state are checked at fixed times from load: 16.5 s, 24.5 s, 33.5 s and
        // 35 s.
        AudioSource bg = Get<AudioSource>("BgSource");
        Assert.Equal("Bg1", bg.clip.name);
        Assert.True(bg.isPlaying);
        // Bg1 is still playing at 16.5 s.
        Wait(16.5f);
        Assert.Equal("Bg1", bg.clip.name);
        Assert.True(bg.isPlaying);
        Wait(8f);
        // By 24.5 s Bg2 is loaded but paused, and it is still paused at 33.5 s.
        Assert.Equal("Bg2", bg.clip.name);
        Assert.False(bg.isPlaying);
        Wait(9f);
        Assert.False(bg.isPlaying);
        // Bg2 is playing by 35 s.
        Wait(1.5f);
        Assert.True(bg.isPlaying);
        // 34 s later Bg3 is loaded, and another 34 s later Bg1 is loaded and playing again.
        Wait(34f);
        Assert.Equal("Bg3", bg.clip.name);
        Wait(34f);
        Assert.Equal("Bg1", bg.clip.name);
        Assert.True(bg.isPlaying);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void BuildDateShowsTheAssemblyVersionDate()
    {
        Load();
        // In .NET versions, Build counts days from a base day and Revision counts half the seconds
        // of that day.
        Version v = typeof(BuildDate).Assembly.GetName().Version;
        // For example, Build 10 and Revision 100 give the base day plus 10 days and 200 seconds,
        // formatted with the short "g" pattern.
        string expected = new DateTime(2000, 1, 1).AddDays(v.Build).AddSeconds(v.Revision * 2).ToString("g");
        Assert.True(Host.Send(Find("BuildDate"), "OnShow", null));
        Assert.Equal(expected, Get<Text>("BuildDate").text);
        Assert.True(Host.Send(Find("BuildDate"), "NotShow", null));
        // NotShow empties the text.
        Assert.Equal("", Get<Text>("BuildDate").text);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void LoadingScreenLoadsTheSceneOnceReady()
    {
        Load();
        // The menu's current UIButtonManager is kept to check that the reload replaces it.
        UIButtonManager before = UIButtonManager.instance;
        Assert.True(Host.Send(Find("VideoAD"), "LoadNextScene", "Main"));
        Host.Frame();
        Assert.True(Find("VideoAD").transform.GetChild(0).gameObject.activeSelf);
        // The checks use == with null instead of Assert.Null, because Unity's overloaded ==
        // reports a destroyed object as null.
        Assert.True(before != null);
        Wait(0.2f);
        // 0.2 s after LoadNextScene the old manager is destroyed, a new one exists, the loading
        // child is hidden again and Main is active.
        Assert.True(before == null);
        Assert.True(UIButtonManager.instance != null);
        Assert.False(Find("VideoAD").transform.GetChild(0).gameObject.activeSelf);
        Assert.Equal("Main", Host.ActiveScene);
        Assert.Empty(Host.Errors);
    }
}
