// Builders that both scenes share: UI objects placed in the canvas's reference pixels, buttons
// wired to their handlers, texts, and the character and gift screens.
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static class Widgets
{
    /// <summary>The character screen (inactive): child 1 is a CanvasGroup panel whose child 0 is
    /// the scroll rect of 20 slots on three pages, eight a page; child 2 the gift screen. A slot
    /// holds the unlocked character (button, picture, chosen marker), then its locked gift
    /// button; the scripts walk these children by index.</summary>
    public static CharacterBtnScrollRect CharacterScreen(Transform canvas, string back, UnityAction onBack, string open, UnityAction onOpen, string use, UnityAction onUse, string cancel, UnityAction onCancel)
    {
        // The order of the Ui calls sets the child indices the scripts rely on: CharacterBg
        // becomes child 0, CharacterPanel child 1, and GiftUI, added at the end, child 2.
        GameObject ui = Ui("CharacterUI", canvas, 0, 0);
        Ui("CharacterBg", ui.transform, 0, 0).AddComponent<Image>();
        GameObject panel = Ui("CharacterPanel", ui.transform, 0, 0);
        panel.AddComponent<CanvasGroup>();
        GameObject view = Ui("CharacterScrollView", panel.transform, 0, 0);
        view.AddComponent<ScrollRect>();
        CharacterBtnScrollRect scroll = view.AddComponent<CharacterBtnScrollRect>();
        // The pages are made before any slot, so GetChild(k / 8) finds them. ScrollRect and
        // CharacterBtnScrollRect are components, not children, so the pages are children 0 to 2.
        for (int page = 0; page < 3; page++)
        {
            Ui("CharacterPage" + page, view.transform, 0, 0);
        }
        for (int k = 0; k < 20; k++)
        {
            int j = k % 8;
            // Four columns and two rows per page. For k = 13 this gives page 1 and j = 5, so
            // column 1 and row 1, placed at x = -120 + 180 = 60 and y = 110 - 220 = -110. Page 2
            // holds only k 16 to 19, all in its top row.
            GameObject slot = Ui("CharacterSlot" + k, view.transform.GetChild(k / 8), -120 + 180 * (j % 4), 110 - 220 * (j / 4));
            GameObject unlocked = Ui("Unlocked", slot.transform, 0, 0);
            // A null handler adds no click listener to the slot button, so only its tag and its
            // place under Unlocked identify it.
            Btn("CharacterBtn" + k, unlocked.transform, 0, 0, null).tag = "CharacterItemBtn";
            Ui("CharacterPic", unlocked.transform, 0, 0).AddComponent<Image>().tag = "CharacterItem";
            Ui("ChosenMark", unlocked.transform, 0, -70).AddComponent<Image>().gameObject.SetActive(false);
            // Unlocked, child 0 of the slot, starts inactive. Locked, child 1, stays active with
            // its gift button not interactable.
            unlocked.SetActive(false);
            Button gift = Btn("LockGiftBtn" + k, Ui("Locked", slot.transform, 0, 0).transform, 0, 0, null);
            gift.tag = "LockGiftItemBtn";
            gift.interactable = false;
            Ui("GiftImage", Ui("GiftIcon", gift.transform, 0, 10).transform, 0, 0).AddComponent<Image>();
            // The level label starts empty, under a LevelLabel object placed below the gift icon.
            Label("LevelText", Ui("LevelLabel", gift.transform, 0, -60).transform, "", 0, 0);
        }
        scroll.MainCharacterPic = Ui("MainCharacterPic", panel.transform, -400, 0);
        scroll.MainCharacterPic.AddComponent<Image>();
        scroll.MainCharacterPic.AddComponent<Animator>();
        // The large character picture sits left of the slots at three quarters of normal size.
        scroll.MainCharacterPic.transform.localScale = Vector3.one * 0.75f;
        scroll.spots = Ui("Spots", panel.transform, 150, -270);
        for (int i = 0; i < 3; i++)
        {
            // Three page dots at x = -40, 0 and 40 inside Spots, one per page.
            Ui("Spot" + i, scroll.spots.transform, -40 + 40 * i, 0).AddComponent<Image>();
        }
        // The page buttons call the scroll component's own handlers, whereas the back button uses
        // the name and handler passed in.
        scroll.PreviousPageBtn = Btn("PreviousPageBtn", panel.transform, -220, 0, scroll.ClickPreviousPageBtn).gameObject;
        scroll.NextPageBtn = Btn("NextPageBtn", panel.transform, 520, 0, scroll.ClickNextPageBtn).gameObject;
        scroll.backbtn = Btn(back, panel.transform, -500, 260, onBack).gameObject;
        Titles(panel.transform, "CharacterTitle", "选择角色", "CHARACTERS", 0, 260);
        scroll.giftUI = GiftScreen("GiftUI", ui.transform, open, onOpen, use, onUse, cancel, onCancel);
        // Index 6 selects CurCharacterPic; adding a child before it in GiftScreen would shift this
        // index.
        scroll.curCharacterPic = scroll.giftUI.transform.GetChild(6).gameObject;
        // The whole UI is deactivated only after all references are wired, so it can be built
        // while active.
        ui.SetActive(false);
        return scroll;
    }

    /// <summary>A gift screen (inactive, scale 0): 1 light, 2-3 gifts, 5 the open, use and cancel
    /// buttons under a CanvasGroup, 6 the unlocked character.</summary>
    public static GameObject GiftScreen(string name, Transform parent, string open, UnityAction onOpen, string use, UnityAction onUse, string cancel, UnityAction onCancel)
    {
        GameObject giftUI = Ui(name, parent, 0, 0);
        giftUI.AddComponent<Image>();
        // Resources.Load returns null when nothing is found at the path, and the Animator then has
        // no controller.
        giftUI.AddComponent<Animator>().runtimeAnimatorController = (RuntimeAnimatorController)Resources.Load("Animations/AnimationController/Gift1", typeof(RuntimeAnimatorController));
        // Scale zero keeps the screen invisible even once activated, until something scales it up.
        giftUI.transform.localScale = Vector3.zero;
        Ui("GiftBg", giftUI.transform, 0, 0).AddComponent<Image>();
        Ui("GiftLight", giftUI.transform, 0, 0).AddComponent<Image>().gameObject.SetActive(false);
        Ui("Gift1", giftUI.transform, -150, 0).AddComponent<Image>();
        Ui("Gift2", giftUI.transform, 150, 0).AddComponent<Image>();
        Titles(Ui("GiftTitle", giftUI.transform, 0, 220).transform, "GiftTitle", "新角色", "NEW CHARACTER", 0, 0);
        GameObject giftBtns = Ui("GiftBtns", giftUI.transform, 0, -220);
        giftBtns.AddComponent<CanvasGroup>();
        Btn(open, giftBtns.transform, 0, 0, onOpen);
        // The use button starts hidden, while open and cancel are shown; all three are children of
        // one CanvasGroup.
        Btn(use, giftBtns.transform, -120, 0, onUse).gameObject.SetActive(false);
        Btn(cancel, giftBtns.transform, 120, 0, onCancel);
        // The unlocked character also starts at scale zero, inside a screen that is itself at
        // scale zero.
        Ui("CurCharacterPic", giftUI.transform, 0, 30).AddComponent<Image>().transform.localScale = Vector3.zero;
        giftUI.SetActive(false);
        return giftUI;
    }

    /// <summary>VideoAD and BuyUICallback with their loading overlays (inactive) and the popup.</summary>
    public static void Overlays(Transform canvas)
    {
        GameObject videoObject = Ui("VideoAD", canvas, 0, 0);
        VideoAD video = videoObject.AddComponent<VideoAD>();
        video.Loading = Ui("Loading", videoObject.transform, 0, 0);
        video.Loading.AddComponent<Image>();
        video.loadImage = Ui("LoadImage", video.Loading.transform, 0, 0).AddComponent<Image>();
        video.Loading.SetActive(false);

        GameObject buyObject = Ui("BuyUICallback", canvas, 0, 0);
        BuyUICallback buy = buyObject.AddComponent<BuyUICallback>();
        // The purchase overlay's wait is set to 5 seconds here; the video overlay gets no such
        // value.
        buy.waitSeconds = 5f;
        buy.Loading = Ui("Loading", buyObject.transform, 0, 0);
        buy.Loading.AddComponent<Image>();
        buy.loadImage = Ui("LoadImage", buy.Loading.transform, 0, 0).AddComponent<Image>();
        buy.Loading.SetActive(false);
        GameObject popUp = Ui("PopUp", buyObject.transform, 0, 0);
        popUp.AddComponent<Image>();
        // The popup's Text is kept on the component, while the popup object itself starts hidden.
        buy.popUp = Label("PopUpText", popUp.transform, "", 0, 0);
        popUp.SetActive(false);
    }

    public static GameObject Plain(string name, Transform parent)
    {
        var go = new GameObject(name);
        // Passing false to SetParent keeps the new object's local values rather than its world
        // placement.
        go.transform.SetParent(parent, false);
        return go;
    }

    public static GameObject Ui(string name, Transform parent, float x, float y)
    {
        // Creating the object with a RectTransform makes its transform a RectTransform from the
        // start.
        var go = new GameObject(name, typeof(RectTransform));
        go.transform.SetParent(parent, false);
        // Coordinates are local to the parent, in the canvas's reference pixels, with z always 0.
        go.transform.localPosition = new Vector3(x, y, 0);
        return go;
    }

    public static Button Btn(string name, Transform parent, float x, float y, UnityAction onClick)
    {
        GameObject go = Ui(name, parent, x, y);
        go.AddComponent<Image>();
        Button button = go.AddComponent<Button>();
        // A null handler leaves the button without any listener.
        if (onClick != null)
        {
            button.onClick.AddListener(onClick);
        }
        return button;
    }

    public static Text Label(string name, Transform parent, string text, float x, float y)
    {
        Text label = Ui(name, parent, x, y).AddComponent<Text>();
        label.text = text;
        return label;
    }

    /// <summary>A Chinese and an English text for LanguageManager to choose between.</summary>
    public static void Titles(Transform parent, string name, string chinese, string english, float x, float y)
    {
        // Both texts sit at the same spot, named with the suffixes Ch and En and told apart only
        // by tag.
        Label(name + "Ch", parent, chinese, x, y).tag = "Chinese";
        Label(name + "En", parent, english, x, y).tag = "English";
    }
}
