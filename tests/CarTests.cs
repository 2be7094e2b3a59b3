using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Xunit.Assert;

// The car's scene: saved car, engine, robot, wheels, dashboard, camera.
public class CarTests : Scene
{
    CarScript car; WheelScript rear, front; CarPanel panel;

    static void S(string k, int v) => PlayerPrefs.SetInt(k, v);
    static int G(string k) => PlayerPrefs.GetInt(k);
    static void R(float s = 0.1f) => Host.Run(s);
    static bool Fx(Component c) => c.GetComponent<ParticleSystem>().isPlaying;
    static T Add<T>(Component c) where T : Component, new() => c.gameObject.AddComponent<T>();
    static JointMotor2D M(Component c) => c.GetComponent<HingeJoint2D>().motor;
    static bool On(Component c) => c.GetComponent<HingeJoint2D>().useMotor;
    static float X(Component c) => c.transform.position.x;
    static float Z(Component c) => c.transform.eulerAngles.z;
    static int Out(string tag) => HeroRig.Out(tag);
    static int D { get => CarScript.direction; set => CarScript.direction = value; }
    static void Break(Component c) => c.SendMessage("OnJointBreak2D", null);
    Rigidbody2D Body => car.GetComponent<FixedJoint2D>().connectedBody;
    Transform Gun => Body.GetComponent<WeaponCar>().weapon.transform;
    float Fuel => 360 - Z(panel.arrow[1].transform);
    AudioSource Noise => car.GetComponent<AudioSource>();

    void Rig(int p0 = 1, int p12 = 1, int fuel = 100)
    {
        S("SetPart0", p0); S("SetPart1", p12); S("SetPart2", p12); S("Fuel", fuel); Make<Camera>().tag = "MainCamera";
        var shot = Make<Rigidbody2D>(); shot.tag = "Shot"; Host.Prefab(shot.gameObject);
        var w = Make<WeaponCar>(); Add<Rigidbody2D>(w); w.start = w.weapon = Obj("gun", w.gameObject); w.shot = shot;
        car = Make<CarScript>(); car.car = new[] { Host.Prefab(w.gameObject), Host.Prefab(Make<Rigidbody2D>("car1").gameObject) };
        Add<FixedJoint2D>(car); Add<AudioSource>(car); Add<Rigidbody2D>(car); Make<EngineScript>(); Make<Robot>().force = 50;
        rear = Wheel(true); front = Wheel(false);
        panel = Make<CarPanel>(); panel.tag = "Panel"; panel.hero = car.gameObject; panel.icon = new[] { new Sprite(), new Sprite() };
        panel.arrow = new[] { Obj(), Obj(), Make<HingeJoint2D>().gameObject }; panel.diff = Make<Image>().gameObject;
        (panel.fuelnull = Obj()).SetActive(false);
    }

    static WheelScript Wheel(bool on) { var w = Make<WheelScript>(); w.working = on; Add<Rigidbody2D>(w); Add<HingeJoint2D>(w); return w; }

    static void Pool<P, Q>(string tag) where P : Component, new() where Q : Component, new()
    { var p = Make<SpriteRenderer>(); p.tag = tag; Add<Q>(p); Set(Make<P>(), "pool", Host.Prefab(p.gameObject)); }

    void Ground(int layer) { GameObject g = Obj(); g.layer = layer; rear.SendMessage("OnCollisionStay2D", new Collision2D(g, new ContactPoint2D())); }

    [Fact]
    public void CarDrivesWheelsRevsAndThrowsDirt()
    {
        S("Color", 1); Rig(); Pool<PoolSolid, ParticlesSolid>("Solid"); Pool<PoolSoft, ParticlesSoft>("Soft"); Pool<PoolDust, ParticlesDust>("Dust");
        R(); Equal("car1(Clone)", Body.gameObject.name);
        car.Gas(true); car.GetComponent<Rigidbody2D>().velocity = new Vector2(12, 0); R(1);
        Equal(1000, M(rear).motorSpeed); Equal(120, M(rear).maxMotorTorque, 3);
        Equal(50, G("CarForce")); Equal(2, Noise.pitch, 3);
        var spin = rear.GetComponent<Rigidbody2D>();
        spin.angularVelocity = 600; R(); Ground(13); Ground(18);
        Equal(1, Out("Solid")); Equal(1, Out("Soft"));
        spin.angularVelocity = 0; spin.velocity = new Vector2(3, 0); R(); Ground(18); Equal(1, Out("Dust"));
        R(0.7f); Equal(0, Out("Solid") + Out("Soft") + Out("Dust"));
    }

    [Fact]
    public void NoEnginePartKeepsCarOff()
    {
        Rig(0); car.Gas(true); R(0.2f);
        Equal(0, D); False(On(rear)); False(Noise.enabled); Equal(0, G("CarForce"));
    }

    [Fact]
    public void PedalsAndTopParts()
    {
        Rig(2, 2); var tank = Make<TankScript>(); Add<HingeJoint2D>(tank); R(); Equal(100, G("CarForce"));
        car.Gas(true); R(); Equal(1200, M(rear).motorSpeed); Equal(1500, M(tank).motorSpeed); Equal(140, M(tank).maxMotorTorque, 3);
        car.Brake(true); R(); Equal(-1200, M(rear).motorSpeed); Equal(-1500, M(tank).motorSpeed);
        car.Gas(false); R(); Equal(-1, D);
        car.Brake(false); R(); Equal(0, D); False(On(rear)); False(On(tank));
    }

