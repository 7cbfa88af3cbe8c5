using System;
using UnityEngine;

public static class MathUtility {
    /// <summary>
    /// Orders textures by name, as lightmap slots are numbered.
    /// </summary>
    public static int Compare(Texture2D a, Texture2D b) {
        return String.CompareOrdinal(a.name, b.name);
    }
}
