/*
 * Tests the on-foot stage scripts: the hero, zombies and their spawner, breakable props,
 * companions, rescued people with their chat, the tutorial, and assorted triggers. Tagged objects
 * carry a BoxCollider2D, which Hit passes as the trigger argument, standing in for physics. Gun
 * and Shoot supply pooled shots of 60 damage, found again by their tag. Zombie builds a full
 * zombie whose corpse prefab is a hidden Body-tagged object. Each test runs the scene with
 * Host.Run and asserts on positions, saved values, shown objects and Out counts.
 */
using UnityEngine;
using Xunit;
using static Xunit.Assert;
using static HeroRig;

public class FootTests : Scene
{
    // A tagged object with a collider, at x = at.
    static GameObject Tagged(string tag, float at = 0, bool shown = true)
    {
        // The tag doubles as the name.
        var thing = new GameObject(tag) { tag = tag };
        thing.transform.position = new Vector3(at, 0, 0);
        thing.AddComponent<BoxCollider2D>(); thing.SetActive(shown);
        return thing;
    }

    static GameObject Hidden(string tag) => Tagged(tag, 0, false);
    static GameObject Prefab(string tag) => Host.Prefab(Tagged(tag));
    static GameObject Find(string tag) => GameObject.FindGameObjectWithTag(tag);

    // What physics sends when other touches one, or a car runs into one.
    static void Hit(Object one, Object other, string message = "OnTriggerEnter2D") =>
        ObjectOf(one).SendMessage(message, ObjectOf(other).GetComponent<Collider2D>());
    /// <summary>
    /// The car that runs into the object is a fresh Car-tagged object, and it stays in the scene.
    /// </summary>
    static void RunOver(Object one) => ObjectOf(one).SendMessage("OnCollisionEnter2D", new Collision2D(Tagged("Car")));

    static void Clash(Object one, Object other)
    {
        // Each side gets OnTriggerEnter2D with the other's collider, the first argument first.
        Hit(one, other); Hit(other, one);
    }

    // Shots of 60 damage from a pool.
    static Poolbox Gun()
    {
        var gun = Make<Poolbox>(); gun.pool = Prefab("Shot");
        Add<Rigidbody2D>(gun.pool); Add<ShotScript>(gun.pool).damage = 60;
        return gun;
    }

    static GameObject Shoot(Poolbox gun)
    {
        gun.Add(Vector3.zero, Quaternion.identity);
        return Find("Shot");
    }

    static ZombieScript Zombie(float at)
    {
        GameObject body = Tagged("Zombie", at);
        Add<Animator>(body); Add<AudioSource>(body); Add<Rigidbody2D>(body);
        // The corpse prefab starts hidden; tests find it by its Body tag once the zombie dies.
        var zombie = Add<ZombieScript>(body); zombie.prefab = Host.Prefab(Hidden("Body"));
        return zombie;
    }

