using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GarageTests : Scene
{
    // A shop item with its lids, a cost of 50 and its place in line.
    static T Item<T>(int num, params string[] lids) where T : Component, new()
    {
        T t = Make<T>();
        foreach (string f in lids) Set(t, f, Obj(f));
        Set(t, "price", -50);
        if (num > 0) Set(t, "num", num);
        if (t is BuyPart || t is BuyFuel) return t;
        GameObject e = Obj("error");
        e.SetActive(false);
        Get<GameObject[]>(t, "error")[1] = e;
        return t;
    }

    static BuyPart Part(int part, bool first) { BuyPart p = Item<BuyPart>(3, "close", "_part"); p.part = part; p.first = first; return p; }
    static BuyWeapon Gun(int num) { BuyWeapon w = Item<BuyWeapon>(num, "close", "not", "_price"); w.part = 2; return w; }
    static BuyDress Dress(int num) { BuyDress d = Item<BuyDress>(num, "close", "not", "_price"); d.armor = 25; return d; }
    static void Saves(string keys, params int[] want) { Assert.Equal(want, System.Array.ConvertAll(keys.Split(' '), PlayerPrefs.GetInt)); }
    static void Point(bool held, float x) { Input.SetMouse(held, new Vector3(x, 0, 0)); Host.Run(1 / 60f); }

    [Fact]
    public void BuyingAPartAndFuelPaysFromScoreSavesAndFits()
    {
        PlayerPrefs.SetInt("Score", 500);
        BuyPart part = Part(2, false);
        BuyFuel fuel = Item<BuyFuel>(0, "close");
        Host.Run(0.1f);
        Assert.False(part._part.activeSelf);
        part.Select();
        fuel.Select();
        Saves("Score BuyPart2 SetPart2 Fuel", 400, 1, 3, 10);
        Assert.True(part._part.activeSelf && !part.close.activeSelf && fuel.close.activeSelf);
    }

    [Fact]
    public void PartIsPaidOnceThenTogglesAndStartingPartOnlyToggles()
    {
        PlayerPrefs.SetInt("Score", 500);
        PlayerPrefs.SetInt("BuyPart4", 1);
        PlayerPrefs.SetInt("SetPart1", 3);
        BuyPart part = Part(2, false), had = Part(4, false), start = Part(1, true);
        Host.Run(0.1f);
        Assert.False(had.close.activeSelf || had._part.activeSelf);
        Assert.True(start._part.activeSelf);
        part.Select();
        part.Select();
        Saves("SetPart2", 0);
        Assert.False(part._part.activeSelf);
        part.Select();
        had.Select();
        start.Select();
        Saves("Score SetPart2 SetPart4 SetPart1", 450, 3, 3, 0);
        Assert.True(part._part.activeSelf && had._part.activeSelf && !start._part.activeSelf && start.close.activeSelf);
    }

    [Fact]
    public void FuelAddsTenUpToItsMaximumAndTheLidClosesWhenFull()
    {
        PlayerPrefs.SetInt("Fuel", 90);
        BuyFuel fuel = Item<BuyFuel>(0, "close"), full = Item<BuyFuel>(0, "close");
        full.maxfuel = 90;
        Host.Run(0.1f);
        Assert.False(full.close.activeSelf);
        fuel.Select();
        Assert.True(fuel.close.activeSelf);
        fuel.Select();
        fuel.Select();
        Saves("Fuel Score", 110, -100);
        Assert.False(fuel.close.activeSelf);
    }

    [Fact]
    public void PressingAnItemShowsItsDetailsAndClosesTheOpenSelectPanel()
    {
        GameObject open = Obj("open"), opt = Obj("opt"), optD = Obj("optD");
        open.tag = opt.tag = optD.tag = "Select";
        opt.SetActive(false);
        optD.SetActive(false);
        GameObject info = Make<Text>("info").gameObject;
        BuyPart part = Part(2, false);
        BuyFuel fuel = Item<BuyFuel>(0, "close");
        part.info = fuel.info = info.AddComponent<SaveLang>();
        part.txtEn = "Hood";
        fuel.txtEn = "Fuel";
        BuyWeapon gun = Gun(1);
        gun.opt = opt;
        gun.info = new[] { Make<Image>().gameObject, Make<Image>().gameObject, Make<Text>().gameObject };
        gun.icon = new[] { new Sprite(), new Sprite() };
        gun.bullet = "30";
        BuyDress dress = Dress(2);
        dress.opt = optD;
        dress.info = Make<Text>().gameObject;
        Host.Run(0.1f);
        part.Push();
        Assert.True(!open.activeSelf && Text(info) == "Hood");
        gun.Push();
        Assert.True(opt.activeSelf && gun.info[1].GetComponent<Image>().sprite == gun.icon[1]);
        Assert.Equal("30", Text(gun.info[2]));
        dress.Push();
        Assert.True(!opt.activeSelf && Text(dress.info) == "50");
        fuel.Push();
        Assert.True(!optD.activeSelf && Text(info) == "Fuel");
    }

    [Fact]
    public void BuyingTheNextWeaponAndOutfitPaysFromUnitAndChoosesThem()
    {
        PlayerPrefs.SetInt("Unit", 300);
        BuyWeapon gun = Gun(1);
        BuyDress dress = Dress(1);
        Host.Run(0.1f);
        Assert.True(gun._price.activeSelf && !gun.not.activeSelf);
        gun.Select();
        Saves("Unit", 250);
        dress.Select();
        Saves("Unit BuyWeapon2 Weapon2 BuyDress Dress Armor", 200, 1, 1, 1, 1, 25);
        Assert.False(gun.close.activeSelf || dress.close.activeSelf);
    }

    [Fact]
    public void BoughtIsChosenAgainFurtherShowsErrorAndLidsFollowWhatIsBought()
    {
        PlayerPrefs.SetInt("BuyWeapon2", 2);
        PlayerPrefs.SetInt("BuyDress", 2);
        BuyWeapon had = Gun(1), next = Gun(3), far = Gun(4);
        BuyDress worn = Dress(1), far2 = Dress(4);
        Host.Run(0.1f);
        Assert.False(had.close.activeSelf || worn.close.activeSelf);
        Assert.True(far.not.activeSelf && far.close.activeSelf && far2.not.activeSelf && !far._price.activeSelf && !far2._price.activeSelf);
        had.Select();
        worn.Select();
        far.Select();
        far2.Select();
        Saves("Unit Weapon2 Dress Armor", 0, 1, 1, 25);
        Assert.True(far.error[1].activeSelf && far2.error[1].activeSelf);
        next.Select();
        Saves("BuyWeapon2", 3);
        Host.Run(0.5f);
        Assert.True(far._price.activeSelf && !far.not.activeSelf);
    }

    [Fact]
    public void SidePanelSlidesWithASoundAndEndingPanelFadesInThenGoesToMenu()
    {
        Panel side = Make<Panel>("side");
        Animator slide = side.gameObject.AddComponent<Animator>();
        AudioSource sound = side.gameObject.AddComponent<AudioSource>();
        Image end = Make<Image>("end");
        end.color = new Color(0, 0, 0, 0);
        end.gameObject.AddComponent<BackPanel>();
        Host.Run(0.1f);
        side.Set();
        Assert.True(slide.GetBool("panel") && sound.isPlaying);
        sound.isPlaying = false;
        side.Set();
        Assert.True(!slide.GetBool("panel") && sound.isPlaying);
        Host.Run(2.5f);
        Assert.InRange(end.color.a, 0.4f, 0.6f);
        Host.Run(6f);
        Assert.True(end.color.a > 0.98f && Loaded == "");
        Host.Run(1f);
        Assert.Equal("Menu", Loaded);
    }

    [Fact]
    public void StripBlocksPastFiftyPixelsCoastsAndEasesBackInsideItsBounds()
    {
        ScrollPanel strip = Make<ScrollPanel>("strip");
        strip.block = Obj("block");
        strip.distance2 = -10;
        float X() { return strip.transform.position.x; }
        Host.Run(0.1f);
        Point(true, 500);
        Point(true, 460);
        Assert.False(strip.block.activeSelf);
        Point(true, 400);
        Assert.True(strip.block.activeSelf);
        Point(false, 400);
        Assert.False(strip.block.activeSelf);
        Assert.Equal(-3.2f, X(), 3);
        Host.Run(2f);
        Assert.InRange(X(), -10f, -9.5f);
        Point(true, 400);
        Point(true, 1000);
        Point(false, 1000);
        Assert.True(X() > 1);
        Host.Run(2f);
        Assert.InRange(X(), -0.5f, 0f);
    }
}
