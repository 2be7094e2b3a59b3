using UnityEngine;
using Xunit;
using static Xunit.Assert;

// Jobs on foot: hero, zombies, props, companions and dialogue, tutorial, level triggers.
public class FootTests : Scene
{
    const string Stay = "OnTriggerStay2D";

    // An object with a collider, tagged by its name, at x.
    static GameObject Go(string tag, float x = 0, bool on = true)
    {
        var g = Obj(tag); g.tag = tag; g.transform.position = new Vector3(x, 0, 0);
        g.AddComponent<BoxCollider2D>(); g.SetActive(on); return g;
    }

    static GameObject Off(string tag) => Go(tag, 0, false);
    static GameObject Pre(string tag, bool on = true) => Host.Prefab(Go(tag, 0, on));
    static GameObject G(Object o) => o as GameObject ?? ((Component)o).gameObject;
    static T Add<T>(Object o) where T : Component, new() => G(o).AddComponent<T>();
    // What the physics engine sends to a when it touches b.
    static void Hit(Object a, Object b, string m = "OnTriggerEnter2D") => G(a).SendMessage(m, G(b).GetComponent<Collider2D>());
    static void Both(Object a, Object b) { Hit(a, b); Hit(b, a); }
    static void Car(Object o) => G(o).SendMessage("OnCollisionEnter2D", new Collision2D(Go("Car")));
    static void R(float s) => Host.Run(s);
    static void S(string key, int v) => PlayerPrefs.SetInt(key, v);
    static int Out(string tag) => HeroRig.Out(tag);
    static int P(string key) => PlayerPrefs.GetInt(key);
    static float X(Object o) => G(o).transform.position.x;
    static float Y(Object o) => G(o).transform.position.y;
    static bool On(Object o) => G(o).activeSelf;
    static GameObject Find(string tag) => GameObject.FindGameObjectWithTag(tag);

    // A pool of tagged prefab copies with a SpriteRenderer and T.
    static P Pool<P, T>(string tag) where P : Component, new() where T : Component, new()
    {
        var g = Pre(tag); Add<SpriteRenderer>(g); Add<T>(g); var p = Make<P>(); Set(p, "pool", g); return p;
    }

    static GameObject Fire(Poolbox p) { p.Add(Vector3.zero, Quaternion.identity); return Find("Shot"); }

    static Poolbox Gun()
    {
        var s = Pre("Shot"); Add<Rigidbody2D>(s); Add<ShotScript>(s).damage = 60;
        var p = Make<Poolbox>(); p.pool = s; return p;
    }

    static ShotWeapon Swing()
    {
        var w = Add<ShotWeapon>(Go("swing")); Add<ParticleSystem>(w);
        w.damage = 60; w.blood = w.debris = Add<ParticlesTimer>(w); return w;
    }

    static ZombieScript Zed(float x)
    {
        var g = Go("Zombie", x); Add<Animator>(g); Add<AudioSource>(g); Add<Rigidbody2D>(g);
        var z = Add<ZombieScript>(g); z.prefab = Pre("Body", false); return z;
    }

    [Fact]
    public void HeroDressesWalksCrouchesJumpsOffGroundLosesArmorFirstDies()
    {
        S("Color", 1); S("Dress", 1); S("Armor", 10); var r = new HeroRig(); var h = r.hero; var z = Add<ShotZombie>(Go("paw"));
        h.dressAmy = new[] { null, h.dressAmy[0] }; h.posAmy[1] = 0.7f; R(0.1f); var a = r.weapon.animator;
        Equal(0.7f, Y(h.part), 3); Equal("10", Text(r.armor)); h.Move(-1); R(1); float x = X(h);
        Equal(-3, x, 1); Equal(-1, h.part.transform.localScale.x); True(a.GetBool("Walk"));
        h.Down(true); R(0.5f); Equal(x, X(h));
        h.Move(0); r.ground.SetActive(false); R(0.1f); h.Jump(); R(0.5f); Equal(0, Y(h));
        r.ground.SetActive(true); R(0.1f); h.Jump(); R(0.5f); True(Y(h) > 2);
        h.Select(4); z.damage = 25; Hit(h, z); Equal("0", Text(r.armor)); Equal("100", Text(r.health));
        Hit(h, z); Equal("75", Text(r.health));
        z.damage = 75; Hit(h, z); Equal("0", Text(r.health)); False(On(r.buttons) || On(r.weapon.weapon[4])); True(a.GetBool("dead"));
        R(1.9f); True(r.bloodPanel.GetComponent<UnityEngine.UI.Image>().color.a > 0.5f); Equal("", Loaded);
        R(0.2f); Equal("Amy", Loaded);
    }