    [Fact]
    public void HeroDressesWalksCrouchesJumpsOffGroundLosesArmorFirstDies()
    {
        Save("Color", 1); Save("Dress", 1); Save("Armor", 10);
        var rig = new HeroRig(); var hero = rig.hero; var paw = Add<ShotZombie>(Tagged("paw"));
        // dressAmy's own first entry moves to index 1, the saved Dress, and posAmy[1] lifts the
        // part to 0.7.
        hero.dressAmy = new[] { null, hero.dressAmy[0] }; hero.posAmy[1] = 0.7f;
        Host.Run(0.1f);
        Equal(0.7f, Position(hero.part).y, 3); Equal("10", Text(rig.armor));
        // A second of moving left is expected to reach about -3 (one decimal) and to flip the
        // part's x scale to -1.
        hero.Move(-1); Host.Run(1);
        float walkedTo = Position(hero).x;
        Equal(-3, walkedTo, 1); Equal(-1, hero.part.transform.localScale.x);
        // Crouching holds the hero in place although Move(-1) is still in force.
        hero.Down(true); Host.Run(0.5f);
        Equal(walkedTo, Position(hero).x);
        // With the ground hidden, Jump leaves the hero at height 0; with the ground shown again,
        // it lifts the hero above 2 within 0.5 s.
        hero.Move(0); rig.ground.SetActive(false); Host.Run(0.1f);
        hero.Jump(); Host.Run(0.5f);
        Equal(0, Position(hero).y);
        rig.ground.SetActive(true); Host.Run(0.1f);
        hero.Jump(); Host.Run(0.5f);
        True(Position(hero).y > 2);
        // While armor is left, a hit of 25 is expected to cost no health even though it exceeds
        // the 10 armor; the next hit takes 100 down to 75.
        hero.Select(4); paw.damage = 25; Hit(hero, paw);
        Equal("100", Text(rig.health));
        Hit(hero, paw);
        Equal("75", Text(rig.health));
        // The final 75 hides the buttons and weapon 4 at once; the blood panel passes half opacity
        // within 1.9 s, and by 2.1 s Amy is loaded with time scale back at 1.
        paw.damage = 75; Hit(hero, paw);
        False(Shown(rig.buttons) || Shown(rig.weapon.weapon[4]));
        Host.Run(1.9f);
        True(rig.bloodPanel.GetComponent<UnityEngine.UI.Image>().color.a > 0.5f);
        Host.Run(0.2f);
        Equal("Amy", Loaded); Equal(1, Time.timeScale);
    }

    [Fact]
    public void ZombieWakesWaitsAttacksDiesPaysUnitLeavesBodyAndBlood()
    {
        MenuScript.car = false; CharController.position = 0; Save("Stage", 2);
        Pool<PoolBlood, ParticlesBlood>("Blood"); var gun = Gun();
        var zombie = Zombie(5); Add<DeadZombie>(zombie.prefab);
        Host.Run(0.5f);
        // OnBecameVisible wakes the zombie, which then waits through this second.
        zombie.SendMessage("OnBecameVisible", null); Host.Run(1);
        // Another zombie, nearer the hero, is in the way.
        Hit(zombie, Tagged("Zombie", 2), "OnTriggerStay2D"); Host.Run(0.5f);
        // Blocked by the zombie at 2, it is expected to stop near 3.5.
        Equal(3.5f, Position(zombie).x, 1);
        Host.Run(3);
        // Later it closes to between 1.3 and 1.5 from the hero at 0 and attacks.
        InRange(Position(zombie).x, 1.3f, 1.5f); True(zombie.GetComponent<Animator>().GetBool("attack"));
        // Held by a person, it stays though the hero goes away.
        Hit(zombie, Tagged("Person", 1), "OnTriggerStay2D"); CharController.position = 9; Host.Run(0.5f);
        InRange(Position(zombie).x, 1.3f, 1.5f);
        // The first shot of 60 sprays 6 blood; the second kills the zombie.
        Clash(Shoot(gun), zombie); Host.Run(0.2f);
        Equal(6, Out("Blood"));
        Clash(Shoot(gun), zombie);
        GameObject body = Find("Body");
        // Stage 2 pays 20 Unit, and the corpse appears at the zombie's x; the zombie itself is
        // gone 0.8 s later, with its blood.
        Equal(20, Saved("Unit")); Equal(Position(zombie).x, Position(body).x);
        Host.Run(0.8f);
        True(zombie == null); Equal(0, Out("Blood"));
        // Breaking the corpse's joint sprays 4 more blood.
        body.SendMessage("OnJointBreak2D"); Host.Run(0.1f);
        Equal(4, Out("Blood"));
    }

