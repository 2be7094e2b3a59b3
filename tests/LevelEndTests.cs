/*
 * Checks the level-end trigger, the rewarded money button and the ad-free purchase by building
 * them in a scene, sending trigger messages and button clicks, and running the host clock. The
 * tests set the Advertisement class's ready and result flags and read isShowing to steer and
 * observe the ad. Loaded gives the name of the scene loaded so far. PayingStore replaces the
 * purchasing module's store so that a purchase can succeed. A level end saves each of its save
 * keys with its unit value, and a stage number, before it loads the next scene.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;
using static Xunit.Assert;

// A store that completes every purchase (the stand-in's own store declines).
class PayingStore : IStore { public bool Purchase(ProductDefinition product) { return true; } }

public class LevelEndTests : Scene
{
    static LoadLevel LevelEnd(int scene = 3)
    {
        LoadLevel levelEnd = Make<LoadLevel>("end");
        // Tips and the ads panel start hidden so that the tests can see the level end show them.
        levelEnd.tips = Hidden(Obj("tips"));
        levelEnd.adspanel = Hidden(Obj("ads"));
        levelEnd.scene = scene;
        return levelEnd;
    }

    // Something tagged tag walks or drives into the level end's trigger.
    static void Enter(LoadLevel levelEnd, string tag)
    {
        BoxCollider2D collider = Make<BoxCollider2D>(tag);
        collider.tag = tag;
        // The handler is reached by name through SendMessage, with the collider as its argument.
        levelEnd.SendMessage("OnTriggerEnter2D", collider);
    }

    static UnityAdsMoney MoneyButton()
    {
        UnityAdsMoney money = Add<UnityAdsMoney>(Make<Button>("money"));
        money.prize = 50;
        return money;
    }

    static void Press(Component button) { button.GetComponent<Button>().onClick.Invoke(); }

    static Button BuyButton(out GameObject thanks)
    {
        PurchaseManager shop = Make<PurchaseManager>("shop");
        shop.product = "noads";
        thanks = Hidden(Obj("thanks"));
        // The Purchasing component holds the thanks object, which a completed purchase shows.
        Add<Purchasing>(shop).txt = thanks;
        Button buy = Make<Button>("buy");
        buy.onClick.AddListener(shop.BuyNonConsumable);
        return buy;
    }

    [Fact]
    public void HeroEndsTheLevelWithAnAdThenTheNextStageLoads()
    {
        GameObject zombie = Obj();
        zombie.tag = "Zombie";
        LoadLevel levelEnd = LevelEnd();
        levelEnd.save = new[] { "Gun" };
        levelEnd.unit = new[] { 2 };
        Host.Run(0.1f);
        Enter(levelEnd, "Heros");
        Host.Run(0.1f);
        // The hero's arrival hides objects tagged Zombie and saves Stage as the target scene 3 and
        // Gun as its unit 2.
        False(Shown(zombie));
        Equal(3, Saved("Stage"));
        Equal(2, Saved("Gun"));
        True(Shown(levelEnd.tips));
        True(Advertisement.isShowing);
        False(Shown(levelEnd.adspanel));
        Host.Run(0.8f);
        // 0.9 s after the trigger nothing is loaded yet; by 1.1 s Stage3 is.
        Equal("", Loaded);
        Host.Run(0.2f);
        Equal("Stage3", Loaded);
    }

    [Fact]
    public void OnlyItsOwnTriggerEndsALevelOnceAndTheOtherHerosEndRemovesItself()
    {
        LoadLevel road = LevelEnd(), lift = LevelEnd(), amys = LevelEnd();
        lift.lift = true;
        amys._hero = true;
        amys.hero = 1;
        road.save = new[] { "A" };
        lift.save = new[] { "B" };
        amys.save = new[] { "C" };
        road.unit = lift.unit = amys.unit = new[] { 1 };
        Host.Run(0.1f);
        // Amy's end is set for hero 1 while Color is unsaved, so it is destroyed during the first
        // run.
        True(amys == null);
        // The wrong thing at each trigger; Amy's end is gone.
        Enter(road, "Lift");
        Enter(lift, "Heros");
        Enter(lift, "Car");
        Enter(amys, "Heros");
        Host.Run(0.1f);
        Equal(0, Saved("A") + Saved("B") + Saved("C") + Saved("Stage"));
        Enter(road, "Car");
        Enter(lift, "Lift");
        // The road end takes a car or a hero, the lift end only the lift; each adds its unit of 1.
        Equal(2, Saved("A") + Saved("B"));
        Save("A", 5);
        Save("B", 5);
        Enter(road, "Heros");
        Enter(road, "Car");
        Enter(lift, "Lift");
        // With both values reset to 5, new entries change nothing: each end pays its units only
        // once.
        Equal(10, Saved("A") + Saved("B"));
    }

    [Fact]
    public void WithNoAdTheAdsPanelShowsAndItRetriesThenLoadsTheGarageByColor()
    {
        LoadLevel joes = LevelEnd();
        joes.room = true;
        Advertisement.ready = false;
        Host.Run(0.1f);
        Enter(joes, "Car");
        Host.Run(1f);
        // With no ad ready, the ads panel appears within a second and no ad plays.
        True(Shown(joes.adspanel));
        False(Advertisement.isShowing);
        Advertisement.ready = true;
        Advertisement.result = ShowResult.Failed;
        Host.Run(0.25f);
        // Once an ad is ready it starts within 0.25 s, and a Failed result still lets the garage
        // load.
        True(Advertisement.isShowing);
        Host.Run(1f);
        // Color is unsaved, so the room end loads Joe's garage; with Color 1 below it loads Amy's.
        Equal("Joe", Loaded);

        Save("Color", 1);
        Advertisement.ready = false;
        LoadLevel amys = LevelEnd();
        amys.room = true;
        Host.Run(0.1f);
        Enter(amys, "Heros");
        // Still no ad: it retries every 0.2 s and loads anyway after 6.2 s.
        Host.Run(6f);
        Equal("Joe", Loaded);
        Host.Run(0.3f);
        Equal("Amy", Loaded);
    }

    [Fact]
    public void RewardedAdPaysThePrizeOncePerPress()
    {
        UnityAdsMoney money = MoneyButton();
        Save("Score", 10);
        Host.Run(0.5f);
        Advertisement.result = ShowResult.Skipped;
        Press(money);
        // A skipped ad pays nothing.
        Host.Run(1.1f);
        Advertisement.result = ShowResult.Finished;
        Press(money);
        Press(money);
        True(Advertisement.isShowing);
        Host.Run(0.5f);
        Press(money);
        Host.Run(0.6f);
        // Three presses while the finished ad is showing pay the prize only once: 10 + 50 = 60.
        Equal(60, Saved("Score"));
        Press(money);
        Host.Run(1.1f);
        // A later press pays again, giving 110.
        Equal(110, Saved("Score"));
    }

    [Fact]
    public void AdsMoneyClosesOtherPanelsAndWithNoAdTriesTenTimesThenGivesUp()
    {
        GameObject other = Obj();
        other.tag = "Select";
        UnityAdsMoney money = MoneyButton();
        money.tag = "Select";
        money.gameObject.SetActive(false);
        Advertisement.ready = false;
        Host.Run(0.1f);
        money.gameObject.SetActive(true);
        // Enabling the money button hides other objects tagged Select.
        False(Shown(other));
        Host.Run(0.5f);
        Press(money);
        Host.Run(0.5f);
        Advertisement.ready = true;
        Host.Run(1.5f);
        // The press waits for an ad; one that becomes ready after 0.5 s still plays and pays 50
        // from an empty score.
        Equal(50, Saved("Score"));
        Advertisement.ready = false;
        Press(money);
        Host.Run(1.2f);
        Advertisement.ready = true;
        Host.Run(1.5f);
        Equal(50, Saved("Score"));
        // After 1.2 s without an ad it has stopped trying, so a late ad is not shown and Score
        // stays at 50.
        False(Advertisement.isShowing);
    }

    [Fact]
    public void PaidAdFreePurchaseSavesShowsItsTextAndTheLevelEndSkipsTheAd()
    {
        StandardPurchasingModule.store = new PayingStore();
        Button buy = BuyButton(out GameObject thanks);
        Host.Run(0.1f);
        buy.onClick.Invoke();
        // A completed purchase saves a fixed value under Second and shows the thanks text.
        Equal(29091992, Saved("Second"));
        True(Shown(thanks));
        LoadLevel levelEnd = LevelEnd(2);
        Enter(levelEnd, "Heros");
        Host.Run(0.05f);
        // With that value saved, the level end loads Stage2 within one short frame and shows no
        // ad.
        Equal("Stage2", Loaded);
        False(Advertisement.isShowing);
    }

    [Fact]
    public void DeclinedPurchaseSavesNothing()
    {
        // PayingStore is not set in this test, so the purchase goes to the module's default store.
        Button buy = BuyButton(out GameObject thanks);
        Host.Run(0.1f);
        buy.onClick.Invoke();
        Host.Run(0.1f);
        Equal(0, Saved("Second"));
        False(Shown(thanks));
    }
}
