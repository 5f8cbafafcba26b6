// The game's part: a frame a line from standard input.
using System;
using UnityEngine;

class Example
{
    static void Main()
    {
	var vessel = new Vessel();
	var arc = new AttitudeRateController { vessel = vessel };
	arc.OnStart(PartModule.StartState.Flying);
	// Six numbers set the spin x y z and the pitch, roll and yaw input, and print the adjusted
	// input; "click" arms a GUI click; a method name invokes that action or event with null
	// arguments.
	for (string line; (line = Console.ReadLine()) != null;) {
	    var w = line.Split(' ');
	    var m = typeof(AttitudeRateController).GetMethod(line);
	    if (w.Length == 6) {
		var n = Array.ConvertAll(w, float.Parse);
		vessel.rigidbody.angularVelocity = new Vector3d(n[0], n[1], n[2]);
		var s = new FlightCtrlState { pitch = n[3], roll = n[4], yaw = n[5] };
		vessel.OnFlyByWire(s);
		Console.WriteLine($"{s.pitch} {s.roll} {s.yaw}");
	    } else if (line == "click") {
		GUILayout.click = true;
	    } else if (m != null && (m.IsDefined(typeof(KSPAction), false) || m.IsDefined(typeof(KSPEvent), false))) {
		m.Invoke(arc, new object[m.GetParameters().Length]);
	    }
	    // Every line, whatever it held, then gets a draw pass and an update before the status
	    // prints.
	    RenderingManager.postDraw();
	    arc.OnUpdate();
	    Console.WriteLine(arc.status);
	}
    }
}
