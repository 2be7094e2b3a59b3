/*
 * Checks the main menu, pause menu, language choice, help tips, chat, intro and stage start-up by
 * building each in a scene and driving it through its public methods, key presses and host time.
 * Menu and PauseMenu build the two menus with their sound sprites and hidden panels. AssertSound
 * checks the sound icon, the listener volume and the saved Music flag together. Where a scene load
 * is timed, the tests check just before and just after the moment it is expected.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Xunit.Assert;

public class MenuTests : Scene
{
    /// <summary>
    /// One 0.02 s frame lets the menu see the key press.
    /// </summary>
    static void PressEscape() { Input.PressKey(KeyCode.Escape); Host.Run(0.02f); }

    static void AssertSound(Image button, Sprite icon, int muted)
    {
        // Music saved as 1 means muted, so the volume is 1 - 1 = 0.
        Same(icon, button.sprite); Equal(1 - muted, AudioListener.volume); Equal(muted, Saved("Music"));
    }

    static MainMenu Menu()
    {
        Make<Camera>().tag = "MainCamera";
        var menu = Add<MainMenu>(Make<Animator>());
        menu.sound = Make<Image>(); menu.sound_on = new Sprite(); menu.sound_off = new Sprite();
        menu.cont = Obj();
        // Three panels, all hidden, for the menu to switch between.
        for (int i = 0; i < 3; i++) menu.panel[i] = Hidden(Obj());
        return menu;
    }

    static MenuScript PauseMenu()
    {
        var menu = Make<MenuScript>();
        menu.sound = Make<Image>(); menu.sound_on = new Sprite(); menu.sound_off = new Sprite();
        // Stage2 is the scene that Repeat reloads.
        menu.panel = Hidden(Obj()); menu.scene = "Stage2";
        Host.Run(0.1f);
        return menu;
    }

    [Fact]
    public void NewGameAsWomanSavesAndLoadsIntro()
    {
        var menu = Menu(); Host.Run(2.1f);
        // With no Continue saved, the continue button is hidden once the menu has started.
        False(Shown(menu.cont));
        menu.NewGame();
        menu.Woman();
        menu.NewStart();
        // Woman saves Color 1, and the new start sets Continue and Stage to 1.
        Equal(new[] { 1, 1, 1 }, new[] { Saved("Continue"), Saved("Color"), Saved("Stage") });
        Host.Run(1.9f);
        Equal("", Loaded);
        Host.Run(0.2f);
        // The intro scene loads about two seconds after NewStart: not at 1.9 s, but by 2.1 s.
        Equal("Start", Loaded);
    }

    [Fact]
    public void BackEscapeWalkPanelsContinueStoreExit()
    {
        Save("Continue", 1); Save("Stage", 3); Application.platform = RuntimePlatform.Android;
        var menu = Menu(); Host.Run(2.1f);
        True(Shown(menu.cont));
        menu.NewGame();
        menu.Man();
        PressEscape();
        // On Android, Escape goes back from the character panel to the second panel, and Back then
        // returns to the first.
        Equal(new[] { false, true, false }, System.Array.ConvertAll(menu.panel, Shown));
        menu.Back();
        Equal(new[] { true, false, false }, System.Array.ConvertAll(menu.panel, Shown));
        menu.Valuation();
        menu.Exit();
        // Valuation opens a store link, and Exit asks the app to quit.
        Contains("store", Application.openedURL); True(Application.quitRequested);
        menu.Continue(); Host.Run(2.1f);
        // Continue loads the saved stage, 3.
        Equal("Stage3", Loaded);
    }

    [Fact]
    public void SoundFlipsSavedMusicAndBothMenusStartFromIt()
    {
        Save("Music", 1);
        var menu = Menu(); Host.Run(0.1f);
        // A saved Music value of 1 starts the main menu muted, with the off icon.
        AssertSound(menu.sound, menu.sound_off, 1);
        menu.Music();
        AssertSound(menu.sound, menu.sound_on, 0);
        var pause = PauseMenu();
        // The pause menu starts from the value the main menu has just saved.
        AssertSound(pause.sound, pause.sound_on, 0);
        pause.Music();
        AssertSound(pause.sound, pause.sound_off, 1);
    }

    [Fact]
    public void PauseStopsTimeAndSoundResumes()
    {
        var menu = PauseMenu();
        menu.Pause(0);
        // Pausing sets the time scale to 0 and pauses the listener; Pause(1) undoes both.
        Equal(0, Time.timeScale); True(AudioListener.pause);
        menu.Pause(1);
        Equal(1, Time.timeScale); False(AudioListener.pause);
    }

    [Fact]
    public void AndroidEscapeTogglesPausePanel()
    {
        var menu = PauseMenu();
        PressEscape();
        // Off Android, Escape leaves the pause panel hidden.
        False(Shown(menu.panel));
        Application.platform = RuntimePlatform.Android;
        PressEscape();
        // On Android each Escape toggles the panel, and time is paused while the panel is shown.
        True(Shown(menu.panel)); Equal(0, Time.timeScale);
        PressEscape();
        False(Shown(menu.panel)); Equal(1, Time.timeScale);
    }

    [Fact]
    public void ReloadsRunTimeContinueToSavedStageClose()
    {
        Save("Stage", 4);
        string[] scenes = { "Menu", "Stage2", "Stage4", "Stage4" };
        for (int i = 0; i < 4; i++)
        {
            // Each round builds a fresh pause menu, pauses it and leaves by a different route; the
            // time scale must be back to 1 except after Continue.
            var menu = PauseMenu();
            menu.Pause(0);
            if (i == 0) menu.LoadLevel("Menu");
            // Repeat reloads the menu's own scene, Stage2, and saves Repeat as 1.
            if (i == 1) menu.Repeat(1);
            // Continue goes to the saved Stage, 4.
            if (i == 2) menu.Continue();
            // Close is checked through the quit request after the loop; its expected scene stays
            // Stage4, the same as after Continue.
            if (i == 3) menu.Close();
            if (i != 2) Equal(1, Time.timeScale); // Continue leaves the clock paused.
            Host.Run(0.02f);
            Equal(scenes[i], Loaded);
        }
        Equal(1, Saved("Repeat")); True(Application.quitRequested);
    }

    [Fact]
    public void ChosenLanguageSavedAndShown()
    {
        var select = Make<LanguageSelect>();
        var text = Add<SaveLang>(Make<Text>());
        text.txt = new[] { "road", "doroga" }; select.txt = Hidden(text.gameObject);
        Host.Run(0.1f);
        // Language(1) saves Lang 1, hides the selector and shows the text at index 1.
        select.Language(1); Host.Run(0.02f);
        Equal(1, Saved("Lang")); False(Shown(select)); Equal("doroga", Text(select.txt));
    }

    [Fact]
    public void ShopInfoInChosenLanguageOnly()
    {
        Save("Lang", 1);
        var fuel = Make<BuyFuel>();
        fuel.info = Add<SaveLang>(Make<Text>()); fuel.txtEn = "fuel"; fuel.txtRu = "toplivo";
        Host.Run(0.1f);
        fuel.Push();
        // Push reads Lang each time, so changing it between pushes switches the language.
        Equal("toplivo", Text(fuel.info.gameObject));
        Save("Lang", 0);
        fuel.Push();
        Equal("fuel", Text(fuel.info.gameObject));
    }

    [Fact]
    public void HelpTipsInTurnWrapAndHide()
    {
        Save("Help", 1); Save("Lang", 1);
        var help = Make<HelpScript>();
        help.text = Label(); help.icon = Make<Image>().gameObject; help._icon = new Sprite[2];
        help.txtEn = new[] { "a", "b" }; help.txtRu = new[] { "A", "B" };
        Host.Run(0.1f);
        // With Help 1 and Lang 1, the second Russian tip is shown.
        Equal("B", Text(help.text));
        Host.Run(2);
        Save("Lang", 0);
        help.gameObject.SetActive(true);
        // Shown again with Lang 0, it gives the first English tip and Help is back at 1, so the
        // saved index moves on by one at each showing and wraps after two tips.
        Equal("a", Text(help.text)); Equal(1, Saved("Help"));
    }

    [Fact]
    public void ChatAlternatesEndsWithButtonOrAdd()
    {
        var chat = Make<ChatScript>();
        chat.but = Obj(); chat.person = Obj(); chat.hero = Obj();
        chat.txtperson = Label(); chat.txthero = Label(); chat.first = true;
        chat.txten = new[] { "hi", "yo", "bye" }; chat.txtru = new[] { "1", "2", "3" };
        Host.Run(0.1f);
        // With first set, the hero speaks the first line.
        Equal("hi", Text(chat.txthero));
        chat.Next();
        Equal("yo", Text(chat.txtperson));
        chat.Next();
        chat.Next();
        // Lines alternate between the two speakers, and the Next after the last line shows the
        // button.
        Equal("bye", Text(chat.txthero)); True(Shown(chat.but));
        // Again in Russian, ending on the added step.
        Save("Lang", 1); chat.add = Hidden(Obj());
        chat.gameObject.SetActive(true);
        // Re-enabling restarts the chat from its first line, now in Russian.
        Equal("1", Text(chat.txtperson));
        for (int i = 0; i < 4; i++) chat.Next();
        // With add set, the chat takes one more Next than before and ends on add, with the button
        // and both speakers hidden.
        True(Shown(chat.add)); False(Shown(chat.but) || Shown(chat.hero) || Shown(chat.person));
    }

    static GameObject Fading(Component part)
    {
        // The part starts fully transparent and hidden; StartScript1 is told whether it fades a
        // Text.
        Set(part, "color", new Color());
        Add<StartScript1>(part).txt = part is Text;
        return Hidden(part.gameObject);
    }

    static StartScript2 Intro()
    {
        Make<Camera>().tag = "MainCamera";
        var intro = Add<StartScript2>(Make<AudioSource>());
        intro.animator = Add<Animator>(intro);
        for (int i = 0; i < 4; i++) intro.txt[i] = Fading(Make<Text>());
        intro.alice = Fading(Make<SpriteRenderer>());
        intro.alice1 = Hidden(Obj()); intro.whisper = Hidden(Obj()); intro.help = Hidden(Obj());
        return intro;
    }

    [Fact]
    public void IntroBeatsOnTimerRedThenStage1()
    {
        var intro = Intro();
        Host.Run(15.7f);
        // At 15.7 s the first text is mid-fade.
        InRange(intro.txt[0].GetComponent<Text>().color.a, 0.1f, 0.9f);
        Host.Run(4.5f);
        // By 20.2 s the first text is gone, and the second is shown with Alice.
        False(Shown(intro.txt[0])); True(Shown(intro.txt[1]) && Shown(intro.alice));
        Host.Run(18);
        // By 38.2 s the last beat has turned the camera background red, but nothing loads until
        // 39.2 s.
        True(Shown(intro.alice1) && Camera.main.backgroundColor.r > 0.5f); Equal("", Loaded);
        Host.Run(1);
        Equal("Stage1", Loaded);
    }

    [Fact]
    public void IntroSkipLoadsStage1()
    {
        var intro = Intro(); Host.Run(3);
        // Continue skips the rest of the intro and loads Stage1 within one frame.
        intro.Continue(); Host.Run(0.02f);
        Equal("Stage1", Loaded);
    }

    static StageScript Stage()
    {
        var stage = Make<StageScript>();
        // Both the level and the garage start hidden; the stage keeps one of them and destroys the
        // other.
        stage.level = Hidden(Obj()); stage.garage = Hidden(Obj());
        return stage;
    }

    [Fact]
    public void GarageWithManagerValuesAndNumbers()
    {
        Save("Repeat", 1); Save("Safe2", 1);
        var stage = Stage();
        var manager = Make<Manager>("man", stage.garage);
        manager._hit = new AudioClip(); manager.save = new[] { "Zone" }; manager.unit = new[] { 2 };
        manager.act = new[] { Hidden(Obj("act", stage.garage)) };
        GameObject zone = Label(), safe = Label();
        zone.AddComponent<ShowScript>()._name = "Zone"; safe.AddComponent<SafeScript>();
        Host.Run(0.1f);
        // A saved Repeat of 1 keeps the garage, destroys the level and shows the manager's act
        // objects.
        True(Shown(stage.garage) && stage.level == null && Shown(manager.act[0]));
        // The manager copies its clip to the static Manager.hit; the Zone label shows the unit
        // value 2, and the safe label shows 1.
        Same(manager._hit, Manager.hit); Equal("2", Text(zone)); Equal("1", Text(safe));
    }

    [Fact]
    public void LevelDropsOtherHerosManager()
    {
        Save("Color", 1);
        var stage = Stage();
        var heroes = new Manager[2];
        for (int i = 0; i < 2; i++)
        {
            heroes[i] = Make<Manager>("hero", stage.level);
            heroes[i].hero = true; heroes[i]._hero = i; heroes[i].act = new[] { Hidden(Obj("act", stage.level)) };
        }
        Host.Run(0.1f);
        // Without Repeat the level is kept; Color 1 destroys the hero-0 manager and keeps hero 1,
        // whose act is shown.
        True(Shown(stage.level) && stage.garage == null && heroes[0] == null);
        True(Shown(heroes[1].act[0]));
    }

    [Fact]
    public void SavePiecesFollowSavedValueLive()
    {
        Sprite[] sprites = { new Sprite(), new Sprite() };
        Image image = Make<Image>(), icon = Make<Image>();
        SpriteRenderer renderer = Make<SpriteRenderer>(), picture = Make<SpriteRenderer>();
        SaveScript imageSwitch = Add<SaveScript>(image), rendererSwitch = Add<SaveScript>(renderer), once = Make<SaveScript>();
        SaveDestFixed keptHidden = Make<SaveDestFixed>(), checkedOnce = Make<SaveDestFixed>();
        var pictureSprite = Add<SaveSprite>(picture);
        var iconSprite = Add<SaveGui>(icon);
        var position = Make<SavePosition>();
        imageSwitch.garage = imageSwitch.gui = rendererSwitch.garage = pictureSprite.always = position.fix = true;
        once.num = 1; checkedOnce.fix = false; position.dist = 2;
        pictureSprite._sprite = iconSprite._sprite = sprites; position.transform.localPosition = new Vector3(0, 5, 0);
        imageSwitch.save = rendererSwitch.save = once.save = keptHidden.save = "V";
        checkedOnce.save = pictureSprite.save = iconSprite.save = position.save = "V";
        Host.Run(0.1f);
        // V is unsaved, so the piece set for value 1 is hidden at start.
        False(Shown(once));
        // V runs through 1 and then 0, with 0.6 s each time for every piece to follow it.
        for (int value = 1; value >= 0; value--)
        {
            Save("V", value); Host.Run(0.6f);
            // Both switches are enabled only when V is 0; at either value checkedOnce stays shown
            // and keptHidden stays hidden.
            True(image.enabled == (value == 0) && renderer.enabled == (value == 0) && Shown(checkedOnce)); False(Shown(keptHidden));
            Same(sprites[value], picture.sprite); Same(sprites[value], icon.sprite);
            // Position y is 5 - 2 * V: 3 at V = 1 and 5 at V = 0.
            Equal(5 - 2 * value, position.transform.localPosition.y);
        }
    }
}
