/*
 * Exercises the garage shop items and the garage's side, ending and scrolling panels by building
 * them in a scene, running the host for set times and checking saved values and which objects are
 * shown. Helpers build each item kind on top of ShopItem, which gives every item the same price
 * and the named objects it switches. Parts and fuel are paid from the saved Score, weapons and
 * outfits from the saved Unit. AssertSaved compares several saved keys in one call. Every test
 * runs the host briefly before it selects, pushes or drags anything.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Xunit.Assert;

public class GarageTests : Scene
{
    // A shop item costing 50, with the named objects it switches and, when number > 0, its number.
    static T ShopItem<T>(int number, params string[] objectFields) where T : Component, new()
    {
        T item = Make<T>();
        foreach (string field in objectFields)
        {
            Set(item, field, Obj(field));
        }
        // The price is stored as -50: the shop shows it as "50", and each purchase takes 50 off
        // the balance, as 500 becoming 400 after two buys.
        Set(item, "price", -50);
        if (number > 0)
        {
            Set(item, "num", number);
        }
        if (item is BuyWeapon || item is BuyDress)
        {
            // Slot 1 of the error array is replaced by a hidden object, so a test can see it
            // appear when an item out of reach is selected.
            Get<GameObject[]>(item, "error")[1] = Hidden(Obj("error"));
        }
        return item;
    }

    static BuyPart PartItem(int part, bool first)
    {
        // Number 3 is the value a fitted part saves under SetPart plus its part number; 0 is saved
        // when the part is taken off.
        BuyPart item = ShopItem<BuyPart>(3, "close", "_part");
        item.part = part;
        item.first = first;
        return item;
    }

    static BuyWeapon WeaponItem(int number)
    {
        // Every weapon here belongs to group 2, so its keys are BuyWeapon2 and Weapon2.
        BuyWeapon item = ShopItem<BuyWeapon>(number, "close", "not", "_price");
        item.part = 2;
        return item;
    }

    static BuyDress DressItem(int number)
    {
        BuyDress item = ShopItem<BuyDress>(number, "close", "not", "_price");
        // An outfit saves this value under Armor when it is chosen.
        item.armor = 25;
        return item;
    }

    static BuyFuel FuelItem()
    {
        return ShopItem<BuyFuel>(0, "close");
    }

    static void AssertSaved(string keys, params int[] expected)
    {
        // Keys are split on spaces and read in order, so the expected numbers must line up with
        // them one by one.
        Equal(expected, System.Array.ConvertAll(keys.Split(' '), Saved));
    }

    // One frame with the pointer at "across" pixels from the left, its button held or not.
    static void Pointer(bool held, float across)
    {
        // Each call runs exactly one frame, so the distance between two calls is the whole
        // movement seen in that frame.
        Input.SetMouse(held, new Vector3(across, 0, 0));
        Host.Run(1 / 60f);
    }

    [Fact]
    public void BuyingAPartAndFuelPaysFromScoreSavesAndFits()
    {
        Save("Score", 500);
        BuyPart part = PartItem(2, false);
        BuyFuel fuel = FuelItem();
        Host.Run(0.1f);
        False(Shown(part._part));
        part.Select();
        fuel.Select();
        // Two prices of 50 take 500 to 400; the part saves 1 as bought and its number 3 as fitted;
        // fuel goes from nothing to 10.
        AssertSaved("Score BuyPart2 SetPart2 Fuel", 400, 1, 3, 10);
        True(Shown(part._part) && !Shown(part.close) && Shown(fuel.close));
    }

    [Fact]
    public void PartIsPaidOnceThenTogglesAndStartingPartOnlyToggles()
    {
        Save("Score", 500);
        // Part 4 counts as already bought, and part 1 starts fitted with value 3.
        Save("BuyPart4", 1);
        Save("SetPart1", 3);
        BuyPart part = PartItem(2, false);
        BuyPart bought = PartItem(4, false);
        BuyPart starting = PartItem(1, true);
        Host.Run(0.1f);
        // A bought part that is not fitted keeps both its lid and its part hidden.
        False(Shown(bought.close) || Shown(bought._part));
        True(Shown(starting._part));
        part.Select();
        part.Select();
        // The second select takes the part off without paying again.
        AssertSaved("SetPart2", 0);
        False(Shown(part._part));
        part.Select();
        bought.Select();
        starting.Select();
        // Only the first select of part 2 is paid: 500 - 50 = 450. The bought part and the
        // starting part change their fitting for free, the starting one from 3 to 0.
        AssertSaved("Score SetPart2 SetPart4 SetPart1", 450, 3, 3, 0);
        True(Shown(part._part) && Shown(bought._part) && !Shown(starting._part) && Shown(starting.close));
    }

    [Fact]
    public void FuelAddsTenUpToItsMaximumAndTheLidClosesWhenFull()
    {
        Save("Fuel", 90);
        BuyFuel fuel = FuelItem();
        BuyFuel full = FuelItem();
        full.maxfuel = 90;
        Host.Run(0.1f);
        // With saved fuel already at this item's maximum of 90, its lid starts hidden.
        False(Shown(full.close));
        fuel.Select();
        True(Shown(fuel.close));
        fuel.Select();
        fuel.Select();
        // Two of the three selects go through, 90 to 100 to 110, and the third adds nothing; with
        // no Score saved, the two payments leave it at -100.
        AssertSaved("Fuel Score", 110, -100);
        False(Shown(fuel.close));
    }

    [Fact]
    public void PressingAnItemShowsItsDetailsAndClosesTheOpenSelectPanel()
    {
        GameObject openPanel = Obj("open panel");
        GameObject weaponOptions = Obj("weapon options");
        GameObject dressOptions = Obj("dress options");
        // All three carry the Select tag, so the test sees which panel each push leaves open.
        openPanel.tag = weaponOptions.tag = dressOptions.tag = "Select";
        Hidden(weaponOptions);
        Hidden(dressOptions);
        GameObject info = Label("info");
        BuyPart part = PartItem(2, false);
        BuyFuel fuel = FuelItem();
        part.info = fuel.info = Add<SaveLang>(info);
        part.txtEn = "Hood";
        fuel.txtEn = "Fuel";
        BuyWeapon weapon = WeaponItem(1);
        weapon.opt = weaponOptions;
        // The weapon's details are two images and a label; after Push the second image shows icon
        // 1 and the label shows the bullet text.
        weapon.info = new[] { ObjectOf(Make<Image>()), ObjectOf(Make<Image>()), Label() };
        weapon.icon = new[] { new Sprite(), new Sprite() };
        weapon.bullet = "30";
        BuyDress dress = DressItem(2);
        dress.opt = dressOptions;
        dress.info = Label();
        Host.Run(0.1f);
        part.Push();
        // Pushing a part hides the open panel and writes its English text to the shared info
        // label.
        True(!Shown(openPanel) && Text(info) == "Hood");
        weapon.Push();
        True(Shown(weaponOptions) && weapon.info[1].GetComponent<Image>().sprite == weapon.icon[1]);
        Equal("30", Text(weapon.info[2]));
        dress.Push();
        // The outfit's push closes the weapon's options and shows its price, stored as -50, as
        // "50".
        True(!Shown(weaponOptions) && Text(dress.info) == "50");
        fuel.Push();
        True(!Shown(dressOptions) && Text(info) == "Fuel");
    }

    [Fact]
    public void BuyingTheNextWeaponAndOutfitPaysFromUnitAndChoosesThem()
    {
        Save("Unit", 300);
        BuyWeapon weapon = WeaponItem(1);
        BuyDress dress = DressItem(1);
        Host.Run(0.1f);
        // Weapon 1 is the next one to buy while none of group 2 is bought, so its price shows and
        // "not" stays hidden.
        True(Shown(weapon._price) && !Shown(weapon.not));
        weapon.Select();
        // Weapons and outfits pay from Unit, not Score: 300 - 50 = 250, then 200 after the outfit.
        AssertSaved("Unit", 250);
        dress.Select();
        AssertSaved("Unit BuyWeapon2 Weapon2 BuyDress Dress Armor", 200, 1, 1, 1, 1, 25);
        False(Shown(weapon.close) || Shown(dress.close));
    }

    [Fact]
    public void BoughtIsChosenAgainFurtherShowsErrorAndLidsFollowWhatIsBought()
    {
        // Two weapons of group 2 and two outfits are already bought, so number 1 is owned, 3 is
        // next and 4 is out of reach.
        Save("BuyWeapon2", 2);
        Save("BuyDress", 2);
        BuyWeapon bought = WeaponItem(1);
        BuyWeapon next = WeaponItem(3);
        BuyWeapon far = WeaponItem(4);
        BuyDress worn = DressItem(1);
        BuyDress farDress = DressItem(4);
        Host.Run(0.1f);
        False(Shown(bought.close) || Shown(worn.close));
        // An item beyond the next one shows its "not" mark and its lid, and hides its price.
        True(Shown(far.not) && Shown(far.close) && Shown(farDress.not));
        False(Shown(far._price) || Shown(farDress._price));
        bought.Select();
        worn.Select();
        far.Select();
        farDress.Select();
        // Choosing owned items again pays nothing and Unit stays at 0; the out-of-reach items save
        // nothing but show their error object.
        AssertSaved("Unit Weapon2 Dress Armor", 0, 1, 1, 25);
        True(Shown(far.error[1]) && Shown(farDress.error[1]));
        next.Select();
        // Buying the next weapon raises the bought count from 2 to 3.
        AssertSaved("BuyWeapon2", 3);
        Host.Run(0.5f);
        // After half a second the lids are brought up to date, and weapon 4, now the next, shows
        // its price.
        True(Shown(far._price) && !Shown(far.not));
    }

    [Fact]
    public void SidePanelSlidesWithASoundAndEndingPanelFadesInThenGoesToMenu()
    {
        Panel side = Make<Panel>("side");
        Animator slide = Add<Animator>(side);
        AudioSource sound = Add<AudioSource>(side);
        Image ending = Make<Image>("end");
        ending.color = new Color(0, 0, 0, 0);
        Add<BackPanel>(ending);
        Host.Run(0.1f);
        side.Set();
        // Each Set flips the animator's "panel" flag and starts the sound; isPlaying is cleared in
        // between so the second start can be seen.
        True(slide.GetBool("panel") && sound.isPlaying);
        sound.isPlaying = false;
        side.Set();
        True(!slide.GetBool("panel") && sound.isPlaying);
        Host.Run(2.5f);
        // At 2.6 s the ending image is about half opaque; it is near full by 8.6 s, but the menu
        // only loads by 9.6 s.
        InRange(ending.color.a, 0.4f, 0.6f);
        Host.Run(6f);
        True(ending.color.a > 0.98f && Loaded == "");
        Host.Run(1f);
        Equal("Menu", Loaded);
    }

    [Fact]
    public void StripBlocksPastFiftyPixelsCoastsAndEasesBackInsideItsBounds()
    {
        ScrollPanel strip = Make<ScrollPanel>("strip");
        strip.block = Obj("block");
        strip.distance2 = -10;
        Host.Run(0.1f);
        Pointer(true, 500);
        // A move of 40 px, from 500 to 460, keeps the blocker hidden; 100 px, to 400, passes the
        // 50 px threshold and shows it.
        Pointer(true, 460);
        False(Shown(strip.block));
        Pointer(true, 400);
        True(Shown(strip.block));
        Pointer(false, 400);
        // Releasing hides the blocker again, and the strip sits at -3.2 after that frame.
        False(Shown(strip.block));
        Equal(-3.2f, Position(strip).x, 3);
        Host.Run(2f);
        // Left alone for 2 s, the strip eases to just inside distance2, its lower bound of -10.
        InRange(Position(strip).x, -10f, -9.5f);
        Pointer(true, 400);
        Pointer(true, 1000);
        Pointer(false, 1000);
        // A 600 px drag to the right carries the strip past 0; afterwards it eases back to just
        // under 0, its upper bound.
        True(Position(strip).x > 1);
        Host.Run(2f);
        InRange(Position(strip).x, -0.5f, 0f);
    }
}
