/*
 * Plays Level_1 or builds small scenes, then steps EngineHost time to check the helicopter's
 * flight along its route, the joystick's bounded moves of the model and camera switching. It also
 * checks the weapons' fire rates, pooled projectiles and stock gauges, the spline's wrap modes and
 * the homing missile. Messages go to the Chopper object by name, so these tests follow the method
 * names that the scripts expose.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class FlightTests : GameTest
{
    [Fact]
    public void TheCraftFliesItsRouteAndTheJoystickMovesTheModelWithinBounds()
    {
        Play("Level_1");
        Transform chopper = Obj("Chopper").transform;
        Transform model = Obj("Model").transform;
        Quaternion rotor = Obj("MainRotor").transform.localRotation;
        float start = chopper.localPosition.z;

        EngineHost.Run(1f);
        // The craft advances 20 units per second on local z, so one second adds 20.
        Assert.Equal(start + 20f, chopper.localPosition.z, 2);
        Assert.NotEqual(rotor, Obj("MainRotor").transform.localRotation);
        // The route object sits at height 50, and its z follows passedTime times 2000.
        Assert.Equal(new Vector3(0, 50, Get<SplineAnimator>("Route").passedTime * 2 * 1000), Obj("Route").transform.position);

        Tap("Chopper", "MoveHorizontal", new Vector2(1, 1));
        EngineHost.Run(10f);
        // After ten seconds of input (1,1), the model stops at x 50 and z 60, which the asserts
        // treat as the upper limits; the sway settles at a pitch of 1 degree and a roll of -20
        // degrees.
        Assert.Equal(new Vector3(50, 0, 60), model.localPosition);
        Assert.Equal(Quaternion.Euler(1, 0, -20), Obj("Sway").transform.localRotation);

        Tap("Chopper", "MoveVertical");
        Tap("Chopper", "MoveHorizontal", new Vector2(-1, -1));
        EngineHost.Run(20f);
        // Twenty seconds of input (-1,-1) reach the lower limits, x -50 and z -10.
        Assert.Equal(new Vector3(-50, 0, -10), model.localPosition);

        Tap("Chopper", "switchCamera");
        // Each switchCamera toggles between Cam1 with the outer mesh and Cam2.
        Assert.False(Obj("Cam1").activeSelf || Obj("OuterMesh").activeSelf);
        Assert.True(Obj("Cam2").activeSelf);
        Tap("Chopper", "switchCamera");
        Assert.True(Obj("Cam1").activeSelf && Obj("OuterMesh").activeSelf);
        Assert.False(Obj("Cam2").activeSelf);
    }

    [Fact]
    public void AFinishedFlightStopsAndIgnoresTheJoystick()
    {
        Play("Level_1");
        Get<Controller>("Chopper").IsFinish = true;
        Tap("Chopper", "MoveVertical");
        float z = Obj("Chopper").transform.localPosition.z;

        Tap("Chopper", "MoveHorizontal", new Vector2(1, 0));
        EngineHost.Run(1f);

        // With IsFinish set, neither the craft's forward motion nor the joystick moves anything,
        // and the weapon controller is disabled.
        Assert.Equal(z, Obj("Chopper").transform.localPosition.z);
        Assert.Equal(0f, Obj("Model").transform.localPosition.x);
        Assert.False(Get<WeaponController>("Chopper").enabled);
    }

    [Theory]
    [InlineData(WrapMode.Loop, 25f)]
    [InlineData(WrapMode.PingPong, 75f)]
    [InlineData(WrapMode.Clamp, 100f)]
    [InlineData(WrapMode.Once, 100f)]
    public void TheRouteWrapsByItsMode(WrapMode mode, float z)
    {
        SplineAnimator animator = null;
        EngineHost.Build(() =>
        {
            Spline spline = new GameObject("Spline").AddComponent<Spline>();
            spline.nodes = new[] { new GameObject("A").transform, new GameObject("B").transform };
            spline.nodes[1].position = new Vector3(0, 0, 100);
            animator = new GameObject("Rider").AddComponent<SplineAnimator>();
            animator.spline = spline;
            animator.speed = 0;
            animator.offSet = 1.25f;
            animator.wrapMode = mode;
        });
        // Speed 0 keeps the rider at offset 1.25 along the two-node spline from z 0 to z 100: Loop
        // wraps to 0.25 (z 25), PingPong comes back to 0.75 (z 75), and Clamp and Once hold at 1
        // (z 100).
        EngineHost.Frame();

        Assert.Equal(new Vector3(0, 0, z), animator.transform.position);
        Assert.Equal(Quaternion.identity, animator.transform.rotation);
    }

    [Fact]
    public void WeaponsFirePooledProjectilesAtTheirRatesAndGaugesFall()
    {
        PlayerPrefs.SetFloat("NumberOfRocket", 4);
        PlayerPrefs.SetFloat("NumberOfFollowingRocket", 2);
        PlayerPrefs.SetFloat("cannonROF", 0.5f);
        PlayerPrefs.SetFloat("soundFX", 0.3f);
        Play("Level_1");

        Obj("Chopper").SendMessage("fire1", 1f);
        GameObject bullet = Assert.Single(Active("Bullet(Clone)"));
        Assert.Equal(Obj("CannonMuzzle").transform.position, bullet.transform.position);
        // A second shot inside the cannonROF interval of 0.5 seconds is ignored; after 0.5 seconds
        // the next one fires.
        Tap("Chopper", "fire1", 1f);
        Assert.Single(Active("Bullet(Clone)"));
        Assert.Equal(0.3f, bullet.GetComponent<AudioSource>().volume);
        Assert.True(Get<AudioSource>("CannonSound").isPlaying);
        EngineHost.Run(0.5f);
        Tap("Chopper", "fire1", 1f);
        Assert.Equal(2, Active("Bullet(Clone)").Length);

        Obj("Chopper").SendMessage("fire2", 1f);
        Assert.Equal(new[] { "RocketMuzzleL", "RocketMuzzleR" }.Select(m => Obj(m).transform.position),
            Active("Rocket(Clone)").Select(r => r.transform.position));
        Tap("Chopper", "fire2", 1f);
        Assert.Equal(2, Active("Rocket(Clone)").Length);
        // One fire2 launches a rocket from each muzzle but takes one of the 4 stocked, so the
        // gauge reads 3/4; likewise, fire3 takes one of 2 following rockets, giving 1/2.
        Assert.Equal(0.75f, Get<Image>("RocketGauge").fillAmount);

        Obj("Chopper").SendMessage("fire3", 1f);
        Assert.Equal(new[] { "MissileRailL", "MissileRailR" }.Select(m => Obj(m).transform.position),
            Active("Missile(Clone)").Select(r => r.transform.position));
        Assert.Equal(0.5f, Get<Image>("MissileGauge").fillAmount);

        EngineHost.Run(0.45f);
        // At 0.95 seconds the first bullet is gone while the one fired at 0.5 remains; after 3.5
        // seconds all bullets and rockets are gone, and the next shot reuses the first bullet
        // object, which shows the pool.
        Assert.NotSame(bullet, Assert.Single(Active("Bullet(Clone)")));
        EngineHost.Run(2.55f);
        Assert.Empty(Active("Rocket(Clone)"));
        Assert.Empty(Active("Bullet(Clone)"));
        Tap("Chopper", "fire1", 1f);
        Assert.Same(bullet, Assert.Single(Active("Bullet(Clone)")));
    }

    [Fact]
    public void StocksRunOutAndRefillsClampToTheFullValue()
    {
        PlayerPrefs.SetFloat("NumberOfFollowingRocket", 2);
        PlayerPrefs.SetFloat("NumberOfRocket", 10);
        Play("Level_1");
        Image missiles = Get<Image>("MissileGauge");

        Tap("Chopper", "fire3", 1f);
        EngineHost.Run(1f);
        Tap("Chopper", "fire3", 1f);
        EngineHost.Run(1f);
        Tap("Chopper", "fire3", 1f);
        // Two following rockets allow two salvos of two missiles; the third fire3 finds the stock
        // empty, giving four missiles and an empty gauge.
        Assert.Equal(4, Active("Missile(Clone)").Length);
        Assert.Equal(0f, missiles.fillAmount);

        Tap("Chopper", "AddBegBoom", 1f);
        Assert.Equal(0.5f, missiles.fillAmount);
        Tap("Chopper", "AddBegBoom", 5f);
        // AddBegBoom(1) raises an empty stock to half of the full 2, and AddBegBoom(5) stops at a
        // full gauge rather than going past it.
        Assert.Equal(1f, missiles.fillAmount);

        Tap("Chopper", "fire2", 1f);
        Tap("Chopper", "AddSmallBoom", 5f);
        // Likewise, AddSmallBoom(5) refills the rocket gauge only to full.
        Assert.Equal(1f, Get<Image>("RocketGauge").fillAmount);
    }

    [Fact]
    public void TheHomingMissileTurnsOntoItsTargetAndDiesOnCollision()
    {
        GameObject target = null;
        @file missile = null;
        EngineHost.Build(() =>
        {
            target = new GameObject("Target");
            target.transform.position = new Vector3(100, 0, 0);
            GameObject body = new GameObject("Homing");
            body.AddComponent<Rigidbody>();
            missile = body.AddComponent<@file>();
            missile.target = target.transform;
        });

        EngineHost.Frame();
        // With the target 100 units along x, the missile turns gradually: 4 degrees after the
        // first frame and 6 after the second, then it faces the target after a second while moving
        // at speed 10.
        Assert.Equal(Quaternion.Euler(0, 4, 0), missile.transform.rotation);
        EngineHost.Frame();
        Assert.Equal(Quaternion.Euler(0, 6, 0), missile.transform.rotation);
        EngineHost.Run(1f);
        Assert.Equal(Quaternion.LookRotation(target.transform.position - missile.transform.position), missile.transform.rotation);
        Assert.Equal(10f, missile.GetComponent<Rigidbody>().velocity.magnitude, 3);

        missile.gameObject.SendMessage("OnCollisionEnter", null);
        EngineHost.Frame();
        // The overloaded == treats the component as null once the frame has processed the queued
        // destroy, and the impact logs Boom.
        Assert.True(missile == null);
        Assert.Contains("Boom", EngineHost.Log);
    }
}
