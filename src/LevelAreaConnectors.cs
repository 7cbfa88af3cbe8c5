/*
 * Describes how a level area links to the area named NextLevelAreaName: the connector pieces'
 * asset path, their stored prefab paths, and the lightmaps LevelArea applies for that transition.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class LevelAreaConnectors {
    public string NextLevelAreaName;

    public string ConnectorLevelPiecesAssetPath;

    public string ConnectorLightmapPath;

    [SerializeField]
    [HideInInspector]
    string[] connectorPieceFiles;
    public string[] ConnectorPieceFiles { get { return connectorPieceFiles; } }

    [HideInInspector]
    [SerializeField]
    public List<Texture2D> Lightmaps = new List<Texture2D>();

    public void SetConnectorPieceFiles(ref string[] files) {
        connectorPieceFiles = files;
    }
}
