/*
 * Change-detecting setters write the new value into the referenced field only when it differs from
 * the current one. They return whether they wrote, so a caller can skip follow-up work when
 * nothing changed.
 */
using UnityEngine;

// Helper methods for ParticleSystems (ported from UnityEngine.UI.SetPropertyUtility)
namespace UiParticles
{
    internal static class SetPropertyUtility
    {
        public static bool SetColor(ref Color currentValue, Color newValue)
        {
            // The four channels are compared with exact float equality, so any tiny difference
            // counts as a change. A NaN channel never compares equal and is always reported as
            // changed.
            if (currentValue.r == newValue.r && currentValue.g == newValue.g && currentValue.b == newValue.b && currentValue.a == newValue.a)
                return false;

            currentValue = newValue;
            return true;
        }

        public static bool SetStruct<T>(ref T currentValue, T newValue) where T : struct
        {
            if (currentValue.Equals(newValue))
                return false;

            currentValue = newValue;
            return true;
        }

        public static bool SetClass<T>(ref T currentValue, T newValue) where T : class
        {
            // Two nulls count as unchanged, and a null current with a non-null new value counts as
            // changed. Otherwise the current value's Equals decides.
            if ((currentValue == null && newValue == null) || (currentValue != null && currentValue.Equals(newValue)))
                return false;

            currentValue = newValue;
            return true;
        }
    }
}
