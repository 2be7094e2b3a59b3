/*
 * Tests the car-stage scripts: driving and engine parts, the dashboard and fuel, the mounted gun,
 * breakable parts and exhaust smoke, the truck exit, the camera, parallax layers and repeating
 * tiles. Each test builds objects from components, saves the values the scripts read, and calls
 * the scripts' public methods or sends the messages physics would send. It then runs the scene
 * with Host.Run and asserts on component state, saved values and Out counts. BuildCar is the
 * shared setup for most tests. Static fields such as CarScript.direction and CarScript.position
 * are set and read directly.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Xunit.Assert;
using static HeroRig;

public class CarTests : Scene
{
    /// <summary>
    /// BuildCar fills these; tests that skip it leave them null.
    /// </summary>
    CarScript car;
    WheelScript rear, front;
    CarPanel panel;

    /// <summary>
    /// Each of these reads the motor of a part's HingeJoint2D: its speed, its maximum torque, and
    /// whether it is switched on.
    /// </summary>
    static float Speed(Component wheel) => wheel.GetComponent<HingeJoint2D>().motor.motorSpeed;
    static float Torque(Component wheel) => wheel.GetComponent<HingeJoint2D>().motor.maxMotorTorque;
    static bool Driven(Component wheel) => wheel.GetComponent<HingeJoint2D>().useMotor;
    static float Angle(GameObject part) => part.transform.eulerAngles.z;
    static bool Smoking(Component part) => part.GetComponent<ParticleSystem>().isPlaying;
    static void Break(Component part) => part.SendMessage("OnJointBreak2D", null);
    /// <summary>
    /// The car body in use, found through the car's FixedJoint2D; with Color 1 it is expected to be
    /// the clone of car1.
    /// </summary>
    Rigidbody2D Body => car.GetComponent<FixedJoint2D>().connectedBody;
    /// <summary>
    /// Unity reports Euler angles from 0 to 360, so a fuel needle turned back 12.5 degrees reads
    /// 347.5 and gives 12.5; an unturned needle gives 360.
    /// </summary>
    float Fuel => 360 - Angle(panel.arrow[1]);
    Sprite Icon => panel.diff.GetComponent<Image>().sprite;

    // Bodies by saved Color (0 armed); the rear wheel drives.
    void BuildCar(int enginePart = 1, int upgrade = 1, int fuel = 100)
    {
        // The upgrade goes to both SetPart1 and SetPart2; all parts and the fuel are saved before
        // any object is made.
        Save("SetPart0", enginePart); Save("SetPart1", upgrade); Save("SetPart2", upgrade);
        Save("Fuel", fuel);
        Make<Camera>().tag = "MainCamera";
        // The armed body: its gun object serves as both start and weapon, and it fires a
        // Shot-tagged prefab; it becomes car.car[0].
        var armed = Add<WeaponCar>(Make<Rigidbody2D>());
        armed.start = armed.weapon = Obj("gun", armed.gameObject);
        armed.shot = Add<Rigidbody2D>(Host.Prefab(new GameObject { tag = "Shot" }));
        car = Add<CarScript>(Make<Rigidbody2D>());
        car.car = new[] { Host.Prefab(armed.gameObject), Host.Prefab(ObjectOf(Make<Rigidbody2D>("car1"))) };
        Add<FixedJoint2D>(car); Add<AudioSource>(car);
        // With engine part 1, CarForce is expected to be saved as 50, this Robot's force; with
        // engine part 2 it is expected to be 100.
        Make<EngineScript>(); Make<Robot>().force = 50;
        // Only the rear wheel is marked working; the front wheel is expected to get torque only
        // once all-wheel drive is on.
        rear = Add<WheelScript>(Make<HingeJoint2D>()); rear.working = true; Add<Rigidbody2D>(rear);
        front = Add<WheelScript>(Make<HingeJoint2D>()); Add<Rigidbody2D>(front);
        panel = Make<CarPanel>(); panel.tag = "Panel"; panel.hero = car.gameObject;
        // The tests read arrow[0] as one needle and arrow[1] as the fuel gauge.
        panel.arrow = new[] { Obj(), Obj(), ObjectOf(Make<HingeJoint2D>()) };
        panel.icon = new[] { new Sprite(), new Sprite() }; panel.diff = ObjectOf(Make<Image>());
        panel.fuelnull = Hidden(Obj());
    }

    // The physics engine: the rear wheel on ground of this layer (13 hard, 18 soft).
    void TouchGround(int layer) => rear.SendMessage("OnCollisionStay2D", new Collision2D(new GameObject { layer = layer }, new ContactPoint2D()));

    [Fact]
    public void CarDrivesWheelsRevsAndThrowsDirt()
    {
        Save("Color", 1); BuildCar();
        // The dirt pools are registered under the names that Out counts later.
        Pool<PoolSolid, ParticlesSolid>("Solid"); Pool<PoolSoft, ParticlesSoft>("Soft"); Pool<PoolDust, ParticlesDust>("Dust"); Host.Run(0.1f);
        Equal("car1(Clone)", Body.gameObject.name);
        car.Gas(true); car.GetComponent<Rigidbody2D>().velocity = new Vector2(12, 0); Host.Run(1);
        Equal(1000, Speed(rear));
        Equal(50, Saved("CarForce"));
        // Equal with a third argument compares after rounding both values to that many decimal
        // places, so 2 here accepts a pitch of 1.9995 to 2.0005.
        Equal(2, car.GetComponent<AudioSource>().pitch, 3);
        // Spinning, the wheel throws hard and soft dirt; rolling on soft, dust.
        var wheel = rear.GetComponent<Rigidbody2D>();
        // An angular velocity of 600 counts as spinning, so one contact on each ground layer gives
        // one burst of solid and one of soft dirt.
        wheel.angularVelocity = 600; Host.Run(0.1f);
        TouchGround(13); TouchGround(18);
        Equal(1, Out("Solid")); Equal(1, Out("Soft"));
        // With the spin stopped and the wheel rolling at 3, soft ground is expected to give only
        // dust.
        wheel.angularVelocity = 0; wheel.velocity = new Vector2(3, 0); Host.Run(0.1f);
        TouchGround(18);
        Equal(1, Out("Dust"));
        // All three Out counts are expected back at zero within another 0.7 s.
        Host.Run(0.7f);
        Equal(0, Out("Solid") + Out("Soft") + Out("Dust"));
    }

    [Fact]
    public void NoEnginePartKeepsCarOff()
    {
        // Engine part 0: Gas leaves direction at 0 and the engine sound off, and CarForce is saved
        // as 0.
        BuildCar(0);
        car.Gas(true); Host.Run(0.2f);
        Equal(0, CarScript.direction); False(car.GetComponent<AudioSource>().enabled); Equal(0, Saved("CarForce"));
    }

    [Fact]
    public void PedalsAndTopParts()
    {
        BuildCar(2, 2);
        // A TankScript on a HingeJoint2D is a top part that is driven together with the wheels.
        var tank = Add<TankScript>(Make<HingeJoint2D>()); Host.Run(0.1f);
        Equal(100, Saved("CarForce"));
        car.Gas(true); Host.Run(0.1f);
        Equal(140, Torque(tank), 3);
        // Braking while the gas is still held drives backwards, the rear wheel at -1200 and the
        // tank faster, at -1500.
        car.Brake(true); Host.Run(0.1f);
        Equal(-1200, Speed(rear)); Equal(-1500, Speed(tank));
        car.Gas(false); Host.Run(0.1f);
        Equal(-1, CarScript.direction);
        // With both pedals released the direction returns to 0 and every motor is switched off.
        car.Brake(false); Host.Run(0.1f);
        Equal(0, CarScript.direction); False(Driven(rear)); False(Driven(tank));
    }

    [Fact]
    public void DashboardNeedles()
    {
        BuildCar(); Host.Run(0.1f);
        car.Gas(true); Host.Run(1);
        // The camera is moved 0.1 along x and two 60 Hz frames are run before arrow[0] is read,
        // which is expected at 260 to two decimals.
        Camera.main.transform.position = new Vector3(0.1f, 0, 0); Host.Run(2 / 60f);
        Equal(260, Angle(panel.arrow[0]), 2);
    }

    [Fact]
    public void AwdDoublesBurnLowSignAndEmptyTankStops()
    {
        // Starting with 20 fuel keeps the low-fuel sign hidden until all-wheel drive is on.
        BuildCar(fuel: 20); Host.Run(0.1f);
        car.Gas(true); Host.Run(0.1f);
        False(Shown(panel.fuelnull));
        // OnFull toggles all-wheel drive: the first call shows icon[0] and gives the front wheel
        // 60 torque, and the second shows icon[1] and frees the front wheel.
        panel.OnFull(); Host.Run(0.1f);
        Same(panel.icon[0], Icon); Equal(60, Torque(front), 3);
        Equal(12.5f, Fuel, 3); True(Shown(panel.fuelnull));
        panel.OnFull(); Host.Run(0.1f);
        Same(panel.icon[1], Icon); False(Driven(front));
        // Fuel falls 2.5 in this 0.1 s, from 12.5 to 10; another half second empties the tank, and
        // the car stops.
        Equal(10, Fuel, 3);
        Host.Run(0.5f);
        Equal(0, CarScript.direction);
    }

    [Fact]
    public void GunAimsWithin30AndFires50Rounds()
    {
        BuildCar(); Host.Run(0.1f);
        // Held for a second, Target(1) is expected to stop the gun at 30 degrees.
        car.Target(1); Host.Run(1);
        Equal(30, Angle(Body.GetComponent<WeaponCar>().weapon), 3);
        car.Target(-1); Host.Run(1);
        // Aimed down by Target(-1), the first shot is expected to leave with a vertical velocity
        // of -12.5.
        car.Attack();
        Equal(-12.5f, GameObject.FindGameObjectWithTag("Shot").GetComponent<Rigidbody2D>().velocity.y, 3);
        // That makes 51 Attack calls in all, yet only 50 shots are expected out and CarBullet is
        // expected at 0.
        for (int i = 0; i < 50; i++) car.Attack();
        Equal(0, Saved("CarBullet")); Equal(50, Out("Shot"));
    }

    [Fact]
    public void PartBreaksAndExhaustSmokes()
    {
        Pool<PoolDebris, ParticlesDebris>("Debris"); var part = Add<BrakeJoint>(Make<SpriteRenderer>());
        var pipe = Make<CarSmoke>(); pipe.particles = Add<ParticleSystem>(pipe);
        // The exhaust particles play while CarScript.direction is 1 and stop at 0.
        CarScript.direction = 1; Host.Run(0.1f);
        True(Smoking(pipe));
        CarScript.direction = 0; Host.Run(0.1f);
        False(Smoking(pipe));
        Break(part);
        // Breaking the part slows time to 0.2; the part is expected to outlast 5.5 s of run time
        // after the break and to be gone by 5.7 s.
        Equal(0.2f, Time.timeScale);
        Host.Run(0.7f);
        Equal(3, Out("Debris"));
        Host.Run(4.8f);
        True(part != null);
        Host.Run(0.2f);
        True(part == null);
    }

    [Fact]
    public void ExhaustBreakSmokesEngines()
    {
        var engine = Make<EngineScript>();
        var pipe = Make<CarSmoke>(); var twin = Make<CarSmoke>(); twin.duble = true;
        pipe.engine = twin.engine = new[] { engine };
        // Set assigns the field named particles on each of the three by name.
        foreach (var smoker in new Component[] { engine, pipe, twin }) Set(smoker, "particles", Add<ParticleSystem>(smoker));
        CarScript.direction = 1; Host.Run(0.1f);
        // Breaking only the twin pipe leaves the engine clear; once the other pipe breaks too, the
        // engine smokes in place of the pipe, and only while driving.
        Break(twin); Host.Run(0.1f);
        False(Smoking(engine));
        Break(pipe); Host.Run(0.1f);
        False(Smoking(pipe)); True(Smoking(engine));
        CarScript.direction = 0; Host.Run(0.1f);
        False(Smoking(engine));
    }

    [Fact]
    public void TruckBreakOrPersonOut()
    {
        var truck = Make<TruckScript>(); var rider = Make<BoxCollider2D>(); Host.Run(0.1f);
        // A collider that leaves without the Person tag changes nothing; a Person leaving saves
        // Repeat 1, and Stage7 is loaded within 2.6 s.
        truck.SendMessage("OnTriggerExit2D", rider);
        Equal(0, Saved("Repeat"));
        rider.tag = "Person"; truck.SendMessage("OnTriggerExit2D", rider);
        Equal(1, Saved("Repeat"));
        Host.Run(2.6f);
        Equal("Stage7", Loaded);
        // Repeat is reset before the fresh truck; breaking that truck also saves Repeat 1, and the
        // truck is gone within 2.6 s.
        Save("Repeat", 0); truck = Make<TruckScript>(); Host.Run(0);
        Break(truck);
        Equal(1, Saved("Repeat"));
        Host.Run(2.6f);
        True(truck == null);
    }

    [Fact]
    public void CameraAndLayersFollowCar()
    {
        BuildCar(); car.transform.position = new Vector3(25, 0, 0);
        var view = Add<CameraScript>(Camera.main);
        view._target = new[] { car.transform }; view.size1 = 4;
        var layer = Make<ScrollingScript>(); Host.Run(2);
        Equal(4, Camera.main.orthographicSize);
        // The layer is expected at 6.25, a quarter of the car's x of 25, while the camera takes
        // size1 as its size.
        Equal(6.25f, Position(layer).x, 3);
    }

    [Fact]
    public void CameraSizeSideAndTargets()
    {
        Save("Color", 1); var main = Make<Camera>(); main.tag = "MainCamera";
        var truck = Make<TruckScript>(); truck.pos = true; truck.gameObject.SetActive(false);
        var view = Add<CameraScript>(main);
        view._target = new[] { Make<Transform>(), Make<Transform>() }; view.size2 = 7; view.PosX = 5;
        view._target[1].position = Vector3.right * 50;
        // Side(-1) sets the camera PosX to the left of target 0 at x 0, giving -5. Once the truck
        // is active the camera moves to -2. Target 1 at x 50 gives 48.
        view.Side(-1); Host.Run(2);
        Equal(7, main.orthographicSize); Equal(-5, Position(view).x, 2);
        truck.gameObject.SetActive(true); Host.Run(2);
        Equal(-2, Position(view).x, 2);
        view.isTarget(1); Host.Run(2);
        Equal(48, Position(view).x, 2);
    }

    [Fact]
    public void TilesJump()
    {
        // Tiles follow the car when MenuScript.car is true and CharController.position otherwise;
        // every expected x is a multiple of 40: 25 gives 40, -25 gives -40, 65 gives 80.
        MenuScript.car = true; CarScript.position = 25;
        var tile = Make<RepeatScript>(); Host.Run(0.1f);
        Equal(40, Position(tile).x);
        CarScript.position = -25; Host.Run(0.2f);
        Equal(-40, Position(tile).x);
        MenuScript.car = false; CharController.position = 65;
        tile = Make<RepeatScript>(); Host.Run(0.2f);
        Equal(80, Position(tile).x);
    }
}
