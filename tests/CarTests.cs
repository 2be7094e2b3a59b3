using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The car's scene: the saved hero's car joined to the frame, engine, robot, rear and front wheels, dashboard, camera.
public class CarTests : Scene
{
    CarScript car; WheelScript rear, front; CarPanel panel; GameObject cam;

    void Rig(int part0 = 1, int part1 = 1, int part2 = 1, int fuel = 100)
    {
        PlayerPrefs.SetInt("SetPart0", part0); PlayerPrefs.SetInt("SetPart1", part1); PlayerPrefs.SetInt("SetPart2", part2);
        PlayerPrefs.SetInt("Fuel", fuel);
        cam = Obj("camera"); cam.tag = "MainCamera"; cam.AddComponent<Camera>();
        GameObject shot = Obj("shot"); shot.tag = "Shot"; shot.AddComponent<Rigidbody2D>(); Host.Prefab(shot);
        GameObject[] cars = new GameObject[2];
        for (int i = 0; i < 2; i++)
        {
            cars[i] = Obj("car" + i); cars[i].AddComponent<Rigidbody2D>();
            WeaponCar w = cars[i].AddComponent<WeaponCar>();
            w.weapon = Obj("gun", cars[i]); w.start = Obj("muzzle", w.weapon); w.shot = shot.GetComponent<Rigidbody2D>();
            Host.Prefab(cars[i]);
        }
        car = Make<CarScript>("hero"); car.car = cars;
        car.gameObject.AddComponent<FixedJoint2D>(); car.gameObject.AddComponent<AudioSource>(); car.gameObject.AddComponent<Rigidbody2D>();
        Make<EngineScript>("engine"); Make<Robot>("robot").force = 50;
        rear = Wheel(true); front = Wheel(false);
        panel = Make<CarPanel>("panel"); panel.tag = "Panel";
        panel.arrow = new[] { Obj("speed"), Obj("fuel"), Obj("rev") }; panel.arrow[2].AddComponent<HingeJoint2D>();
        panel.hero = car.gameObject; panel.fuelnull = Obj("low"); panel.fuelnull.SetActive(false);
        panel.diff = Obj("awd"); panel.diff.AddComponent<Image>(); panel.icon = new[] { new Sprite(), new Sprite() };
    }

    static WheelScript Wheel(bool working)
    {
        WheelScript w = Make<WheelScript>("wheel"); w.working = working;
        w.gameObject.AddComponent<Rigidbody2D>(); w.gameObject.AddComponent<HingeJoint2D>();
        return w;
    }

    static HingeJoint2D J(Component c) { return c.GetComponent<HingeJoint2D>(); }
    WeaponCar Gun { get { return car.GetComponent<FixedJoint2D>().connectedBody.GetComponent<WeaponCar>(); } }
    float Fuel { get { return 360 - panel.arrow[1].transform.eulerAngles.z; } }
    static float Z(GameObject g) { return g.transform.eulerAngles.z; }

    static void Pool<P, Q>(string tag) where P : Component, new() where Q : Component, new()
    {
        GameObject p = Obj(tag); p.tag = tag; p.AddComponent<SpriteRenderer>(); p.AddComponent<Q>();
        Set(Make<P>(tag + "s"), "pool", Host.Prefab(p));
    }

    void Ground(int layer)
    {
        GameObject g = Obj("ground"); g.layer = layer;
        rear.SendMessage("OnCollisionStay2D", new Collision2D(g, new ContactPoint2D(new Vector2(1, -1), Vector3.up)));
    }

    [Fact]
    public void SavedCarIsJoinedAndDrivesItsWheelsWithEngineNoiseAndParticles()
    {
        PlayerPrefs.SetInt("Color", 1);
        Rig();
        Pool<PoolSolid, ParticlesSolid>("Solid"); Pool<PoolSoft, ParticlesSoft>("Soft"); Pool<PoolDust, ParticlesDust>("Dust");
        Host.Run(0.1f);
        Assert.Equal("car1(Clone)", Gun.gameObject.name);
        Assert.Equal(car.transform, Gun.transform.parent);
        car.Gas(true);
        car.GetComponent<Rigidbody2D>().velocity = new Vector2(12, 0);
        Host.Run(1);
        Assert.Equal(1, CarScript.direction);
        Assert.True(J(rear).useMotor);
        Assert.Equal(1000, J(rear).motor.motorSpeed);
        Assert.Equal(120, J(rear).motor.maxMotorTorque, 3);
        Assert.Equal(50, PlayerPrefs.GetInt("CarForce"));
        Assert.Equal(2, car.GetComponent<AudioSource>().pitch, 3);

        Rigidbody2D spin = rear.GetComponent<Rigidbody2D>();
        spin.angularVelocity = 600; Host.Run(0.1f);
        Ground(13); Ground(18);
        Assert.Equal(1, HeroRig.Out("Solid")); Assert.Equal(1, HeroRig.Out("Soft")); Assert.Equal(0, HeroRig.Out("Dust"));
        spin.angularVelocity = 0; spin.velocity = new Vector2(3, 0); Host.Run(0.1f);
        Ground(18); Ground(13);
        Assert.Equal(1, HeroRig.Out("Dust")); Assert.Equal(1, HeroRig.Out("Solid"));
        Host.Run(0.7f);
        Assert.Equal(0, HeroRig.Out("Solid") + HeroRig.Out("Soft") + HeroRig.Out("Dust"));
    }

