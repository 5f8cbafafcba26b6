/*
 * Each fly-by-wire tick, this part module replaces the pilot's pitch, roll and yaw commands with
 * outputs that push the vessel's angular velocity toward a target rate set by that input. A small
 * draggable window hides when the vessel is not active. The isActive flag is shared by the action
 * groups, the Toggle event and the window checkbox, and OnUpdate mirrors it into status.
 */
using System;
using UnityEngine;

public class AttitudeRateController : PartModule
{
    static System.Random rng = new System.Random();

    static float k1 = -1.0f / 8.0f;
    static float k2 = 10;

    [KSPField(guiName = "Status", guiActive = true)]
    public string status;

    [KSPField(isPersistant = true)]
    private bool isActive = true;

    private bool debug = false;

    static int winID = rng.Next();

    /// <summary>
    /// Only the top 20-pixel strip of the window acts as the drag handle.
    /// </summary>
    static Rect winDrag = new Rect(0, 0, 10000, 20);
    [KSPField(isPersistant = true)]
    private Rect winRect = defaultWinRect;
    static Rect defaultWinRect = new Rect(Screen.width - 50, Screen.height - 200, 50, 50);

    public override void OnStart(PartModule.StartState state)
    {
	print("AttitudeRateController.OnStart");
	if (vessel != null) {
	    vessel.OnFlyByWire += flyByWire;
	    RenderingManager.AddToPostDrawQueue(3, new Callback(OnGui));
	}
    }

    public override void OnUpdate()
    {
	status = isActive ? "Enabled" : "Disabled";
    }

    private void flyByWire(FlightCtrlState s)
    {
	Vector3d velocity = vessel.transform.InverseTransformDirection(vessel.rigidbody.angularVelocity);

	// Local x, y and z angular rates are paired with pitch, roll and yaw respectively.
	float p = control((float)velocity.x, s.pitch);
	float r = control((float)velocity.y, s.roll);
	float y = control((float)velocity.z, s.yaw);

	if (debug) {
	    print(String.Format("     {0,8} {1,8} {2,8}", "Pitch", "Roll", "Yaw"));
	    print(String.Format("AV:  {0,8:f3} {1,8:f3} {2,8:f3}", velocity.x, velocity.y, velocity.z));
	    print(String.Format("IN:  {0,8:f3} {1,8:f3} {2,8:f3}", s.pitch, s.roll, s.yaw));
	    print(String.Format("OUT: {0,8:f3} {1,8:f3} {2,8:f3}", p, r, y));
	}

	// Outputs are always computed, but pilot input is only overwritten when enabled.
	if (isActive) {
	    s.pitch = p;
	    s.roll = r;
	    s.yaw = y;
	}
    }

    private float control(float rate, float input) {
	// Target rate is k1 times input, so full input 1 asks for -0.125; with rate 0, (0 + 0.125) *
	// 10 = 1.25 clamps to 1.
	float zero = k1 * input;
	return Mathf.Clamp((rate - zero) * k2, -1, 1);
    }

    [KSPAction("Enable")]
    public void EnableAction(KSPActionParam param)
    {
	isActive = true;
    }

    [KSPAction("Disable")]
    public void DisableAction(KSPActionParam param)
    {
	isActive = false;
    }

    [KSPAction("Toggle")]
    public void ToggleAction(KSPActionParam param)
    {
	Toggle();
    }

    [KSPEvent(guiName = "Toggle", guiActiveUnfocused = true, externalToEVAOnly = true, guiActive = true, unfocusedRange = 2.0f)]
    public void Toggle()
    {
	isActive = !isActive;
    }

    // Hide the window if it is not the active vessel. Like what the
    // stock interface does.
    private void OnGui()
    {
	if (vessel.isActiveVessel) {
	    // "GUILayout.Window" returns a new "Rect" that is required to
	    // display the window correctly. The size and location need to
	    // be adjusted to match the contents.
	    Rect newRect = GUILayout.Window(winID, winRect, OnWindow, "ARC");
	    if (newRect != winRect) {
		// Updating the static default makes modules created later start at this window position.
		defaultWinRect = winRect = newRect;
	    }
	}
    }

    private void OnWindow(int id)
    {
	GUI.DragWindow(winDrag);
	isActive = GUILayout.Toggle(isActive, "On");
    }}