    [Fact]
    public void SpawnerAlternatesPointsCarLevelZombieTurnsToCarPaysScore()
    {
        MenuScript.car = true; CarScript.position = 0; Save("Stage", 3);
        // A zombie from Zombie(0) serves as the prefab for both spawner entries.
        GameObject zombie = Host.Prefab(ObjectOf(Zombie(0))); var spawner = Make<ZombieSpawn>();
        spawner.zombie = new[] { zombie, zombie }; spawner.spawn = new[] { Tagged("a", -20), Tagged("b", 20) };
        Host.Run(1);
        // The first zombie comes from point b at 20 and is expected between 18 and 19 after a
        // second, on its way toward the car at 0.
        InRange(Position(Find("Zombie")).x, 18, 19);
        Host.Run(12);
        GameObject second = GameObject.FindGameObjectsWithTag("Zombie")[1];
        // The second comes from point a at -20 and faces the car with x scale -1.
        InRange(Position(second).x, -19, 0); Equal(-1, second.transform.localScale.x);
        RunOver(second);
        // Run over by a car, it is expected to add 30 to Score.
        Equal(30, Saved("Score"));
    }

    [Fact]
    public void BrokenPropPaysSwitchesLeavesBarrelShotsSprayDebrisKnockFood()
    {
        Save("Stage", 3); Pool<PoolDebris, ParticlesDebris>("Debris"); var gun = Gun();
        GameObject barrelPrefab = Prefab("Barrel"), turnsOn = Hidden("on"), turnsOff = Tagged("off"), food = Tagged("food");
        var barrel = Add<BarrelScript>(barrelPrefab); Add<Rigidbody2D>(barrelPrefab);
        // The barrel prefab's flame starts playing.
        barrel.onX = barrel.onY = 1; barrel.flame = Add<ParticleSystem>(barrelPrefab); barrel.flame.isPlaying = true;
        var prop = Add<HealthScript>(Tagged("Subject", 2));
        prop.prize = true; prop.prefab = barrelPrefab.transform; prop.act = new[] { turnsOn }; prop.deact = new[] { turnsOff };
        Add<SpriteRenderer>(food); Add<Rigidbody2D>(food).gravityScale = 0; Add<FoodScript>(food);
        Host.Run(0.1f);
        // A shot of 60 sprays 1 debris without breaking the prop; being run over breaks it, pays
        // 150 Unit, shows on and hides off.
        Clash(Shoot(gun), prop);
        Equal(1, Out("Debris"));
        RunOver(prop);
        Equal(150, Saved("Unit")); True(Shown(turnsOn) && !Shown(turnsOff));
        Host.Run(1);
        True(prop == null); Equal(0, Out("Debris"));
        barrel = Find("Barrel").GetComponent<BarrelScript>();
        // A barrel from the prefab is expected between 3.9 and 6, right of the prop at 2.
        InRange(Position(barrel).x, 3.9f, 6);
        // Its flame is expected to go out between 3.9 s and 4.1 s after the prop broke.
        Host.Run(2.9f);
        True(barrel.flame.isPlaying);
        Host.Run(0.2f);
        False(barrel.flame.isPlaying);
        Hit(food, Shoot(gun));
        // A shot raises the food's gravityScale from 0 to 1.
        Equal(1, food.GetComponent<Rigidbody2D>().gravityScale);
    }

    [Fact]
    public void CompanionShootsTalksRepairsStartsSpawnerMotorDiesIntoGarage()
    {
        var rig = new HeroRig();
        GameObject hero = ObjectOf(rig.hero), zombie = Tagged("zombie", -2), dress = Tagged("dress");
        var weapon = Add<WeaponPerson>(dress); weapon.animator = Add<Animator>(dress); weapon.bullet = Add<Rigidbody2D>(Prefab("Bullet"));
        weapon.spawn = weapon.weapon = weapon.handL = weapon.handR = Obj("gun", dress);
        var mate = Add<PersonScript1>(Tagged("Person")); var car = Make<HingeJoint2D>();
        mate.joe = mate.amy = Host.Prefab(dress); mate.hero = hero; mate.car1 = ObjectOf(car);
        mate.buttons = rig.buttons; mate.bloodPanel = rig.bloodPanel; mate.spawn = Hidden("spawn");
        // The targets are the zombie at -2, then stops at 3, 6 and 20.
        mate.chat[0] = Hidden("chat"); mate.target = new[] { zombie, Tagged("stop", 3), Tagged("stop", 6), Tagged("stop", 20) };
        Host.Run(0.25f);
        // Within 0.25 s the companion is expected to fire 3 bullets.
        Equal(3, Out("Bullet"));
        Object.Destroy(zombie); Host.Run(0.2f);
        // With the zombie gone, the hero moving into the companion opens chat[0] and hides the
        // buttons.
        rig.hero.Move(1); Hit(mate, hero, "OnTriggerStay2D");
        True(Shown(mate.chat[0]) && !Shown(rig.buttons));
        // The first Next leaves the hero at x 0; the second switches on the car motor and shows
        // the spawner.
        mate.Next(); Host.Run(2);
        Equal(0, Position(hero).x);
        mate.Next(); Host.Run(2);
        True(car.useMotor && Shown(mate.spawn));
        Host.Run(110);
        // After 110 s the motor runs at 100, and the companion is expected at 18 to zero decimals,
        // so anywhere from 17.5 to 18.5.
        Equal(100, car.motor.motorSpeed); Equal(18, Position(mate).x, 0);
        var paw = Add<ShotZombie>(Tagged("paw")); paw.damage = 100;
        // A 100 hit kills the companion: Joe is loaded within 2.6 s, with time scale back at 1.
        Hit(mate, paw); Host.Run(2.6f);
        Equal("Joe", Loaded); Equal(1, Time.timeScale);
    }