    [Fact]
    public void ZombieWakesWaitsAttacksDiesPaysUnitLeavesBodyAndBlood()
    {
        MenuScript.car = false; CharController.position = 0; S("Stage", 2); Pool<PoolBlood, ParticlesBlood>("Blood");
        var gun = Gun(); var z = Zed(5); var a = z.GetComponent<Animator>(); Add<DeadZombie>(z.prefab);
        R(0.5f); z.SendMessage("OnBecameVisible", null); R(1); Equal(3.5f, X(z), 1); True(a.GetBool("walk"));
        Hit(z, Go("Zombie", 2), Stay); R(0.5f); Equal(3.5f, X(z), 1);
        R(3); InRange(X(z), 1.3f, 1.5f); True(a.GetBool("attack"));
        Both(Fire(gun), z); R(0.2f); Equal(6, Out("Blood"));
        Both(Fire(gun), z); var body = Find("Body"); Equal(20, P("Unit")); Equal(X(z), X(body));
        R(0.8f); True(z == null); Equal(0, Out("Blood"));
        body.SendMessage("OnJointBreak2D"); R(0.1f); Equal(4, Out("Blood"));
    }

    [Fact]
    public void SpawnerAlternatesPointsCarLevelZombieTurnsToCarPaysScore()
    {
        MenuScript.car = true; CarScript.position = 0; S("Stage", 3); var p = G(Zed(0)); var s = Make<ZombieSpawn>();
        s.zombie = new[] { Host.Prefab(p), p }; s.spawn = new[] { Go("a", -20), Go("b", 20) };
        R(1); InRange(X(Find("Zombie")), 18, 19); R(12); var z = GameObject.FindGameObjectsWithTag("Zombie")[1];
        InRange(X(z), -19, 0); Equal(-1, z.transform.localScale.x); Car(z); Equal(30, P("Score")); Equal(0, P("Unit"));
    }

    [Fact]
    public void BrokenPropPaysSwitchesLeavesBarrelShotsSprayDebrisKnockFood()
    {
        S("Stage", 3); Pool<PoolDebris, ParticlesDebris>("Debris"); var gun = Gun();
        GameObject brl = Pre("Barrel"), on = Off("on"), off = Go("off"), food = Go("food");
        var b = Add<BarrelScript>(brl); Add<Rigidbody2D>(brl); b.onX = b.onY = 1; b.flame = Add<ParticleSystem>(brl); b.flame.isPlaying = true;
        var prop = Add<HealthScript>(Go("Subject", 2)); prop.prize = true; prop.prefab = brl.transform; prop.act = new[] { on }; prop.deact = new[] { off };
        Add<SpriteRenderer>(food); Add<Rigidbody2D>(food).gravityScale = 0; Add<FoodScript>(food); R(0.1f);
        Both(Fire(gun), prop); Equal(1, Out("Debris") * Out("Shot"));
        Car(prop); Equal(150, P("Unit")); True(On(on) && !On(off));
        R(1); True(prop == null); Equal(0, Out("Debris")); b = Find("Barrel").GetComponent<BarrelScript>();
        InRange(X(b), 3.9f, 6); R(2.9f); True(b.flame.isPlaying); R(0.2f); False(b.flame.isPlaying);
        Hit(food, Fire(gun)); Equal(10, food.layer); Equal(1, food.GetComponent<Rigidbody2D>().gravityScale);
    }

    [Fact]
    public void CompanionShootsTalksRepairsStartsSpawnerMotorDiesIntoGarage()
    {
        var r = new HeroRig(); GameObject hg = G(r.hero), zed = Go("zed", -2), m = Go("mate");
        var w = Add<WeaponPerson>(m); w.animator = Add<Animator>(m); w.bullet = Add<Rigidbody2D>(Pre("Bullet"));
        w.spawn = w.weapon = w.handL = w.handR = HeroRig.Child("gun", m);
        var p = Add<PersonScript1>(Go("Person")); var car = Make<HingeJoint2D>();
        p.joe = p.amy = Host.Prefab(m); p.hero = hg; p.buttons = r.buttons; p.bloodPanel = r.bloodPanel; p.car1 = G(car);
        p.spawn = Off("spawner"); p.chat = new[] { Off("c0"), Off("c1"), Off("c2") };
        p.target = new[] { zed, Go("t1", 3), Go("t2", 6), Go("t3", 20) }; R(0.25f); Equal(3, Out("Bullet"));
        Object.Destroy(zed); R(0.2f); r.hero.Move(1); Hit(p, hg, Stay); True(On(p.chat[0]) && !On(r.buttons));
        p.Next(); R(2); Equal(0, X(hg)); Hit(p, hg, Stay); True(On(p.chat[1]));
        p.Next(); R(2); InRange(X(p), 5, 6); True(car.useMotor && On(p.spawn));
        R(110); Equal(100, car.motor.motorSpeed); Equal(18, X(p), 0); Hit(p, hg, Stay); True(On(p.chat[2]));
        var z = Add<ShotZombie>(Go("paw")); z.damage = 100; Hit(p, z); R(2.4f); True(On(r.bloodPanel));
        R(0.2f); Equal("Joe", Loaded);
    }

