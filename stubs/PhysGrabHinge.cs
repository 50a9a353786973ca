// Stand-in for the game's door hinge: only the members that src/Plugin.cs uses.
using UnityEngine;

public class PhysGrabHinge : MonoBehaviour
{
    public HingeJoint joint;
    public bool broken;
    public bool dead;

    // The game's physics step; it does nothing more here.
    public void FixedUpdate()
    {
    }

    public void HingeBreakImpulse() => Break();

    public void DestroyHinge() => Break();

    private void Break()
    {
        broken = true;
        dead = true;
        joint = null;
    }
}