    [Fact]
    public void DashboardNeedles()
    {
        Rig(); R(); car.Gas(true); R(1); Equal(75, Fuel, 3);
        Camera.main.transform.position = new Vector3(0.1f, 0, 0); R(2 / 60f); Equal(260, Z(panel.arrow[0].transform), 2);
    }

    [Fact]
    public void AwdDoublesBurnLowSignAndEmptyTankStops()
    {
        Rig(fuel: 20); R(); car.Gas(true); R(); False(On(front)); False(panel.fuelnull.activeSelf);
        panel.OnFull(); R(); Same(panel.icon[0], panel.diff.GetComponent<Image>().sprite); Equal(60, M(front).maxMotorTorque, 3);
        Equal(12.5f, Fuel, 3); True(panel.fuelnull.activeSelf);
        panel.OnFull(); R(); Same(panel.icon[1], panel.diff.GetComponent<Image>().sprite); False(On(front)); Equal(10, Fuel, 3);
        R(0.5f); Equal(0, D); False(On(rear)); False(Noise.enabled);
    }

    [Fact]
    public void GunAimsWithin30AndFires50Rounds()
    {
        Rig(); R(); Equal(50, G("CarBullet")); car.Target(1); R(1); Equal(30, Z(Gun), 3);
        car.Target(-1); R(1); Equal(330, Z(Gun), 3); car.Attack();
        Equal(-12.5f, GameObject.FindGameObjectWithTag("Shot").GetComponent<Rigidbody2D>().velocity.y, 3);
        for (int i = 0; i < 50; i++) car.Attack();
        Equal(0, G("CarBullet")); Equal(50, Out("Shot"));
    }

    [Fact]
    public void PartBreaksAndExhaustSmokes()
    {
        Pool<PoolDebris, ParticlesDebris>("Debris"); var part = Make<SpriteRenderer>(); Add<BrakeJoint>(part);
        var pipe = Make<CarSmoke>(); pipe.particles = Add<ParticleSystem>(pipe);
        D = 1; R(); True(Fx(pipe)); D = 0; R(); False(Fx(pipe));
        Break(part); Equal(0.2f, Time.timeScale); Equal(1, Out("Debris"));
        R(0.7f); Equal(3, Out("Debris")); Equal(1, Time.timeScale);
        R(4.8f); True(part != null); R(0.2f); True(part == null);
    }

    [Fact]
    public void ExhaustBreakSmokesEngines()
    {
        var e = Make<EngineScript>(); var pipe = Make<CarSmoke>(); var twin = Make<CarSmoke>(); twin.duble = true;
        pipe.engine = twin.engine = new[] { e }; foreach (Component c in new Component[] { e, pipe, twin }) Set(c, "particles", Add<ParticleSystem>(c));
        D = 1; R(); Break(twin); R(); False(Fx(e));
        Break(pipe); R(); False(Fx(pipe)); True(Fx(e));
        D = 0; R(); False(Fx(e)); D = 1; R(); True(Fx(e));
    }

    [Fact]
    public void TruckBreakOrPersonOut()
    {
        var t = Make<TruckScript>(); var man = Make<BoxCollider2D>(); R();
        t.SendMessage("OnTriggerExit2D", man); Equal(0, G("Repeat")); man.tag = "Person"; t.SendMessage("OnTriggerExit2D", man); Equal(1, G("Repeat"));
        R(2.6f); Equal("Stage7", Loaded);
        S("Repeat", 0); t = Make<TruckScript>(); R(0);
        Break(t); Equal(1, G("Repeat")); R(2.6f); True(t == null);
    }

    [Fact]
    public void CameraAndLayersFollowCar()
    {
        Rig(); car.transform.position = new Vector3(25, 0, 0);
        var c = Add<CameraScript>(Camera.main); c._target = new[] { car.transform }; c.size1 = 4;
        var far = Make<ScrollingScript>(); R(2); Equal(4, Camera.main.orthographicSize); Equal(27, X(c), 2); Equal(6.25f, X(far), 3);
    }

    [Fact]
    public void CameraSizeSideAndTargets()
    {
        S("Color", 1); Transform a = Make<Transform>(), b = Make<Transform>(); b.position = Vector3.right * 50;
        var m = Make<Camera>(); m.tag = "MainCamera";
        var k = Make<TruckScript>(); k.pos = true; k.gameObject.SetActive(false);
        var c = Add<CameraScript>(m); c._target = new[] { a, b }; c.size2 = 7; c.PosX = 5; c.Side(-1); R(2);
        Equal(7, m.orthographicSize); Equal(-5, X(c), 2);
        k.gameObject.SetActive(true); R(2); Equal(-2, X(c), 2);
        c.isTarget(1); R(2); Equal(48, X(c), 2);
    }

    [Fact]
    public void TilesJump()
    {
        MenuScript.car = true; CarScript.position = 25; var t = Make<RepeatScript>(); R(); Equal(40, X(t));
        CarScript.position = -25; R(0.2f); Equal(-40, X(t));
        MenuScript.car = false; CharController.position = 65; t = Make<RepeatScript>(); R(0.2f); Equal(80, X(t));
    }
}
