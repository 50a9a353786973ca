using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

namespace IndestructibleDoors.Tests
{
    public class PluginTests
    {
        private static readonly StringWriter Log = new StringWriter();

        /// <summary>Loads the plug-in once as its hosts do: create it, then call its private Awake.</summary>
        static PluginTests()
        {
            Console.SetOut(Log);
            typeof(Plugin).GetMethod("Awake", BindingFlags.Instance | BindingFlags.NonPublic)!.Invoke(new Plugin(), null);
        }

        [Fact]
        public void LoadLogsPatchedAndMissingMethodsAndThatItLoaded()
        {
            string log = Log.ToString();
            Assert.Contains("[Info   :Indestructible Doors] Patch em PhysGrabHinge.HingeBreakImpulse", log);
            Assert.Contains("Patch em PhysGrabHinge.DestroyHinge", log);
            Assert.Contains("[Warning:Indestructible Doors] Método não encontrado", log);
            Assert.Contains("carregado", log);
        }

        [Fact]
        public void VetoLeavesAnIntactHingeAsItWas()
        {
            var hinge = new PhysGrabHinge { joint = new HingeJoint() };
            hinge.HingeBreakImpulse();
            hinge.DestroyHinge();
            Assert.NotNull(hinge.joint);
            Assert.False(hinge.broken || hinge.dead);
        }

        [Theory]
        [InlineData(500f)]
        [InlineData(float.NegativeInfinity)]
        public void ReinforceMakesTheJointUnbreakableAndClearsTheFlags(float limit)
        {
            var joint = new HingeJoint { breakForce = limit, breakTorque = limit };
            var hinge = new PhysGrabHinge { joint = joint, broken = true, dead = true };
            hinge.FixedUpdate();
            Assert.Equal(float.PositiveInfinity, joint.breakForce);
            Assert.Equal(float.PositiveInfinity, joint.breakTorque);
            Assert.False(hinge.broken || hinge.dead);
        }

        [Fact]
        public void ReinforceClearsTheFlagsOfAHingeWithNoJoint()
        {
            var hinge = new PhysGrabHinge { broken = true, dead = true };
            hinge.FixedUpdate();
            Assert.False(hinge.broken || hinge.dead);
        }
    }
}
