using System;
using System.Collections.Generic;
using System.IO;

using UnityEngine;

[ShowScriptableObjectAttribute]
public class LevelArea : ScriptableObject {
    public string IntroPiecesAssetPath = "";
    [SerializeField]
    // Stores Prefab Path
    private string[] introPieceFiles = null;

    public string LevelPiecesAssetPath = "";
    [SerializeField]
    // Stores Prefab Path
    private string[] levelPiecesFiles = null;
    List<string> currentLevelPieceFiles;


    public string LightmapsPath = "";
    
#if UNITY_EDITOR
    public static int MainAreaLightmapOffset = 1;
#else
    public static int MainAreaLightmapOffset = 0;
#endif

    public GameObject AreaLight = null;
    public Material SkyboxMaterial = null;

    public int MinLevelPieceToSpawn = 1;
    public int MaxLevelPieceToSpawn = 5;

    public LevelAreaConnectors[] NextAreaConnectors = new LevelAreaConnectors[0];

    [HideInInspector]
    [SerializeField]
    public List<Texture2D> lightmaps = new List<Texture2D>();

    public void SetIntroPieceFiles(ref string[] files) {
        introPieceFiles = files;
    }

    public void SetLevelPieceFiles(ref string[] files) {
        levelPiecesFiles = files;
    }

    public NextLevelPiece GetIntroPiece() {
        return Resources.Load(introPieceFiles[UnityEngine.Random.Range(0, introPieceFiles.Length)], typeof(NextLevelPiece)) as NextLevelPiece;
    }

    public void GenerateNextPieceList() {
        currentLevelPieceFiles = new List<string>(levelPiecesFiles);
    }

    public NextLevelPiece GetNextPiece() {
        if (currentLevelPieceFiles.Count == 0) {
            currentLevelPieceFiles.AddRange(levelPiecesFiles);
        }

        int index = UnityEngine.Random.Range(0, currentLevelPieceFiles.Count);
        NextLevelPiece returnPieces = Resources.Load(currentLevelPieceFiles[index], typeof(NextLevelPiece)) as NextLevelPiece;
        currentLevelPieceFiles.RemoveAt(index);

        return returnPieces;
    }

    private LevelAreaConnectors GetNextAreaConnector(string areaName) {
        Debug.Log(areaName);
        if (NextAreaConnectors == null || NextAreaConnectors.Length == 0) {
            Debug.LogException(new Exception("Missing NextAreaConnectors for " + name));
            return null;
        }

        int nextNameIndex = -1;
        for (int i = 0; i < NextAreaConnectors.Length; ++i) {
            if (NextAreaConnectors[i].NextLevelAreaName == areaName) {
                nextNameIndex = i;
                break;
            }
        }

        if (nextNameIndex < 0) {
            Debug.LogException(new Exception("Failed to find next area index for " + areaName + " from " + name));
            return null;
        }

        if (String.IsNullOrEmpty(NextAreaConnectors[nextNameIndex].ConnectorLevelPiecesAssetPath)) {
            Debug.LogException(new Exception("Missing ConnectorLevelPiecesAssetPath for " + NextAreaConnectors[nextNameIndex].NextLevelAreaName + " of " + name));
            return null;
        }

        Debug.Log("Got " + NextAreaConnectors[nextNameIndex].ConnectorLevelPiecesAssetPath);
        return NextAreaConnectors[nextNameIndex];
    }

    public NextLevelPiece GetConnectionPiece(string areaName) {
        Debug.Log(Time.time + " Getting connection piece from " + name + " to " + areaName);
        string[] connectorFiles = GetNextAreaConnector(areaName).ConnectorPieceFiles;

        return Resources.Load(connectorFiles[UnityEngine.Random.Range(0, connectorFiles.Length)], typeof(NextLevelPiece)) as NextLevelPiece;
    }

    public void SetSkyboxMaterial() {
        Skybox skybox = Camera.main.GetComponent<Skybox>();
        if (skybox) {
            skybox.material = SkyboxMaterial;
        }
    }

    public void SpawnAreaLight() {
        if (AreaLight == null) {
            return;
        }

        GameObject tempLight = GameObject.FindGameObjectWithTag("AreaLightParent");
        if (tempLight == null) {
            tempLight = new GameObject("AreaLight");
            tempLight.tag = "AreaLightParent";
        }

        for (int i = 0; i < tempLight.transform.childCount; ++i) {
            Destroy(tempLight.transform.GetChild(i).gameObject);
        }

        GameObject area_light = Instantiate(AreaLight) as GameObject;
        area_light.transform.parent = tempLight.transform;
    }

    public void SetMainAreaLightmaps() {
        lightmaps.Sort(MathUtility.Compare);
        LightmapUtility.SetLightMaps(lightmaps.ToArray(), MainAreaLightmapOffset);
    }

    public void SetConnectorLightmaps(string areaName) {
        List<Texture2D> lightmaps = GetNextAreaConnector(areaName).Lightmaps;
        if (lightmaps == null || lightmaps.Count == 0) {
            return;
        }

        lightmaps.Sort(MathUtility.Compare);
        LightmapUtility.SetLightMaps(lightmaps.ToArray(), 0);
    }

    public void DumpInitialFiles() {
        if (introPieceFiles.Length <= 0) {
            Debug.Log("There is no intro pieces for " + name);
            return;
        }

        StringWriter output = new StringWriter();
        output.WriteLine(name + " has intro piece: ");
        foreach (string i in introPieceFiles) {
            output.WriteLine(i);
        }

        Debug.Log(output);
    }

    public void DumpLevelPiecesFiles() {
        if (levelPiecesFiles.Length <= 0) {
            Debug.Log("There is no random level pieces for " + name);
            return;
        }

        StringWriter output = new StringWriter();
        output.WriteLine(name + " has random level piece: ");
        foreach (string i in levelPiecesFiles) {
            output.WriteLine(i);
        }

        Debug.Log(output);
    }
}
