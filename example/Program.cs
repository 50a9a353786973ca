// Does the hosts' part: the loader creates the plug-in and Unity calls its Awake; then the game
// tries to break each door hinge (one an argument) and runs one physics step.
using System;
using System.Globalization;
using System.Reflection;
using IndestructibleDoors;
using UnityEngine;

typeof(Plugin).GetMethod("Awake", BindingFlags.Instance | BindingFlags.NonPublic)!.Invoke(new Plugin(), null);
foreach (string arg in args)
{
    var hinge = new PhysGrabHinge { broken = true, dead = true };
    if (float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out float limit))
        hinge.joint = new HingeJoint { breakForce = limit, breakTorque = limit };
    hinge.HingeBreakImpulse();
    hinge.DestroyHinge();
    hinge.FixedUpdate();
    string joint = hinge.joint == null ? "sem joint" : $"joint {hinge.joint.breakForce}/{hinge.joint.breakTorque}";
    Console.WriteLine($"{arg}: {joint}, broken {hinge.broken}, dead {hinge.dead}");
}
