// The in-game menus (pause, sound, characters, level buttons, tip) and the screen fit in a level,
// each played from the menu as the player does: StartBtn, then LevelBtn1.
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameOnTests : Play
{
    /// <summary>Main, the level screen, level 1, until its buttons have faded in.</summary>
    static void EnterLevel1()
    {
        // Each scene change below is followed by a wait: Wait(2) lets the level-choice screen come
        // in before its button is clicked, and Wait(3.5f) lets the level fade in before the caller
        // looks at it.
        Host.LoadScene("Main");
        Click("StartBtn");
        Wait(2);
        Click("LevelBtn1");
        Wait(3.5f);
    }

    static void Pause()
    {
        // The 0.6 s wait lets the pause menu finish opening; PauseContinueRestartAndHome checks
        // that PauseUI's x scale is then 1.
        Click("PauseBtn");
        Wait(0.6f);
    }

    static string Caption()
    {
        // Every level change in these tests is confirmed by comparing this caption with "Level N".
        return Find("LevelCaption").GetComponent<Text>().text;
    }

    [Fact]
    public void LevelButtonLoadsGameOnOnLevel1()
    {
        EnterLevel1();
        Assert.Equal("GameOn", Host.ActiveScene);
        Assert.Equal("Level 1", Caption());
        // Entering a level saves it as the last chosen level and counts the entry as a first try,
        // so the restart in PauseContinueRestartAndHome raises the count from 1 to 2.
        Assert.Equal(1, PlayerPrefs.GetInt("LastChoseLevelCount"));
        Assert.Equal(1, PlayerPrefs.GetInt("FailedCountForEachLevel1"));
        GameObject player = Find("player");
        // The third argument is the precision, so the scale is compared to three decimal places.
        Assert.Equal(0.8f, player.transform.localScale.x, 3);
        Assert.Equal("1", player.GetComponent<SpriteRenderer>().sprite.name);
        Assert.Equal(RigidbodyType2D.Dynamic, player.GetComponent<Rigidbody2D>().bodyType);
        Assert.Equal(1f, Find("GameOnUIbtns").GetComponent<CanvasGroup>().alpha);
        Find("SoundManager");
        // Level 1 has one background colour: the middle light and material only.
        BGCreater bg = Find("BGCreater").GetComponent<BGCreater>();
        Assert.Equal(new[] { false, true, false }, System.Array.ConvertAll(bg.lights, l => l.activeSelf));
        // Index 1 links the light to its colour: the middle material must have the middle hex
        // string's colour as parsed by HexToColor.
        Assert.Equal(BGCreater.HexToColor(bg.singleHexColor[1]), bg.bgMaterials[1].color);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void PauseMenuSoundButtonsMuteAndUnmute()
    {
        EnterLevel1();
        Pause();
        SoundButtonsMuteAndUnmute();
    }

    [Fact]
    public void PauseContinueRestartAndHome()
    {
        EnterLevel1();
        Pause();
        Assert.Equal(1f, Find("PauseUI").transform.localScale.x);
        Click("ContinueBtn");
        Wait(0.6f);
        // PauseUI's x scale tells whether it is open: 1 after Pause, 0 once ContinueBtn has had
        // its 0.6 s.
        Assert.Equal(0f, Find("PauseUI").transform.localScale.x);
        Pause();
        Click("RestartBtn");
        // A restart reloads the level and counts as one more try for it.
        Wait(3.5f);
        Assert.Equal("Level 1", Caption());
        Assert.Equal(2, PlayerPrefs.GetInt("FailedCountForEachLevel1"));
        Pause();
        Click("HomeBtn");
        // HomeBtn is checked without a wait, so the switch back to Main must happen on the click
        // itself.
        Assert.Equal("Main", Host.ActiveScene);
        Find("GameStartUI");
    }

    [Fact]
    public void CharacterScreenAndLevelButtons()
    {
        EnterLevel1();
        // Character 3 is unlocked in the save before the character screen opens, so clicking "3"
        // selects it.
        PlayerPrefs.SetInt("UnlockCharacter3", 1);
        Pause();
        Click("CharacterUIBtn");
        Wait(2.1f);
        Assert.Equal(1f, Find("CharacterPanel").GetComponent<CanvasGroup>().alpha);
        Click("3");
        Assert.Equal(3, PlayerPrefs.GetInt("lastChosenCharacterNum"));
        Click("BcakBtnInCharacterUI");
        Assert.Null(GameObject.Find("CharacterUI"));
        Find("PauseUI");
        // Character 3 shows on the player as sprite "4", the same name the menu's MainCharacterPic
        // animator uses for it.
        Assert.Equal("4", Find("player").GetComponent<SpriteRenderer>().sprite.name);

        Click("NextLevelBtn");
        Wait(3.5f);
        Assert.Equal("Level 2", Caption());
        Pause();
        // The level number is typed by setting the field's text directly, and EnterBtn then reads
        // it.
        Find("EnteredLevel").GetComponent<Text>().text = "5";
        Click("EnterBtn");
        Wait(3.5f);
        Assert.Equal("Level 5", Caption());
        Assert.Equal(5, PlayerPrefs.GetInt("LastChoseLevelCount"));
        Pause();
        // TestPassBtn passes level 5 (2), unlocks level 6 (1) and loads level 6.
        Click("TestPassBtn");
        Wait(3.5f);
        Assert.Equal(2, PlayerPrefs.GetInt("PassedLevel5"));
        Assert.Equal(1, PlayerPrefs.GetInt("PassedLevel6"));
        Assert.Equal("Level 6", Caption());
    }

    [Fact]
    public void TipAfterTenFailuresSkipsTheLevelAfterAVideo()
    {
        Host.LoadScene("Main");
        // Entering raises this count to 10 and TipsBtn is still absent; the restart raises it to
        // 11, and only then is TipsBtn clicked.
        PlayerPrefs.SetInt("FailedCountForEachLevel1", 9);
        Click("StartBtn");
        Wait(2);
        Click("LevelBtn1");
        Wait(3.5f);
        Assert.Null(GameObject.Find("TipsBtn"));
        Pause();
        Click("RestartBtn");
        Wait(3.5f);
        Click("TipsBtn");
        Wait(0.6f);
        Click("WactchVideoBtnInSkipOverUI");
        Wait(3.5f);
        Assert.Equal("Level 2", Caption());
        // The video opens level 2 without passing level 1, so PassedLevel1 must not reach the
        // passed value 2.
        Assert.Equal(1, PlayerPrefs.GetInt("PassedLevel2"));
        Assert.NotEqual(2, PlayerPrefs.GetInt("PassedLevel1"));
    }

    [Theory]
    [InlineData(1024, 768)]
    [InlineData(2436, 1125)]
    public void ScreenFitInGame(int width, int height)
    {
        Screen.SetResolution(width, height, true);
        EnterLevel1();
        // 2436 × 1125 is the wide screen; the cameras, the control set, the border and the pause
        // button differ from the 1024 × 768 case.
        bool iPhoneX = width == 2436;
        foreach (Camera camera in Find("Cameras").transform.GetComponentsInChildren<Camera>())
        {
            Assert.Equal(iPhoneX ? 10f : 13.34f, camera.orthographicSize, 2);
        }
        // Exactly one control set is present: ControlBtnsX on the wide screen, ControlBtns
        // otherwise.
        Assert.Null(GameObject.Find(iPhoneX ? "ControlBtns" : "ControlBtnsX"));
        Find(iPhoneX ? "ControlBtnsX" : "ControlBtns");
        Assert.Equal(iPhoneX ? 19.8f : 17.78667f, GlobalValue.BoarderPosX);
        Assert.Equal(iPhoneX ? -17.5f : -16.25f, Find("PauseBtn").transform.position.x, 3);
        float x = Find("player").transform.position.x;
        Host.PointerEnter(Find("rightButton"));
        Wait(0.5f);
        Host.PointerExit(Find("rightButton"));
        // Holding rightButton for 0.5 s must move the player more than one unit, which shows the
        // control set in use drives the player.
        Assert.True(Find("player").transform.position.x > x + 1);
    }
}
