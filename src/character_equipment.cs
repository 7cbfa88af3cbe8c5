using System;

/// <summary>
/// A playable character: its name, which also names its car's prefab in Resources, and its car's
/// level, which counts from 1.
/// </summary>
[Serializable]
public class character_equipment {
    public string Name;
    public int Car_level = 1;
}