    [Fact]
    public void RescuedPersonSavesOnceDialogueAlternatesInLanguageThenEnds()
    {
        // Lang 1 picks the txtru lines, so the hero's line reads B rather than yo.
        Save("Lang", 1); var rig = new HeroRig();
        var girl = Add<SafePerson>(Tagged("safe")); var chat = Add<ChatScript>(Hidden("chat")); Add<Animator>(girl);
        girl.save = "girl"; girl.player = rig.hero; girl.chat = ObjectOf(chat);
        chat.but = rig.buttons; chat.person = Obj("person"); chat.hero = Obj("hero");
        chat.txtperson = Label("says"); chat.txthero = Label("says");
        chat.txten = new[] { "hi", "yo" }; chat.txtru = new[] { "A", "B" };
        Host.Run(0.1f);
        Hit(girl, rig.hero);
        // The first touch saves 1 under the person's save key, girl.
        Equal(1, Saved("girl"));
        chat.Next();
        Equal("B", Text(chat.txthero));
        // The second Next ends the talk, so the chat stays hidden when the hero touches the person
        // again.
        chat.Next();
        Hit(girl, rig.hero);
        False(Shown(chat));
    }

    [Fact]
    public void TutorialSwingsAndBacksOffTillZombieGoneThenShowsButtons()
    {
        MenuScript.car = false; var rig = new HeroRig(); var tutorial = Add<TutorialScript>(rig.hero);
        var zombie = Zombie(6); zombie.enliven = true; var swing = Add<ShotWeapon>(Tagged("swing"));
        Add<ParticleSystem>(swing); swing.damage = 60; swing.blood = Add<ParticlesTimer>(swing);
        GameObject weapons = Hidden("weapons"); Animator panel = Make<Animator>(), weaponsPanel = Add<Animator>(weapons);
        Add<Panel>(weapons); Add<AudioSource>(weapons);
        tutorial.zombie = ObjectOf(zombie); tutorial.panel1 = tutorial.panel2 = ObjectOf(panel);
        tutorial.button = Hidden("button"); tutorial.weapon_panel = weapons;
        Host.Run(1.1f);
        // After 1.1 s the tutorial raises the panel's bool.
        True(panel.GetBool("panel"));
        // The first swing of 60 makes the hero back off left of 0 within 1.5 s, and within another
        // 1.5 s the weapon attacks again, making two attack triggers.
        Clash(swing, zombie); Host.Run(1.5f);
        True(Position(rig.hero).x < 0);
        Host.Run(1.5f);
        Equal(2, rig.weapon.animator.triggers.FindAll(name => name == "attack").Count);
        Clash(swing, zombie); Host.Run(1.8f);
        // The second swing kills the zombie: the panel's bool is cleared, and the button and the
        // weapons panel come up.
        False(panel.GetBool("panel")); True(Shown(tutorial.button) && weaponsPanel.GetBool("panel"));
    }

