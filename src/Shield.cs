using System;

/// <summary>
/// Hits the car can take from dynamic objects without slowing down.
/// </summary>
[Serializable]
public class Shield {
    public int shieldCount;

    public void ShieldImpact() {
        shieldCount--;
    }
}
