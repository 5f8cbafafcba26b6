/*
 * Tests the controller through the stubs, with a new vessel and controller for each test. The
 * constructor empties the static draw queue first, since controller setup adds to it and earlier
 * callbacks would otherwise run too. Fly sends a fixed spin and roll input through the vessel's
 * fly-by-wire delegate.
 */
using UnityEngine;
using Xunit;

public class AttitudeRateControllerTests
{
    Vessel vessel = new Vessel();
    AttitudeRateController arc;

    public AttitudeRateControllerTests()
    {
	RenderingManager.postDraw = null;
	arc = new AttitudeRateController { vessel = vessel };
	arc.OnStart(PartModule.StartState.Flying);
    }

    FlightCtrlState Fly()
    {
	vessel.rigidbody.angularVelocity = new Vector3d(0.05, 0, -0.2);
	var s = new FlightCtrlState { roll = 0.4f };
	vessel.OnFlyByWire(s);
	return s;
    }

    [Fact]
    public void DampsSpinClamped()
    {
	var s = Fly();
	Assert.Equal((0.5f, 0.5f, -1f), (s.pitch, s.roll, s.yaw));
    }

    [Fact]
    public void ActionsAndEventSwitchIt()
    {
	arc.DisableAction(null);
	var s = Fly();
	arc.OnUpdate();
	Assert.Equal((0f, 0.4f, 0f, "Disabled"), (s.pitch, s.roll, s.yaw, arc.status));
	arc.ToggleAction(null);
	arc.OnUpdate();
	Assert.Equal("Enabled", arc.status);
	arc.Toggle();
	arc.OnUpdate();
	Assert.Equal("Disabled", arc.status);
    }

    [Fact]
    public void WindowSwitchOnActiveVesselOnly()
    {
	vessel.isActiveVessel = false;
	GUILayout.click = true;
	RenderingManager.postDraw();
	// The click stays unused because no toggle is drawn for an inactive vessel.
	Assert.True(GUILayout.click);
	vessel.isActiveVessel = true;
	RenderingManager.postDraw();
	arc.OnUpdate();
	Assert.Equal("Disabled", arc.status);
    }
}