    [Fact]
    public void CarWithoutEnginePartStaysOff()
    {
        Rig(0);
        Host.Run(0.1f);
        car.Gas(true); Host.Run(0.2f);
        Assert.Equal(0, CarScript.direction);
        Assert.False(J(rear).useMotor);
        Assert.False(car.GetComponent<AudioSource>().enabled);
        Assert.Equal(0, PlayerPrefs.GetInt("CarForce"));
    }

    [Fact]
    public void PedalsPickDirectionAndTopPartsRaiseSpeedAndTorque()
    {
        Rig(2, 2, 2);
        TankScript tank = Make<TankScript>("track"); tank.gameObject.AddComponent<HingeJoint2D>();
        Host.Run(0.1f);
        Assert.Equal(100, PlayerPrefs.GetInt("CarForce"));
        car.Gas(true); Host.Run(0.1f);
        Assert.Equal(1200, J(rear).motor.motorSpeed); Assert.Equal(140, J(rear).motor.maxMotorTorque, 3);
        Assert.Equal(1500, J(tank).motor.motorSpeed); Assert.Equal(140, J(tank).motor.maxMotorTorque, 3);
        car.Brake(true); Host.Run(0.1f);
        Assert.Equal(-1, CarScript.direction); Assert.Equal(-1200, J(rear).motor.motorSpeed); Assert.Equal(-1500, J(tank).motor.motorSpeed);
        car.Gas(false); Host.Run(0.1f);
        Assert.Equal(-1, CarScript.direction);
        car.Brake(false); Host.Run(0.1f);
        Assert.Equal(0, CarScript.direction); Assert.False(J(rear).useMotor); Assert.False(J(tank).useMotor);
    }

    [Fact]
    public void DashboardBurnsFuelWhileDrivingAndMovesItsNeedles()
    {
        Rig();
        Host.Run(0.1f);
        Assert.Equal(100, Fuel, 3);
        Assert.Equal(-80, J(panel.arrow[2].transform).motor.motorSpeed);
        car.Gas(true); Host.Run(1);
        Assert.Equal(75, Fuel, 3);
        Assert.Equal(80, J(panel.arrow[2].transform).motor.motorSpeed);
        Assert.False(panel.fuelnull.activeSelf);
        cam.transform.position = new Vector3(0.1f, 0, 0); Host.Run(2 / 60f);
        Assert.Equal(260, Z(panel.arrow[0]), 2);
    }

    [Fact]
    public void LowFuelSignShowsUnder15AndEmptyTankStopsTheCar()
    {
        Rig(fuel: 20);
        Host.Run(0.1f);
        car.Gas(true); Host.Run(0.2f);
        Assert.False(panel.fuelnull.activeSelf);
        Host.Run(0.1f);
        Assert.True(panel.fuelnull.activeSelf);
        Host.Run(0.6f);
        Assert.Equal(0, CarScript.direction);
        Assert.False(car.enabled); Assert.False(J(rear).useMotor); Assert.False(car.GetComponent<AudioSource>().enabled);
    }

    [Fact]
    public void AllWheelDriveButtonSwapsIconDrivesFrontWheelAndDoublesBurn()
    {
        Rig();
        Host.Run(0.1f);
        car.Gas(true); Host.Run(0.1f);
        Assert.False(J(front).useMotor);
        panel.OnFull(); Host.Run(0.2f);
        Assert.Same(panel.icon[0], panel.diff.GetComponent<Image>().sprite);
        Assert.True(J(front).useMotor); Assert.Equal(1000, J(front).motor.motorSpeed); Assert.Equal(60, J(front).motor.maxMotorTorque, 3);
        Assert.Equal(87.5f, Fuel, 3);
        panel.OnFull(); Host.Run(0.2f);
        Assert.Same(panel.icon[1], panel.diff.GetComponent<Image>().sprite);
        Assert.False(J(front).useMotor);
        Assert.Equal(82.5f, Fuel, 3);
    }
}