    [Fact]
    public void TriggersSwitchTimeColourLiftArmJoinSwingBlinkFadeSmoke()
    {
        var rig = new HeroRig();
        GameObject hero = ObjectOf(rig.hero), off = Tagged("off"), gone = Tagged("gone"), lamp = Hidden("lamp");
        // "Lift" triggers answer to a part of the hero.
        GameObject feet = Tagged("Lift"); feet.transform.parent = hero.transform;
        var camera = Make<Camera>(); camera.tag = "MainCamera"; var room = Add<BackColor>(Tagged("room"));
        // The timer starts hidden and is shown later by appear; dest is false.
        var timer = Add<DeactScript>(Hidden("timer")); timer.act = new[] { lamp }; timer.dest = false;
        Appearance appear = Add<Appearance>(Tagged("appear")), exit = Add<Appearance>(Tagged("exit")); exit.exit = true;
        appear.act = new[] { ObjectOf(timer) }; appear.deact = exit.deact = new[] { off }; appear.dest = new[] { gone };
        var lift = Add<LiftScript>(Tagged("lift")); var liftSound = Add<AudioSource>(lift);
        // The lift answers to the hero's feet and is expected to carry the hero up by its distance
        // of 2.
        lift.hero = hero; lift._hero = true; lift.distance = 2;
        lift.doo = Hidden("door"); liftSound.enabled = false;
        UsScript unarm = Add<UsScript>(Tagged("us")), stop = Add<UsScript>(Tagged("us"));
        stop.weapon = false; stop.act = Hidden("shown"); stop.deact = Tagged("hidden");
        var train = Make<Rigidbody2D>("TrainFix"); var hinge = Make<HingeJoint2D>(); Add<FixScript>(hinge);
        var arm = Make<ArmScript>(); SpriteRenderer blink = Make<SpriteRenderer>(), dust = Make<SpriteRenderer>();
        Add<BlinkScript>(blink).timer = 0.4f; Add<DustScript>(dust);
        Make<SmokeScript>().smoke = Pool<Poolbox, ParticlesFlame>("Smoke");
        Host.Run(0.1f);
        // On start, the FixScript hinge joins the TrainFix body, the blink renderer is off, and
        // dust starts at alpha 0.65.
        Same(train, hinge.connectedBody); False(blink.enabled); Equal(0.65f, dust.color.a, 2);
        Hit(appear, hero);
        False(Shown(off));
        Host.Run(0.1f);
        // The objects are destroyed within 0.1 s, while off is hidden at once.
        True(appear == null && gone == null);
        Hit(exit, hero, "OnTriggerExit2D");
        True(Shown(off));
        // The lamp lights between 2.8 s and 3.0 s after appear shows the timer, and the timer
        // hides again.
        Host.Run(2.8f);
        False(Shown(lamp));
        Host.Run(0.2f);
        True(Shown(lamp) && !Shown(timer)); True(blink.enabled && dust == null);
        // By then the dust is gone, arm has turned to between 340 and 350 degrees, and about 30
        // smoke is out.
        InRange(arm.transform.eulerAngles.z, 340, 350); InRange(Out("Smoke"), 29, 31);
        Hit(room, hero);
        Equal(0.235f, camera.backgroundColor.r);
        // With weapon 4 selected, touching the us trigger with the feet sets the ammo text to &.
        rig.hero.Select(4); Hit(unarm, feet);
        Equal("&", Text(rig.ammo));
        // A us trigger with weapon false instead shows its act object and hides its deact object.
        Hit(stop, feet);
        True(Shown(stop.act) && !Shown(stop.deact));
        // The lift opens its door and starts its sound on touch; within 2.2 s the hero is at about
        // 2 and both are off again.
        Hit(lift, feet);
        True(Shown(lift.doo) && liftSound.enabled);
        Host.Run(2.2f);
        Equal(2, Position(hero).y, 1); False(Shown(lift.doo) || liftSound.enabled);
    }
}
