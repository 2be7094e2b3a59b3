using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static UnityEngine.PlayerPrefs;
using static Xunit.Assert;

// Menus, sound, language and texts, intro, stage set-up.
public class MenuTests : Scene
{
	static GameObject Off(GameObject g) { g.SetActive(false); return g; }
	static bool On(GameObject g) { return g.activeSelf; }
	static GameObject T(string n = "t", GameObject p = null) { return Make<Text>(n, p).gameObject; }
	static C Add<C>(Component c) where C : Component, new() { return c.gameObject.AddComponent<C>(); }
	static void Esc() { Input.PressKey(KeyCode.Escape); Host.Run(0.02f); }
	static void Snd(Image i, Sprite s, int music) { Same(s, i.sprite); Equal(1 - music, AudioListener.volume); Equal(music, GetInt("Music")); }
	static void Panels(MainMenu m, params bool[] on) { Equal(on, System.Array.ConvertAll(m.panel, On)); }

	static MainMenu Menu()
	{
		Make<Camera>().tag = "MainCamera";
		MainMenu m = Add<MainMenu>(Make<Animator>());
		m.sound = Make<Image>(); m.sound_on = new Sprite(); m.sound_off = new Sprite(); m.cont = Obj();
		for (int i = 0; i < 3; i++) m.panel[i] = Off(Obj());
		return m;
	}

	static MenuScript Pm()
	{
		MenuScript s = Make<MenuScript>();
		s.sound = Make<Image>(); s.sound_on = new Sprite(); s.sound_off = new Sprite(); s.panel = Off(Obj()); s.scene = "Stage2";
		Host.Run(0.1f);
		return s;
	}

	[Fact] public void NewGameAsWomanSavesAndLoadsIntro()
	{
		MainMenu m = Menu();
		Host.Run(2.1f);
		Panels(m, true, false, false); False(On(m.cont));
		m.NewGame(); m.Woman(); m.NewStart();
		Equal(new[] { 1, 1, 1 }, new[] { GetInt("Continue"), GetInt("Color"), GetInt("Stage") });
		Host.Run(1.9f); Equal("", Loaded);
		Host.Run(0.2f); Equal("Start", Loaded);
	}

	[Fact] public void BackEscapeWalkPanelsManColor0ContinueStoreExit()
	{
		SetInt("Color", 1); Application.platform = RuntimePlatform.Android;
		MainMenu m = Menu();
		Host.Run(2.1f);
		m.NewGame(); m.Man(); Panels(m, false, false, true);
		Esc(); Panels(m, false, true, false);
		m.Back(); Panels(m, true, false, false);
		m.NewGame(); m.Man(); m.NewStart();
		Equal(new[] { 1, 0, 1 }, new[] { GetInt("Continue"), GetInt("Color"), GetInt("Stage") });
		SetInt("Stage", 3); Host.Run(2.1f);
		m = Menu(); Host.Run(0.1f);
		True(On(m.cont)); Equal(1, GetInt("Repeat"));
		m.Valuation(); m.Exit();
		Contains("store", Application.openedURL); True(Application.quitRequested);
		m.Continue(); Host.Run(2.1f); Equal("Stage3", Loaded);
	}

	[Fact] public void SoundFlipsSavedMusicAndBothMenusStartFromIt()
	{
		SetInt("Music", 1);
		MainMenu m = Menu();
		Host.Run(0.1f); Snd(m.sound, m.sound_off, 1);
		m.Music(); Snd(m.sound, m.sound_on, 0);
		MenuScript s = Pm(); Snd(s.sound, s.sound_on, 0);
		s.Music(); Snd(s.sound, s.sound_off, 1);
	}

	[Fact] public void PauseStopsTimeAndSoundResumes()
	{
		MenuScript s = Pm();
		s.Pause(0); Equal(0, Time.timeScale); True(AudioListener.pause);
		s.Pause(1); Equal(1, Time.timeScale); False(AudioListener.pause);
	}

	[Fact] public void AndroidEscapeTogglesPausePanel()
	{
		MenuScript s = Pm();
		Esc(); False(On(s.panel));
		Application.platform = RuntimePlatform.Android;
		Esc(); True(On(s.panel)); Equal(0, Time.timeScale);
		Esc(); False(On(s.panel)); Equal(1, Time.timeScale);
	}

