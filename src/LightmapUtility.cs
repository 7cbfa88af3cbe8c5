using UnityEngine;

public static class LightmapUtility {
    /// <summary>
    /// Puts each map into the lightmap slot offset + i and keeps the slots below offset.
    /// </summary>
    public static void SetLightMaps(Texture2D[] maps, int offset) {
        LightmapData[] old = LightmapSettings.lightmaps;
        LightmapData[] lightmaps = new LightmapData[offset + maps.Length];
        for (int i = 0; i < offset; ++i) {
            lightmaps[i] = i < old.Length ? old[i] : new LightmapData();
        }
        for (int i = 0; i < maps.Length; ++i) {
            lightmaps[offset + i] = new LightmapData();
            lightmaps[offset + i].lightmapFar = maps[i];
        }
        LightmapSettings.lightmaps = lightmaps;
    }
}
