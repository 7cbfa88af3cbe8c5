/*
 * Picks one of a piece's connections at random, weighted by each connection's weight.
 */
using System;

using UnityEngine;

[Serializable]
public class LevelPieceConnection {
    public float weight;
    public string jointName;
}

[Serializable]
public class LevelPieceDef {
    public GameObject geomPrefab;
    public LevelPieceConnection[] connections;

    public LevelPieceConnection GetNextConnection() {
        float weightSum = 0;
        // With weights 1 and 3 the target lies in 0..4. A target of 2.5 is above the first running
        // sum of 1 and within 4, so the second connection is picked. An empty array returns null.
        float targetWeight = UnityEngine.Random.Range(0, GetTotalWeight());

        foreach (LevelPieceConnection c in connections) {
            weightSum += c.weight;
            if (targetWeight <= weightSum) {
                return c;
            }
        }

        return null;
    }

    private float GetTotalWeight() {
        float sum = 0;

        foreach (LevelPieceConnection c in connections) {
            sum += c.weight;
        }

        return sum;
    }
}
