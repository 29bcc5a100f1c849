/*
 * Static calls for a store review prompt and single or double taptic feedback; each body is empty,
 * so calling them has no effect.
 */
using UnityEngine;

public class IOSToolManager {
    public static void Review()
    {
    }

    public static void TapticSingle()
    {
    }


    public static void TapticDouble()
    {
    }
}
