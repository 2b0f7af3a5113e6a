// The visual effects that depend on a setting: the graphics quality chosen in the options (shadows and pump trails).
using PigeonCoopToolkit.Effects.Trails;
using UnityEngine;
using Xunit;

public class EffectsTests : World
{
    const string Front = "\"bike_mdl:FrontWheelControl\"", Rear = "\"bike_mdl:RearWheelControl\"";

    static void Run(params string[] lines) { foreach (string line in lines) Host.Execute(line); }

    // Rides off with pump held on the ground, then jumps and pumps again in the air.
    static void PumpOnTheGroundThenInTheAir()
    {
        Run("contact " + Front + " on", "contact " + Rear + " on", "press \"Pump button\"", "wait 1.2", "release \"Pump button\"",
            "contact " + Front + " off", "contact " + Rear + " off", "press \"Pump button\"", "wait 0.5");
    }

    [Fact]
    public void LowGraphicsTurnsTheShadowsAndTheGroundTrailOff_AndCutsTheAirTrail()
    {
        Open("1_1");
        Transform hip = Host.Object("HipControl").transform, shadow = Host.Object("Rider Shadow").transform;
        Assert.Equal(hip.position + new Vector3(0, 2, 0), shadow.position);
        Assert.True(Find<Projector>("Bike Shadow").enabled && Find<SmokeTrail>("Ground Pump Trail").enabled);

        Open("Main Menu");
        Run("click \"Options Button\"", "wait 1", "click \"Graphics - LOW\"");
        Open("1_1");
        Assert.False(Find<Projector>("Rider Shadow").enabled || Find<Projector>("Bike Shadow").enabled);
        SmokeTrail ground = Find<SmokeTrail>("Ground Pump Trail"), air = Find<SmokeTrail>("Air Pump Trail");
        Assert.False(ground.enabled);
        Assert.Equal(6, air.MaxNumberOfPoints);
        Assert.Equal(0.5f, air.MinVertexDistance);

        PumpOnTheGroundThenInTheAir();
        Assert.Equal(Vector3.zero, Host.Object("Rider Shadow").transform.position);   // it no longer follows
        Assert.Equal(0, ground.PointCount);
        Assert.True(air.Emit);
        Assert.Equal(6, air.PointCount);

        Run("release \"Pump button\"", "tap \"Restart button\"", "frames 2");
        Assert.Equal(0, air.PointCount);
        NoErrors();
    }
}
