using UnityEngine;

public class LoadingMapProgress : MonoBehaviour {
	public CarPreloader carPreloader;
	public LevelPiecePreloader levelpiecePreloader;
	public UIProgressBar ProgressBar;
    public MonoBehaviour LoadedListerner;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		if(ProgressBar != null){
			int count = 0;
			float progress = 0;
			// Only the level-piece preloader counts. Without it, the bar reads 0.
			if(levelpiecePreloader != null){
				count++;
				progress += levelpiecePreloader.LoadedPercentage;
			}
			ProgressBar.value = count > 0 ? progress/count : 0;

            // OnClick is sent every frame for as long as the bar reads full.
            if (LoadedListerner != null && Mathf.Approximately(ProgressBar.value, 1.0f))
            {
                LoadedListerner.SendMessage("OnClick");
            }
		}
	}
}
