/*
 * Marks a spawned level piece. On Start, a non-connector piece shifts its renderers' lightmap
 * indices by LevelArea.MainAreaLightmapOffset. Its trigger callbacks pass the other collider and
 * this piece's GameObject to static Enter and Exit handlers that every instance shares.
 */
using System;
using UnityEngine;

public class LevelPieceInstance : MonoBehaviour {
    public bool IsConnector = false;

    public static Action<Collider, GameObject> Enter;
    public static Action<Collider, GameObject> Exit;

    void Start() {
        if (IsConnector) {
            return;
        }
        Renderer[] levelPieceRenderers = GetComponentsInChildren<Renderer>();
        foreach (Renderer levelPieceRenderer in levelPieceRenderers) {
            // Renderers under a transform tagged DynamicObject keep their index; the check covers
            // the renderer's own transform and all its parents.
            if (!ParentsHasTag(levelPieceRenderer.transform, "DynamicObject")) {
                levelPieceRenderer.lightmapIndex += LevelArea.MainAreaLightmapOffset;
            }
        }
    }

    bool ParentsHasTag(Transform trans, string tag) {
        while (trans) {
            if (trans.CompareTag(tag))
                return true;
            trans = trans.parent;
        }

        return false;
    }

    void OnTriggerEnter(Collider collisionInfo) {
        if (Enter != null) {
            Enter(collisionInfo, this.gameObject);
        }
    }

    void OnTriggerExit(Collider collisionInfo) {
        if (Exit != null) {
            Exit(collisionInfo, this.gameObject);
        }        
    }
}
