using UnityEngine;

/// <summary>
/// The game's shared data, on the object named "data_exchange", kept across scenes: the stored
/// coins, the volumes, the characters and the picked one, the level time deltas and the sign-in
/// state.
/// </summary>
public class data_exchange : MonoBehaviour {
    public int CoinsCollected;
    public float SoundVolume = 1;
    public float MusicVolume = 1;
    public character_equipment[] characters_list;
    /// <summary>Seconds a checkpoint gives less, per car level; entry 0 is level 1.</summary>
    public float[] levelDeltaTimes;
    public bool FirstAcces = true;
    public bool Logged;

    character_equipment characterActive;

    /// <summary>The picked character, the first of the list until one is picked.</summary>
    public character_equipment CharacterActive {
        get { return characterActive ?? characters_list[0]; }
        set { characterActive = value; }
    }

    void Awake() {
        DontDestroyOnLoad(gameObject);
    }

    public float GetLeveldeltaTime(int index) {
        return levelDeltaTimes[index];
    }
}
