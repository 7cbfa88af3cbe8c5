/*
 * Places a level piece at a position and rotation and parents it under the pool. When checkPool is
 * set the piece is taken from the pool; otherwise the definition's prefab is instantiated.
 */
using UnityEngine;

[AddComponentMenu("Level/Builder")]
public class LevelBuilder : MonoBehaviour {
    public static LevelPiece CreateLevelPiece(ref LevelPiecePool pool, bool checkPool, LevelPieceDef piece, Vector3 position, Quaternion rotation) {
        // pool.Get creates a piece itself when none is pooled, so with checkPool set the else
        // branch always does the positioning.
        LevelPiece levelPiece = checkPool ? pool.Get(piece) : null;
        if (levelPiece == null) {
            GameObject geom = Instantiate(piece.geomPrefab, position, rotation) as GameObject;
            levelPiece = new LevelPiece(piece, geom);
        } else {
            levelPiece.GeomInstance.transform.position = position;
            levelPiece.GeomInstance.transform.rotation = rotation;
        }

        levelPiece.GeomInstance.transform.parent = pool.transform;

        return levelPiece;
    }
}
