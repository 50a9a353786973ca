/*
 * Keeps PhysGrabHinge door hinges from breaking, using two Harmony patches applied once at plugin
 * load. One patch stops a list of break-related methods from running. The other runs after every
 * physics step to keep the hinge joint unbreakable and to clear its broken and dead fields.
 */
using System.Collections.Generic;
using System.Reflection;
using BepInEx;
using BepInEx.Logging;
using HarmonyLib;
using UnityEngine;

namespace IndestructibleDoors
{
    [BepInPlugin("com.exemplo.indestructibledoors", "Indestructible Doors", "2.0.0")]
    public class Plugin : BaseUnityPlugin
    {
        internal static ManualLogSource Log = null!;

        private void Awake()
        {
            // Log must be set before PatchAll, because TargetMethods writes to it while the
            // patches are being resolved.
            Log = Logger;
            // PatchAll finds every [HarmonyPatch] class in this assembly, so both patch classes
            // below are applied here.
            new Harmony("com.exemplo.indestructibledoors").PatchAll();
            Log.LogInfo("Indestructible Doors v2 carregado.");
        }
    }
    // ====================================================================
    //  Veta a quebra de dobradiça nos métodos candidatos abaixo.
    // ====================================================================
    [HarmonyPatch]
    internal static class BlockBreakPatch
    {
        // Métodos candidatos do jogo. Os que não existirem geram apenas
        // um aviso no log e são ignorados.
        private static readonly string[] Names =
        {
            "HingeBreakImpulse", "HingeBreakRPC",
            "DestroyHinge", "DestroyHingeRPC",
            "OnJointBreak"
        };

        /// <summary>
        /// Harmony calls this instead of using a fixed target, and each method yielded here gets
        /// the Prefix below.
        /// </summary>
        private static IEnumerable<MethodBase> TargetMethods()
        {
            foreach (string name in Names)
            {
                MethodInfo m = AccessTools.Method(typeof(PhysGrabHinge), name);
                if (m == null)
                {
                    Plugin.Log.LogWarning($"Método não encontrado: PhysGrabHinge.{name}");
                    continue;
                }
                Plugin.Log.LogInfo($"Patch em PhysGrabHinge.{name}");
                yield return m;
            }
        }

        /// <summary>
        /// Returning false makes Harmony skip the original method body, so the hinge-breaking code
        /// never runs.
        /// </summary>
        private static bool Prefix() => false;
    }

    // ====================================================================
    //  Após cada FixedUpdate, esta postfix restaura limites infinitos
    //  da joint e remove as flags de quebra.
    // ====================================================================
    [HarmonyPatch(typeof(PhysGrabHinge), "FixedUpdate")]
    internal static class ReinforcePatch
    {
        /// <summary>
        /// These accessors are built once and return references to the private fields, so the
        /// per-step postfix can assign to them without a reflection lookup each time.
        /// </summary>
        private static readonly AccessTools.FieldRef<PhysGrabHinge, HingeJoint> JointRef =
            AccessTools.FieldRefAccess<PhysGrabHinge, HingeJoint>("joint");

        private static readonly AccessTools.FieldRef<PhysGrabHinge, bool> BrokenRef =
            AccessTools.FieldRefAccess<PhysGrabHinge, bool>("broken");

        private static readonly AccessTools.FieldRef<PhysGrabHinge, bool> DeadRef =
            AccessTools.FieldRefAccess<PhysGrabHinge, bool>("dead");

        private static void Postfix(PhysGrabHinge __instance)
        {
            // The null check covers hinges that have no joint assigned.
            HingeJoint? j = JointRef(__instance);
            if (j != null)
            {
                // The IsPositiveInfinity check avoids writing the joint on every physics step once it
                // is already unbreakable.
                if (!float.IsPositiveInfinity(j.breakForce)) j.breakForce = float.PositiveInfinity;
                if (!float.IsPositiveInfinity(j.breakTorque)) j.breakTorque = float.PositiveInfinity;
            }
            // These are reset after every FixedUpdate, so a break flag set during that step is
            // undone right after it.
            BrokenRef(__instance) = false;
            DeadRef(__instance) = false;
        }
    }
}
