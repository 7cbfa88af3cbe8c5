using UnityEngine;

/// <summary>
/// Builds the road: in each area its intro piece, then Min to Max random pieces, then a connector
/// into the next area, each piece at the joint the previous one picks. Before play it builds one
/// piece a frame; then one more each time the player's car enters a piece, while the pool
/// recycles the pieces behind.
/// </summary>
[AddComponentMenu("Level/Level Piece Preloader")]
public class LevelPiecePreloader : MonoBehaviour {
    public LevelArea StartArea;
    public LevelPiecePool Pool;
    /// <summary>Fewer than the pool keeps visible, so that none is recycled under the car.</summary>
    public int PiecesBeforePlay = 2;

    LevelArea area;
    LevelArea nextArea;
    int piecesLeft;
    int built;
    LevelPiece lastPiece;

    public float LoadedPercentage { get { return Mathf.Clamp01((float)built / PiecesBeforePlay); } }

    void Start() {
        nextArea = StartArea;
        LevelPieceInstance.Enter += OnEnterPiece;
    }

    void OnDestroy() {
        LevelPieceInstance.Enter -= OnEnterPiece;
    }

    void Update() {
        if (built < PiecesBeforePlay) {
            BuildNextPiece();
        }
    }

    void OnEnterPiece(Collider other, GameObject piece) {
        if (built >= PiecesBeforePlay && other.transform.root.gameObject == Car.PlayerCar.gameObject) {
            BuildNextPiece();
        }
    }

    void BuildNextPiece() {
        NextLevelPiece next;
        if (nextArea != null) {
            area = nextArea;
            nextArea = null;
            area.GenerateNextPieceList();
            area.SetSkyboxMaterial();
            area.SpawnAreaLight();
            area.SetMainAreaLightmaps();
            next = area.GetIntroPiece();
            piecesLeft = Random.Range(area.MinLevelPieceToSpawn, area.MaxLevelPieceToSpawn + 1);
        } else if (piecesLeft > 0) {
            piecesLeft--;
            next = area.GetNextPiece();
        } else {
            string areaName = area.NextAreaConnectors[Random.Range(0, area.NextAreaConnectors.Length)].NextLevelAreaName;
            next = area.GetConnectionPiece(areaName);
            area.SetConnectorLightmaps(areaName);
            nextArea = Resources.Load(areaName, typeof(LevelArea)) as LevelArea;
        }

        Vector3 position = transform.position;
        Quaternion rotation = transform.rotation;
        if (lastPiece != null) {
            Transform joint = lastPiece.GeomInstance.transform.Find(lastPiece.Definition.GetNextConnection().jointName);
            position = joint.position;
            rotation = joint.rotation;
        }
        lastPiece = LevelBuilder.CreateLevelPiece(ref Pool, true, next.PieceDef, position, rotation);
        built++;
    }
}
