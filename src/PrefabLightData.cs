/*
 * Per-prefab lightmap indices and scale-offsets; clone returns a new instance that shares the same
 * two arrays.
 */
using UnityEngine;

[System.Serializable]
public class PrefabLightData
{
    public string prefabName = "";
    public int[] lightmapIndex = new int[]{1};
    public Vector4[] lightmapScaleOffset = new Vector4[]{ Vector4.zero };

    public PrefabLightData clone() {
      return new PrefabLightData() { prefabName = this.prefabName, lightmapIndex = this.lightmapIndex, lightmapScaleOffset = this.lightmapScaleOffset };
    }
}
