/*
 * Recycles level piece GameObjects, grouped by definition. Get hands out a pooled piece,
 * reactivated, or instantiates a new one at the origin, and queues either as visible. Update sends
 * the oldest visible piece back, deactivated, once four are visible. A level load sends them all
 * back.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[AddComponentMenu("Level/Level Piece Pool")]
public class LevelPiecePool : MonoBehaviour {
    int maxCountInStack = 2;
    int maxVisibleCount = 4;

    Dictionary<LevelPieceDef, Queue<LevelPiece>> pool = new Dictionary<LevelPieceDef, Queue<LevelPiece>>();
    Queue<LevelPiece> visibleLevelPieces = new Queue<LevelPiece>();

    static LevelPiecePool instance = null;

    void Awake() {
        // Only the first pool registers itself; any later one removes its own component.
        if (instance != null) {
            Destroy(this);
            return;
        }

        instance = this;
    }

    void Update() {
        // At most one piece is recycled per frame. For example, after a fourth Get the next Update
        // pools the first piece, leaving three visible.
        if (visibleLevelPieces.Count >= maxVisibleCount) {
            LevelPiece oldestPiece = visibleLevelPieces.Dequeue();
            Add(oldestPiece);
        }
    }

    public void Add(LevelPiece piece) {
        if (piece == null) {
            Debug.LogError("NULL new piece added.");
            return;
        }

        if (!pool.ContainsKey(piece.Definition)) {
            pool.Add(piece.Definition, new Queue<LevelPiece>());
        }

        // Add leaves the visible queue untouched; both callers here dequeue the piece before
        // adding it.
        piece.GeomInstance.SetActive(false);

        Log("Adding " + piece.GeomInstance + " into pool.");
        pool[piece.Definition].Enqueue(piece);
    }

    public LevelPiece Get(LevelPieceDef pieceDef) {
        if (pool.ContainsKey(pieceDef) && pool[pieceDef].Count > 0) {
            LevelPiece found = pool[pieceDef].Dequeue();
            found.GeomInstance.SetActive(true);

            visibleLevelPieces.Enqueue(found);

            Log("Getting " + found.GeomInstance);
            return found;
        }

        GameObject go = Instantiate(pieceDef.geomPrefab, Vector3.zero, Quaternion.identity) as GameObject;
        LevelPiece newPiece = new LevelPiece(pieceDef, go);

        visibleLevelPieces.Enqueue(newPiece);

        Log("Creating new " + newPiece.GeomInstance);
        return newPiece;
    }

    void OnLevelWasLoaded(int index) {
        while (visibleLevelPieces.Count > 0) {
            Add(visibleLevelPieces.Dequeue());
        }
    }

    void Log(string message) {
        Debug.Log(message);
    }
}
