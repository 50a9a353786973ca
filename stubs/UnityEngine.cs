// Stand-in for the Unity engine: only the members that src/Plugin.cs uses.
namespace UnityEngine
{
    public class MonoBehaviour
    {
    }

    public class HingeJoint
    {
        public float breakForce = float.PositiveInfinity;
        public float breakTorque = float.PositiveInfinity;
    }
}