    [Fact]
    public void RescuedPersonSavesOnceDialogueAlternatesInLanguageThenEnds()
    {
        S("Lang", 1); var r = new HeroRig(); var s = Add<SafePerson>(Go("safe")); Add<Animator>(s); var c = Add<ChatScript>(Off("chat"));
        s.save = "girl"; s.player = r.hero; s.chat = G(c);
        c.heros = G(r.hero); c.but = r.buttons; c.person = Go("p"); c.hero = Go("h"); c.add = Off("add");
        c.txtperson = HeroRig.Ui("tp"); c.txthero = HeroRig.Ui("th"); c.txten = new[] { "hi", "yo" }; c.txtru = new[] { "A", "B" };
        R(0.1f); Hit(s, r.hero);
        Equal(1, P("girl")); False(On(r.buttons) || On(c.hero)); Equal("A", Text(c.txtperson));
        c.Next(); False(On(c.person)); Equal("B", Text(c.txthero));
        c.Next(); True(On(c.add) && !On(c.hero)); c.add = null; c.Next(); True(On(r.buttons) && !On(c));
        Hit(s, r.hero); False(On(c));
    }

    [Fact]
    public void TutorialSwingsAndBacksOffTillZombieGoneThenShowsButtons()
    {
        MenuScript.car = false; var r = new HeroRig(); var t = Add<TutorialScript>(r.hero); var z = Zed(6); var sw = Swing(); var wg = Off("weapons");
        Animator pa = Make<Animator>(), wp = Add<Animator>(wg); Add<Panel>(wg); Add<AudioSource>(wg);
        z.enliven = true; t.zombie = G(z); t.panel1 = t.panel2 = G(pa); t.button = Off("button"); t.weapon_panel = wg;
        R(0.1f); var tr = r.weapon.animator.triggers;
        R(1); True(pa.GetBool("panel")); Single(tr.FindAll(q => q == "attack"));
        Both(sw, z); R(1.5f); True(X(r.hero) < 0);
        R(1.5f); Equal(2, tr.FindAll(q => q == "attack").Count);
        Both(sw, z); R(1.8f); True(z == null); False(pa.GetBool("panel")); True(On(t.button) && On(wg) && wp.GetBool("panel"));
    }

    [Fact]
    public void TriggersSwitchTimeColourLiftArmJoinSwingBlinkFadeSmoke()
    {
        var r = new HeroRig();
        GameObject hg = G(r.hero), off = Go("off"), gone = Go("gone"), lamp = Off("lamp"), room = Go("room"), s = Go("Lift");
        var cam = Make<Camera>("cam"); var on = Add<DeactScript>(Off("on")); var l = Add<LiftScript>(Go("lift")); var au = Add<AudioSource>(l);
        Appearance a = Add<Appearance>(Go("a")), e = Add<Appearance>(Go("e"));
        UsScript u = Add<UsScript>(Go("us")), v = Add<UsScript>(Go("us"));
        s.transform.parent = hg.transform; cam.tag = "MainCamera"; Add<BackColor>(room); on.act = new[] { lamp }; on.dest = false;
        a.act = new[] { G(on) }; a.deact = e.deact = new[] { off }; a.dest = new[] { gone }; a.hero = hg; e.exit = true; e.destthis = false;
        l.hero = hg; l._hero = true; l.distance = 2; l.doo = Off("door"); au.enabled = v.weapon = false; v.act = Off("va"); v.deact = Go("vd");
        var train = Make<Rigidbody2D>("TrainFix"); var hinge = Make<HingeJoint2D>(); var arm = Make<ArmScript>();
        SpriteRenderer blink = Make<SpriteRenderer>(), dust = Make<SpriteRenderer>();
        Add<FixScript>(hinge); Add<BlinkScript>(blink).timer = 0.4f; Add<DustScript>(dust);
        Make<SmokeScript>().smoke = Pool<Poolbox, ParticlesFlame>("Smoke");
        R(0.1f); Same(train, hinge.connectedBody); False(blink.enabled); Equal(0.65f, dust.color.a, 2);
        Hit(a, hg); True(On(on) && !On(off)); R(0.1f); True(a == null && gone == null);
        Hit(e, hg, "OnTriggerExit2D"); True(On(off)); Hit(e, hg); False(On(off));
        R(2.8f); False(On(lamp)); R(0.2f); True(On(lamp) && e && !On(on));
        True(blink.enabled && dust == null); InRange(arm.transform.eulerAngles.z, 340, 350); InRange(Out("Smoke"), 29, 31);
        Hit(room, hg); Equal(0.235f, cam.backgroundColor.r);
        r.hero.Select(4); Hit(u, s); Equal("&", Text(r.ammo)); Hit(v, s); True(On(v.act) && !On(v.deact));
        Hit(l, s); True(On(l.doo) && au.enabled); R(2.2f); Equal(2, Y(hg), 1); False(On(l.doo) || au.enabled);
    }
}
