/*
 * Pairs a piece definition with the GameObject spawned for it; LevelPiecePool files pieces under
 * that definition.
 */
using UnityEngine;

public class LevelPiece {
    private LevelPieceDef def;

    private GameObject geomInstance;

    public LevelPiece(LevelPieceDef def, GameObject runtimeGeom) {
        this.def = def;
        this.geomInstance = runtimeGeom;
    }

    public LevelPieceDef Definition { get { return def; } }
    public GameObject GeomInstance { get { return geomInstance; } }
}
