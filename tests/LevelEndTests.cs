using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

class PayingStore : IStore { public bool Purchase(ProductDefinition p) { return true; } }

public class LevelEndTests : Scene
{
    static LoadLevel Level(int scene = 3)
    {
        LoadLevel l = Make<LoadLevel>("end");
        l.tips = Obj("tips"); l.tips.SetActive(false);
        l.adspanel = Obj("ads"); l.adspanel.SetActive(false);
        l.scene = scene;
        return l;
    }

    static void Hit(LoadLevel l, string tag)
    {
        BoxCollider2D c = Make<BoxCollider2D>(tag);
        c.tag = tag;
        l.SendMessage("OnTriggerEnter2D", c);
    }

    static UnityAdsMoney Money()
    {
        UnityAdsMoney m = Make<Button>("money").gameObject.AddComponent<UnityAdsMoney>();
        m.prize = 50;
        return m;
    }

    static void Press(Component c) { c.GetComponent<Button>().onClick.Invoke(); }

    static Button Shop(out GameObject txt)
    {
        PurchaseManager pm = Make<PurchaseManager>("shop");
        pm.product = "noads";
        pm.gameObject.AddComponent<Purchasing>().txt = txt = Obj("thanks");
        txt.SetActive(false);
        Button b = Make<Button>("buy");
        b.onClick.AddListener(pm.BuyNonConsumable);
        return b;
    }

    [Fact]
    public void HeroEndsTheLevelWithAnAdThenTheNextStageLoads()
    {
        GameObject zombie = Obj();
        zombie.tag = "Zombie";
        LoadLevel l = Level();
        l.save = new[] { "Gun" };
        l.unit = new[] { 2 };
        Host.Run(0.1f);
        Hit(l, "Heros");
        Host.Run(0.1f);
        Assert.False(zombie.activeSelf);
        Assert.Equal(3, PlayerPrefs.GetInt("Stage"));
        Assert.Equal(2, PlayerPrefs.GetInt("Gun"));
        Assert.True(l.tips.activeSelf && Advertisement.isShowing);
        Assert.False(l.adspanel.activeSelf);
        Host.Run(0.8f);
        Assert.Equal("", Loaded);
        Host.Run(0.2f);
        Assert.Equal("Stage3", Loaded);
    }

    [Fact]
    public void OnlyItsOwnTriggerEndsALevelOnceAndTheOtherHerosEndRemovesItself()
    {
        LoadLevel road = Level(), lift = Level(), amy = Level();
        lift.lift = true;
        amy._hero = true;
        amy.hero = 1;
        road.save = new[] { "A" };
        lift.save = new[] { "B" };
        amy.save = new[] { "C" };
        road.unit = lift.unit = amy.unit = new[] { 1 };
        Host.Run(0.1f);
        Assert.True(amy == null);
        Hit(road, "Lift"); Hit(lift, "Heros"); Hit(lift, "Car"); Hit(amy, "Heros");
        Host.Run(0.1f);
        Assert.Equal(0, PlayerPrefs.GetInt("A") + PlayerPrefs.GetInt("B") + PlayerPrefs.GetInt("C") + PlayerPrefs.GetInt("Stage"));
        Hit(road, "Car"); Hit(lift, "Lift");
        Assert.Equal(2, PlayerPrefs.GetInt("A") + PlayerPrefs.GetInt("B"));
        PlayerPrefs.SetInt("A", 5);
        PlayerPrefs.SetInt("B", 5);
        Hit(road, "Heros"); Hit(road, "Car"); Hit(lift, "Lift");
        Assert.Equal(10, PlayerPrefs.GetInt("A") + PlayerPrefs.GetInt("B"));
    }

    [Fact]
    public void WithNoAdTheAdsPanelShowsAndItRetriesThenLoadsTheGarageByColor()
    {
        LoadLevel l = Level();
        l.room = true;
        Advertisement.ready = false;
        Host.Run(0.1f);
        Hit(l, "Car");
        Host.Run(1f);
        Assert.True(l.adspanel.activeSelf && !Advertisement.isShowing);
        Advertisement.ready = true;
        Host.Run(0.25f);
        Assert.True(Advertisement.isShowing);
        Host.Run(1f);
        Assert.Equal("Joe", Loaded);

        PlayerPrefs.SetInt("Color", 1);
        Advertisement.ready = false;
        l = Level();
        l.room = true;
        Host.Run(0.1f);
        Hit(l, "Heros");
        Host.Run(6f);
        Assert.Equal("Joe", Loaded);
        Host.Run(0.3f);
        Assert.Equal("Amy", Loaded);
    }

    [Fact]
    public void RewardedAdPaysThePrizeOncePerPress()
    {
        UnityAdsMoney m = Money();
        PlayerPrefs.SetInt("Score", 10);
        Host.Run(0.5f);
        Press(m); Press(m);
        Assert.True(Advertisement.isShowing);
        Host.Run(0.5f);
        Press(m);
        Host.Run(0.6f);
        Assert.Equal(60, PlayerPrefs.GetInt("Score"));
        Press(m);
        Host.Run(1.1f);
        Assert.Equal(110, PlayerPrefs.GetInt("Score"));
    }

    [Fact]
    public void AdsMoneyClosesOtherPanelsAndWithNoAdTriesTenTimesThenGivesUp()
    {
        GameObject other = Obj();
        other.tag = "Select";
        UnityAdsMoney m = Money();
        m.tag = "Select";
        m.gameObject.SetActive(false);
        Advertisement.ready = false;
        Host.Run(0.1f);
        m.gameObject.SetActive(true);
        Assert.False(other.activeSelf);
        Host.Run(0.5f);
        Press(m);
        Host.Run(0.5f);
        Advertisement.ready = true;
        Host.Run(1.5f);
        Assert.Equal(50, PlayerPrefs.GetInt("Score"));
        Advertisement.ready = false;
        Press(m);
        Host.Run(1.2f);
        Advertisement.ready = true;
        Host.Run(1.5f);
        Assert.Equal(50, PlayerPrefs.GetInt("Score"));
        Assert.False(Advertisement.isShowing);
    }

    [Fact]
    public void PaidAdFreePurchaseSavesShowsItsTextAndTheLevelEndSkipsTheAd()
    {
        StandardPurchasingModule.store = new PayingStore();
        Button buy = Shop(out GameObject txt);
        Host.Run(0.1f);
        buy.onClick.Invoke();
        Assert.Equal(29091992, PlayerPrefs.GetInt("Second"));
        Assert.True(txt.activeSelf);
        LoadLevel l = Level(2);
        Hit(l, "Heros");
        Host.Run(0.05f);
        Assert.Equal("Stage2", Loaded);
        Assert.False(Advertisement.isShowing);
    }

    [Fact]
    public void DeclinedPurchaseSavesNothing()
    {
        Button buy = Shop(out GameObject txt);
        Host.Run(0.1f);
        buy.onClick.Invoke();
        Host.Run(0.1f);
        Assert.Equal(0, PlayerPrefs.GetInt("Second"));
        Assert.False(txt.activeSelf);
    }
}
