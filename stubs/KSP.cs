// Stands in for Kerbal Space Program and Unity, which don't run here:
// only what the plug-in calls.
using System;

public delegate void Callback();

public class PartModule : UnityEngine.MonoBehaviour
{
    public enum StartState { Flying }
    public Vessel vessel;
    public virtual void OnStart(StartState state) { }
    public virtual void OnUpdate() { }
}

public class Vessel : UnityEngine.MonoBehaviour
{
    public bool isActiveVessel = true;
    public Action<FlightCtrlState> OnFlyByWire;
}

public class FlightCtrlState
{
    public float pitch, roll, yaw;
}

public record struct Vector3d(double x, double y, double z);

public static class RenderingManager
{
    // What the game draws each frame.
    public static Callback postDraw;
    public static void AddToPostDrawQueue(int queueSpot, Callback drawFunction) => postDraw += drawFunction;
}

public class KSPActionParam { }

public class KSPField : Attribute
{
    public string guiName;
    public bool guiActive, isPersistant;
}

public class KSPAction : Attribute
{
    public KSPAction(string guiName) { }
}

public class KSPEvent : Attribute
{
    public string guiName;
    public bool guiActive, guiActiveUnfocused, externalToEVAOnly;
    public float unfocusedRange;
}

namespace UnityEngine
{
    public class MonoBehaviour
    {
	public Transform transform = new Transform();
	public Rigidbody rigidbody = new Rigidbody();
	public static void print(object message) => Console.WriteLine(message);
    }

    // The vessel is not turned.
    public class Transform
    {
	public Vector3d InverseTransformDirection(Vector3d direction) => direction;
    }

    public class Rigidbody
    {
	public Vector3d angularVelocity;
    }

    public record struct Rect(float x, float y, float width, float height);

    public static class Screen
    {
	/// <summary>
	/// Fixed here; Unity reports the real screen size.
	/// </summary>
	public static int width = 1920, height = 1080;
    }

    public static class Mathf
    {
	public static float Clamp(float value, float min, float max) => Math.Clamp(value, min, max);
    }

    public static class GUI
    {
	public delegate void WindowFunction(int id);
	// No mouse moves here.
	public static void DragWindow(Rect position) { }
    }

    public static class GUILayout
    {
	// The player's click, set by the game and used up by a toggle.
	public static bool click;

	public static Rect Window(int id, Rect screenRect, GUI.WindowFunction func, string text)
	{
	    func(id);
	    return screenRect;
	}

	public static bool Toggle(bool value, string text)
	{
	    // No control is drawn: a pending click flips the value and is used up, where Unity reads
	    // real mouse input.
	    bool clicked = click;
	    click = false;
	    return value != clicked;
	}
    }
}
