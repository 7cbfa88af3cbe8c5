using UnityEngine;

/// <summary>
/// Sits on a level piece's prefab in Resources and holds the piece's definition.
/// </summary>
public class NextLevelPiece : MonoBehaviour {
    public LevelPieceDef PieceDef;
}
