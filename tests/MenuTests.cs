/*
 * Drives the home-screen menus and settings through their button handlers and checks what the
 * Canvas shows. A panel counts as shown when it is active and its Animator is in the Show state.
 * The tests follow start-up from the splash scene, the help pager and settings tabs, and settings
 * that must survive a scene reload. They also cover the shop and its carousel, rating, the
 * more-games link, and notification start-up, capturing console output where the game only logs.
 * Platform changes are always undone in finally blocks, because the platform is shared by every
 * later test.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using DarkTonic.MasterAudio;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MenuTests
{
    static string Scene()
    {
        return SceneManager.GetActiveScene().name;
    }

    static bool Shown(string panel)
    {
        Animator anim = GameObject.Find("Canvas").transform.FindChild(panel).GetComponent<Animator>();
        return anim.gameObject.activeSelf && anim.GetCurrentAnimatorStateInfo(0).IsName("Show");
    }

    static bool Active(string name)
    {
        return GameObject.Find("Canvas").transform.FindChild(name).gameObject.activeSelf;
    }

    /// <summary>What the game logs while acting, then running frames until the log shows the text (downloads run in real time).</summary>
    static string Logged(Action act, string until = "")
    {
        EngineHost.ShowLogs = true;
        TextWriter old = Console.Out;
        var log = new StringWriter();
        Console.SetOut(log);
        try
        {
            act();
            // The loop stops as soon as the log contains until, or after 20 seconds of real time,
            // leaving the caller's assert to fail on missing text.
            for (var clock = Stopwatch.StartNew(); clock.Elapsed.TotalSeconds < 20 && !log.ToString().Contains(until);)
            {
                Scenes.Frames(1);
            }
        }
        finally
        {
            // Console output is restored even if act throws, so later tests print normally.
            Console.SetOut(old);
        }
        return log.ToString();
    }

    [Fact]
    public void StartUpGoesFromTheSplashThroughBothLogosToTheReportedHomeScreen()
    {
        Game.Fresh();
        SceneManager.LoadScene("Splash");
        // After 25 frames the splash is still showing, and Until then waits for the Logo scene.
        Scenes.Frames(25);
        Assert.Equal("Splash", Scene());
        Assert.True(Scenes.Until(() => Scene() == "Logo", 1f));
        GameObject tank = GameObject.Find("Logo").transform.FindChild("SuperTank").gameObject;
        Assert.False(tank.activeSelf);
        // Playing the first logo's Done state is what reveals the SuperTank logo, and the
        // MultiplayerManager already exists while Logo shows.
        GameObject.Find("GARLAVIO").transform.FindChild("Image").GetComponent<Animator>().Play("Done");
        Scenes.Frames(1);
        Assert.True(tank.activeSelf);
        Assert.Equal("Logo", Scene());
        Assert.NotNull(Scenes.Find<MultiplayerManager>());
        Assert.True(Scenes.Until(() => Scene() == "HomeScreen"));
        Scenes.Frames(2);
        Assert.Equal("HomeScreen", Scenes.Find<LogScreen>().ScreenName);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void HomePanelsOpenAndCloseAndTheBackKeyQuitsOnlyFromTheHome()
    {
        Game.Home();
        BtnFooterHomeScreen menu = Scenes.Find<BtnFooterHomeScreen>();
        Assert.True(Shown("TitleHomeScreen") && Shown("FooterHomeScreen"));
        menu.OnClickHelp();
        Scenes.Frames(1);
        Assert.True(Shown("HelpPop"));
        // Help hides the title and footer, and Escape there does not quit; only on the bare home
        // screen at the end does Escape request quitting.
        Assert.False(Active("TitleHomeScreen") || Active("FooterHomeScreen"));
        EngineHost.PressKey(KeyCode.Escape);
        Scenes.Frames(1);
        Assert.False(EngineHost.QuitRequested);
        menu.OnClickBackOfHelp();
        Scenes.Frames(1);
        Assert.True(Shown("TitleHomeScreen") && Shown("FooterHomeScreen") && !Active("HelpPop"));

        menu.OnClickSetting();
        Scenes.Frames(1);
        Assert.True(Shown("SettingPop") && Shown("FooterSetting") && Shown("TitleHomeScreen") && !Active("FooterHomeScreen"));
        menu.OnClickBackOfSetting();
        Scenes.Frames(1);
        Assert.True(Shown("FooterHomeScreen") && !Active("SettingPop") && !Active("FooterSetting"));

        // Opening, closing and reopening the shop within one frame must still end with the shop
        // shown.
        menu.OnClickShop();
        menu.OnClickBackOfShop();
        menu.OnClickShop();
        Scenes.Frames(1);
        Assert.True(Shown("ShopBG"));
        menu.OnClickBackOfShop();
        Scenes.Frames(1);
        Assert.False(Active("ShopBG"));
        MenuManagerFooter footer = Scenes.Find<MenuManagerFooter>();
        Animator rate = GameObject.Find("RatePopup").GetComponent<Animator>();
        // OnClickButton toggles the popup: Show at once, then Hide a frame later, with the popup
        // still active.
        footer.OnClickButton(rate);
        Assert.True(rate.GetCurrentAnimatorStateInfo(0).IsName("Show"));
        footer.OnClickButton(rate);
        Scenes.Frames(1);
        Assert.True(rate.gameObject.activeSelf && rate.GetCurrentAnimatorStateInfo(0).IsName("Hide"));

        // Campaign replaces the home title and footer with the mission panel; the custom-map list
        // replaces the mission panel, and its Back returns to it.
        Scenes.Find<MultiplayerCanvasUI>().OnClickPlayCampaign();
        Scenes.Frames(1);
        Assert.True(Shown("Mission") && Shown("FooterMissionSelect") && !Active("TitleHomeScreen") && !Active("FooterHomeScreen"));
        menu.OnCliCkListCustomMap();
        Scenes.Frames(1);
        Assert.True(Shown("MissionCustom") && Shown("FooterCustomSelect") && !Active("Mission"));
        menu.OnClickBackOfListCustom();
        Scenes.Frames(1);
        Assert.True(Shown("Mission") && !Active("MissionCustom") && !Active("FooterCustomSelect"));
        // Back from missions plus Disconnect restore the home title and footer, and multiplayer
        // follows the same pattern.
        menu.OnClickBackOfMission();
        menu.OnClickDisconnect();
        Scenes.Frames(1);
        Assert.True(!Active("Mission") && Shown("TitleHomeScreen") && Shown("FooterHomeScreen"));

        menu.OnClickMultiHideHome();
        menu.OnClickMultiShowMulti();
        Scenes.Frames(1);
        Assert.True(Shown("MultiState") && Shown("FooterMultiplay") && !Active("TitleHomeScreen"));
        menu.OnClickBackOfMulti();
        menu.OnClickDisconnect();
        Scenes.Frames(1);
        Assert.True(!Active("MultiState") && Shown("TitleHomeScreen"));
        EngineHost.PressKey(KeyCode.Escape);
        Scenes.Frames(1);
        Assert.True(EngineHost.QuitRequested);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void HelpPagesSlideAndWrapAndTabsAndSettingTabsSwitch()
    {
        Game.Home();
        GameObject help = GameObject.Find("HelpPop");
        Transform pages = help.transform.FindChild("Pages");
        Button next = help.transform.FindChild("Next").GetComponent<Button>();
        // A page turn disables Next until the slide ends: after 3 frames the pages are between 0
        // and -800, and after 7 they rest at -800 with Next usable again.
        help.GetComponent<Help>().OnClickNextPage();
        Assert.False(next.interactable);
        Scenes.Frames(3);
        Assert.InRange(pages.position.x, -799f, -1f);
        Assert.False(next.interactable);
        Scenes.Frames(4);
        Assert.Equal(-800f, pages.position.x, 3);
        Assert.True(next.interactable);
        // Two more turns wrap past the last page: Page0 is back at x 0 and Page2 sits at -800.
        for (int i = 0; i < 2; i++)
        {
            help.GetComponent<Help>().OnClickNextPage();
            Scenes.Frames(8);
        }
        Assert.Equal(0f, pages.FindChild("Page0").position.x, 3);
        Assert.Equal(-800f, pages.FindChild("Page2").position.x, 3);

        MenuHelp items = Scenes.Find<MenuHelp>("Move");
        GameObject target = new GameObject("MovePage");
        // A toggle that is on opens its target, sets the help title to its name and grows its
        // layout to 245 by 70; off hides the target and returns to 210 by 50.
        items.GetComponent<Toggle>().isOn = true;
        items.OnClickBtn(target.transform);
        LayoutElement size = items.GetComponent<LayoutElement>();
        Assert.True(target.activeSelf && help.transform.FindChild("Tittle").GetComponent<Text>().text == "Move");
        Assert.Equal(new[] { 245f, 70f }, new[] { size.minWidth, size.minHeight });
        items.GetComponent<Toggle>().isOn = false;
        items.OnClickBtn(target.transform);
        Assert.False(target.activeSelf);
        Assert.Equal(new[] { 210f, 50f }, new[] { size.minWidth, size.minHeight });

        AnimationInSetting tabs = Scenes.Find<AnimationInSetting>();
        // A tab page opens by growing its y scale from 0 to 1 over about 7 frames, while its
        // button grows to 1.2 and the other tab's button returns to 1.
        Assert.Equal(0f, tabs.Shake.transform.localScale.y);
        tabs.ClickShake();
        Scenes.Frames(4);
        Assert.True(!tabs.Music.activeSelf && tabs.Shake.activeSelf);
        Assert.InRange(tabs.Shake.transform.localScale.y, 0.1f, 0.9f);
        Scenes.Frames(3);
        Assert.Equal(1f, tabs.Shake.transform.localScale.y, 3);
        Assert.Equal(1.2f, tabs.BtnShake.transform.localScale.x, 3);
        Assert.Equal(1f, tabs.BtnMusic.transform.localScale.x, 3);
        tabs.ClickMusic();
        Scenes.Frames(7);
        Assert.True(tabs.Music.activeSelf && !tabs.Shake.activeSelf);
        Assert.Equal(new[] { 1f, 0f }, new[] { tabs.Music.transform.localScale.y, tabs.Shake.transform.localScale.y });
        Assert.Equal(1.2f, tabs.BtnMusic.transform.localScale.x, 3);
        Assert.Empty(EngineHost.Exceptions);
    }

    static T Setting<T>() where T : Component
    {
        return GameObject.Find("SettingPop").GetComponent<T>();
    }

    /// <summary>
    /// The Rigidbody2D is needed because the physics step checks triggers only for colliders on an
    /// object with a body.
    /// </summary>
    static void HitBaseOfLevel1()
    {
        Scenes.PlayLevel(1);
        Scenes.Frames(3);
        GameObject bullet = new GameObject("Bullet");
        bullet.tag = "Bullet";
        bullet.transform.position = GameObject.Find("Base").transform.position;
        bullet.AddComponent<Rigidbody2D>();
        bullet.Add<BoxCollider2D>("size", new Vector2(0.1f, 0.1f), "isTrigger", true);
        Scenes.Frames(2);
    }

    [Fact]
    public void SettingsAreKeptForTheNextRunAndTheBaseVibratesOnlyWhenOn()
    {
        Game.Home();
        BtnSoundMusic buttons = Setting<BtnSoundMusic>();
        // Sound off mutes the mixer and shows sprite 20, and music off mutes the playlists and
        // clears EnableMusic.
        buttons.OnClickButtonSound();
        Assert.True(MasterAudio.MixerMuted && buttons.btSound.spriteId == 20);
        SetParameterOfSettingMusic music = Setting<SetParameterOfSettingMusic>();
        music.music.isOn = false;
        music.ClickMusic();
        Assert.True(MasterAudio.PlaylistsMuted && !GameData.Instate.EnableMusic);
        music.ChangeJoyStick();
        Assert.Equal(1, GameData.Instate.Joystick);
        Setting<SetVibration>().vibration.isOn = true;
        Setting<SetVibration>().ClickVibration();
        ChoiseSize size = Setting<ChoiseSize>();
        // From Medium, two steps back reach Large, so the size choice wraps.
        size.ClickBack(1);
        Assert.True(size.Medium.activeSelf && !size.Small.activeSelf && size.Image2.transform.localScale.x == 1.1f);
        size.ClickBack(-1);
        size.ClickBack(-1);
        Assert.True(size.Large.activeSelf && !size.Medium.activeSelf && size.Image1.transform.localScale.x == 1.3f);
        // The slider value becomes Image2's alpha and is kept as Translucent.
        size.slider.value = 0.4f;
        size.SliderTransence();
        Assert.Equal(0.4f, size.Image2.GetComponent<Image>().color.a);
        SaveNamePlayer name = Setting<SaveNamePlayer>();
        GameObject popup = name.transform.FindChild("PopupName").gameObject;
        Assert.True(popup.activeSelf);
        // Before a first name is typed, OK leaves the popup open and sets no IsFirst; a typed name
        // closes it and fills GetName and NameLabel.
        name.SetNameFirst();
        name.ClickOk();
        Assert.True(popup.activeSelf && !PlayerPrefs.HasKey("IsFirst"));
        Scenes.Find<Text>("FirstName").text = "Ann";
        name.SetNameFirst();
        name.ClickOk();
        Assert.False(popup.activeSelf);
        Assert.Equal("Ann Ann", Scenes.Find<Text>("GetName").text + " " + Scenes.Find<Text>("NameLabel").text);
        Scenes.Find<Text>("Name").text = "Bob";
        name.SetName();
        // Even with Guest sent as the host, NamePlayer1 shows the player's own saved name.
        EventHandler.Instance.ConnectedToHost.Send("Guest");
        Assert.Equal("Bob Bob Bob", Scenes.Find<Text>("GetName").text + " " + Scenes.Find<Text>("NameLabel").text + " " + Scenes.Find<Text>("NamePlayer1").text);

        // Unmuting by hand first shows that the reload itself restores the saved mutes, toggles,
        // joystick, vibration, translucency and name.
        MasterAudio.MixerMuted = MasterAudio.PlaylistsMuted = false;
        Scenes.Load("HomeScreen");
        music = Setting<SetParameterOfSettingMusic>();
        Assert.True(MasterAudio.MixerMuted && MasterAudio.PlaylistsMuted && !music.music.isOn && !music.sound.isOn);
        Assert.Equal(new[] { 20, 19 }, new[] { Setting<BtnSoundMusic>().btSound.spriteId, Setting<BtnSoundMusic>().btMusic.spriteId });
        Assert.Equal("Use Joystick", music.txtJoystick.text);
        Assert.True(Setting<SetVibration>().vibration.isOn);
        Assert.Equal(0.4f, GameData.Instate.Translucent);
        Assert.Equal(1, PlayerPrefs.GetInt("IsFirst"));
        Assert.False(Setting<SaveNamePlayer>().transform.FindChild("PopupName").gameObject.activeSelf);
        Assert.Equal("Bob Bob", Scenes.Find<Text>("GetName").text + " " + Scenes.Find<Text>("NameLabel").text);

        int vibrations = Vibration.Count;
        // The axis held left carries into play and moves the player left during the level.
        CnControls.CnInputManager.SetAxis("Horizontal", -1f);
        HitBaseOfLevel1();
        Assert.True(Scenes.Find<PlayerController>().transform.position.x < -0.2f);
        // Each base hit vibrates once while vibration is on; with it off the count stays, and the
        // hit base ends with its collider disabled.
        Assert.Equal(vibrations + 1, Vibration.Count);
        EventHandler.Instance.BackToMenu.Send();
        Scenes.Until(() => Scenes.Find<SetVibration>() != null);
        Setting<SetVibration>().vibration.isOn = false;
        Setting<SetVibration>().ClickVibration();
        HitBaseOfLevel1();
        Assert.Equal(vibrations + 1, Vibration.Count);
        Assert.False(Scenes.Find<BaseScript>().GetComponent<BoxCollider2D>().enabled);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void ShopBuysWithEnoughCoinsTheCarouselSlidesAndAVideoPaysOnce()
    {
        Game.Home();
        BtnFooterHomeScreen menu = Scenes.Find<BtnFooterHomeScreen>();
        menu.OnClickShop();
        menu.OnClickBackOfShop();
        Scenes.Frames(1);
        Assert.False(Active("ShopBG"));
        menu.OnClickShop();
        // The first video pays 100 coins, shown on the Coin label; the second pays nothing, and
        // the third pays another 100.
        menu.ShowRewardBasedVideo();
        Scenes.Frames(10);
        Assert.Equal("100", Scenes.Find<Text>("Coin").text);
        menu.ShowRewardBasedVideo();
        Scenes.Frames(10);
        Assert.Equal(100, GameData.Instate.Coin);
        menu.ShowRewardBasedVideo();
        Scenes.Frames(10);
        Assert.Equal(200, GameData.Instate.Coin);

        // Buying in this order spends 150 of the 200 coins on a bomb and armor and leaves 50,
        // which buys neither Strong nor Stun.
        foreach (string item in new[] { "Bomb", "Armor", "Strong", "Stun" })
        {
            Scenes.Find<BuyItems>(item).ClickBuyItem();
        }
        Assert.Equal(new[] { 1, 1, 0, 0, 50 }, new[] { GameData.Instate.Bomb, GameData.Instate.Armor, GameData.Instate.Strong, GameData.Instate.Stun, GameData.Instate.Coin });
        string[] labels = { "Coin", "ArmorCount", "BombCount", "StrongCount", "StunCount" };
        Assert.Equal(new[] { "50", "x 1", "x 1", "x 0", "x 0" }, labels.Select(l => Scenes.Find<Text>(l).text));

        ManagerMoveShop shop = Scenes.Find<ManagerMoveShop>();
        Transform list = shop.ListItemShop.transform;
        Func<float[]> items = () => shop.ItemsArray.Select(i => (float)Math.Round(i.transform.position.x, 3)).ToArray();
        Assert.Equal(new[] { 0f, 100f, 200f, -100f }, items());
        shop.ClickNext();
        Scenes.Frames(6);
        Assert.InRange(list.localPosition.x, -289f, -1f);
        Scenes.Frames(10);
        Assert.Equal(-290f, list.localPosition.x, 3);
        // Shifting by -290 gives -290, -190, -90 and -390; the two below the range move 400 to the
        // right, one cycle of four items 100 apart, giving 110 and 10.
        Assert.Equal(new[] { 110f, -190f, -90f, 10f }, items());
        shop.ClickPrevious();
        Scenes.Frames(16);
        Assert.Equal(new[] { 0f, 100f, 200f, -100f }, items());

        // After a slide, an item beyond the range on the left wraps round to the right.
        shop.ItemsArray[3].transform.localPosition = new Vector3(-300f, 0f, 0f);
        // Update alone applies the wrap: -300 plus 400 gives 100, and indexMin ends at 0.
        new SlidedState(shop).Update();
        Assert.Equal(100f, shop.ItemsArray[3].transform.localPosition.x, 3);
        Assert.Equal(0, shop.indexMin);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void RateOpensTheStoreOnPhonesOnlyAndMoreOpensADeveloperPageFromTheCache()
    {
        Game.Home();
        RateStar rate = Scenes.Find<RateStar>();
        BtnFooterHomeScreen menu = Scenes.Find<BtnFooterHomeScreen>();
        MenuManagerFooter footer = Scenes.Find<MenuManagerFooter>();
        // On the desktop platform, rating stores IsRated and hides the popup but opens no URL.
        footer.OnClickButton(rate.GetComponent<Animator>());
        rate.OnClickRate();
        menu.Rate();
        Scenes.Frames(1);
        Assert.Equal(1, PlayerPrefs.GetInt("IsRated"));
        Assert.True(rate.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Hide"));
        Assert.Empty(EngineHost.OpenedUrls);
        try
        {
            // Each phone pass opens a store link twice, once from OnClickRate and once from the
            // footer's Rate: Play twice for Android, and two different App Store links for iPhone.
            foreach (RuntimePlatform phone in new[] { RuntimePlatform.Android, RuntimePlatform.IPhonePlayer })
            {
                Application.platform = phone;
                footer.OnClickButton(rate.GetComponent<Animator>());
                rate.OnClickRate();
                menu.Rate();
            }
        }
        finally
        {
            Application.platform = RuntimePlatform.LinuxPlayer;
        }
        string play = "https://play.google.com/store/apps/details?id=com.example.game";
        Assert.Equal(new[] { play, play, "https://itunes.apple.com/us/app/idYOUR_APPLE_APP_ID", "https://itunes.apple.com/app/id000000000?mt=8" }, EngineHost.OpenedUrls);

        EngineHost.OpenedUrls.Clear();
        string cache = Application.persistentDataPath + "Server.json";
        // With no cache file, More logs an error and opens nothing but still records timeSystem;
        // with a cached package list, it opens exactly one developer page.
        Assert.Contains("ERROR: ", Logged(menu.More, "ERROR: "));
        Assert.True(PlayerPrefs.HasKey("timeSystem") && !File.Exists(cache));
        Assert.Empty(EngineHost.OpenedUrls);
        File.WriteAllText(cache, "[{\"package\": \"DevA\"}, {\"package\": \"DevB\"}]");
        menu.More();
        // The test accepts either cached package as the one opened.
        Assert.Contains(Assert.Single(EngineHost.OpenedUrls), new[] { "DevA", "DevB" }.Select(id => "https://play.google.com/store/apps/developer?id=" + id));
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void NotificationsStartOnAndroidOnlyAndTheBridgeFailureIsCaught()
    {
        Game.Fresh();
        // Outside Android, InitGCM logs no [GF] line.
        Assert.DoesNotContain("[GF]", Logged(GfGCMManager.InitGCM));
        try
        {
            Application.platform = RuntimePlatform.Android;
            // On Android the home screen starts notifications, which log the proxy line and a No
            // Java VM warning, and the home screen still loads without exceptions.
            string log = Logged(Game.Home);
            Assert.Contains("[GF] Using proxy for class: com.sdktools.gcm.GCMIntentService method:run", log);
            Assert.Contains("Warning: No Java VM", log);
        }
        finally
        {
            Application.platform = RuntimePlatform.LinuxPlayer;
        }
        Assert.NotNull(Scenes.Find<BtnFooterHomeScreen>());
        Assert.Empty(EngineHost.Exceptions);
    }
}