	[Fact] public void ReloadsRunTimeContinueToSavedStageClose()
	{
		SetInt("Stage", 4);
		string[] want = { "Menu", "Stage2", "Stage4", "Stage4" };
		for (int i = 0; i < 4; i++)
		{
			MenuScript s = Pm();
			s.Pause(0);
			if (i == 0) s.LoadLevel("Menu"); else if (i == 1) s.Repeat(1); else if (i == 2) s.Continue(); else s.Close();
			if (i != 2) Equal(1, Time.timeScale);
			Host.Run(0.02f); Equal(want[i], Loaded);
		}
		Equal(1, GetInt("Repeat")); True(Application.quitRequested);
	}

	[Fact] public void ChosenLanguageSavedAndShown()
	{
		LanguageSelect l = Make<LanguageSelect>();
		SaveLang t = Add<SaveLang>(Make<Text>());
		t.txt = new[] { "road", "doroga" }; l.txt = Off(t.gameObject);
		Host.Run(0.1f);
		l.Language(1); Host.Run(0.02f);
		Equal(1, GetInt("Lang")); False(On(l.gameObject)); Equal("doroga", Text(l.txt));
	}

	[Fact] public void ShopInfoInChosenLanguageOnly()
	{
		SetInt("Lang", 1);
		BuyFuel f = Make<BuyFuel>();
		f.info = Add<SaveLang>(Make<Text>()); f.txtEn = "fuel"; f.txtRu = "toplivo";
		Host.Run(0.1f);
		f.Push(); Equal("toplivo", Text(f.info.gameObject));
		SetInt("Lang", 0);
		f.Push(); Equal("fuel", Text(f.info.gameObject));
	}

	[Fact] public void HelpTipsInTurnWrapAndHide()
	{
		SetInt("Help", 1); SetInt("Lang", 1);
		HelpScript h = Make<HelpScript>();
		h.text = T(); h.icon = Make<Image>().gameObject;
		h._icon = new[] { new Sprite(), new Sprite() }; h.txtEn = new[] { "a", "b" }; h.txtRu = new[] { "A", "B" };
		Host.Run(0.1f);
		Equal("B", Text(h.text)); Same(h._icon[1], h.icon.GetComponent<Image>().sprite);
		Host.Run(2); False(On(h.gameObject));
		SetInt("Lang", 0);
		h.gameObject.SetActive(true); Equal("a", Text(h.text)); Equal(1, GetInt("Help"));
	}

	[Fact] public void ChatAlternatesEndsWithButtonOrAdd()
	{
		ChatScript c = Make<ChatScript>();
		c.but = Obj(); c.person = Obj(); c.hero = Obj(); c.txtperson = T(); c.txthero = T(); c.first = true;
		c.txten = new[] { "hi", "yo", "bye" }; c.txtru = new[] { "1", "2", "3" };
		Host.Run(0.1f);
		False(On(c.but) || On(c.person)); Equal("hi", Text(c.txthero));
		c.Next(); True(On(c.person)); False(On(c.hero)); Equal("yo", Text(c.txtperson));
		c.Next(); c.Next(); Equal("bye", Text(c.txthero)); True(On(c.but)); False(On(c.gameObject));
		SetInt("Lang", 1);
		c.add = Off(Obj());
		c.gameObject.SetActive(true); Equal("1", Text(c.txtperson));
		for (int i = 0; i < 4; i++) c.Next();
		True(On(c.add)); False(On(c.but) || On(c.hero) || On(c.person));
	}

	static StartScript2 Intro()
	{
		Make<Camera>().tag = "MainCamera";
		StartScript2 s = Add<StartScript2>(Make<AudioSource>());
		s.animator = Add<Animator>(s);
		for (int i = 0; i < 4; i++) { Text t = Make<Text>(); t.color = new Color(); Add<StartScript1>(t).txt = true; s.txt[i] = Off(t.gameObject); }
		SpriteRenderer a = Make<SpriteRenderer>(); a.color = new Color(); Add<StartScript1>(a);
		s.alice = Off(a.gameObject); s.alice1 = Off(Obj()); s.whisper = Off(Obj()); s.help = Off(Obj());
		return s;
	}

	[Fact] public void IntroBeatsOnTimerRedThenStage1()
	{
		StartScript2 s = Intro();
		AudioSource music = s.GetComponent<AudioSource>();
		Host.Run(10.1f); True(s.animator.GetBool("one") && s.animator.GetBool("two") && On(s.whisper));
		Host.Run(5.6f); InRange(s.txt[0].GetComponent<Text>().color.a, 0.1f, 0.9f);
		Host.Run(4.5f); False(On(s.txt[0]) || music.enabled); True(On(s.txt[1]) && On(s.alice) && music.volume < 0.05f);
		Host.Run(3.3f); False(On(s.alice));
		Host.Run(1.7f); Equal(new Vector3(4, -1.2f, 0), s.alice.transform.position);
		Host.Run(13); True(On(s.alice1) && Camera.main.backgroundColor.r > 0.5f); Equal("", Loaded);
		Host.Run(1); Equal("Stage1", Loaded);
	}

	[Fact] public void IntroSkipLoadsStage1()
	{
		StartScript2 s = Intro();
		Host.Run(3);
		s.Continue(); True(On(s.help));
		Host.Run(0.02f); Equal("Stage1", Loaded);
	}

	static StageScript Stage()
	{
		StageScript st = Make<StageScript>();
		st.level = Off(Obj()); st.garage = Off(Obj());
		return st;
	}

	[Fact] public void GarageWithManagerValuesAndNumbers()
	{
		SetInt("Repeat", 1); SetInt("Safe2", 1);
		StageScript st = Stage();
		Manager m = Make<Manager>("man", st.garage);
		m._hit = new AudioClip(); m.save = new[] { "Zone" }; m.unit = new[] { 2 }; m.act = new[] { Off(Obj("act", st.garage)) };
		GameObject show = T("show", st.garage), safe = T("safe", st.garage);
		show.AddComponent<ShowScript>()._name = "Zone"; safe.AddComponent<SafeScript>();
		Host.Run(0.1f);
		True(On(st.garage) && st.level == null && On(m.act[0])); Same(m._hit, Manager.hit);
		Equal("2", Text(show)); Equal("1", Text(safe));
		SetInt("Zone", 5); Host.Run(0.5f); Equal("5", Text(show));
	}

	[Fact] public void LevelDropsOtherHerosManager()
	{
		SetInt("Color", 1);
		StageScript st = Stage();
		Manager[] m = new Manager[2];
		for (int i = 0; i < 2; i++) { m[i] = Make<Manager>("hero", st.level); m[i].hero = true; m[i]._hero = i; m[i].act = new[] { Off(Obj("act", st.level)) }; }
		Host.Run(0.1f);
		True(On(st.level) && st.garage == null && m[0] == null); False(On(m[0].act[0])); True(On(m[1].act[0]));
	}

	[Fact] public void SavePiecesFollowSavedValueLive()
	{
		Sprite[] sp = { new Sprite(), new Sprite() };
		Image img = Make<Image>(), ig = Make<Image>();
		SpriteRenderer ren = Make<SpriteRenderer>(), sr = Make<SpriteRenderer>();
		SaveScript gui = Add<SaveScript>(img), sren = Add<SaveScript>(ren), once = Make<SaveScript>();
		SaveDestFixed fix = Make<SaveDestFixed>(), one = Make<SaveDestFixed>();
		SaveSprite ss = Add<SaveSprite>(sr);
		SaveGui sg = Add<SaveGui>(ig);
		SavePosition pos = Make<SavePosition>();
		gui.garage = gui.gui = sren.garage = ss.always = pos.fix = true; once.num = 1; one.fix = false; pos.dist = 2;
		ss._sprite = sg._sprite = sp; pos.transform.localPosition = new Vector3(0, 5, 0);
		foreach (Component c in new Component[] { gui, sren, once, fix, one, ss, sg, pos }) Set(c, "save", "V");
		Host.Run(0.1f);
		False(On(once.gameObject));
		for (int v = 1; v >= 0; v--)
		{
			SetInt("V", v); Host.Run(0.6f);
			True(img.enabled == (v == 0) && ren.enabled == (v == 0) && On(one.gameObject)); False(On(fix.gameObject));
			Same(sp[v], sr.sprite); Same(sp[v], ig.sprite); Equal(5 - 2 * v, pos.transform.localPosition.y);
		}
	}
}
