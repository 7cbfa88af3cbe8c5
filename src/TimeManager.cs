/*
 * Counts a round timer down to zero and raises TimesUp once when it gets there. RequestAddTime
 * extends the time, raises TimeAdded and re-arms TimesUp. It also tracks time since Start and time
 * used, and exposes itself through a static Instance.
 */
using UnityEngine;

public class TimeManager : MonoBehaviour {
    private static TimeManager instance;
    public static System.Action TimesUp;
    public static System.Action TimeAdded;
    private float currentTimeLeft;
    private float totalAddedTime;

    private bool timesupTriggered;

    public float timeFromStart;

    void Awake()
    {
        if (instance != null)
        {
            Debug.LogError("Multiple TimeManager instances");
        }
        instance = this;
        timesupTriggered = false;
    }

    public static TimeManager Instance { get { return instance; } }
    /// <summary>
    /// Used time is all time added minus what remains; after adding 30 and 10 with 12 left, it is
    /// 28.
    /// </summary>
    public float TotalUsedTime { get { return totalAddedTime - currentTimeLeft;} }
    public float TimeLeft { get { return currentTimeLeft; } }

    void Start()
    {
        timeFromStart = 0;
    }

    void OnDestroy()
    {
        instance = null;
    }

	void Update () {
        currentTimeLeft = Mathf.Max(currentTimeLeft - Time.deltaTime, 0);

        // If nobody is subscribed when time reaches zero, the flag stays clear, so the event fires
        // on a later frame once someone listens.
        if (currentTimeLeft <= 0 && !timesupTriggered && TimesUp != null)
        {
            timesupTriggered = true;
            TimesUp();
        }

        timeFromStart += Time.deltaTime;
	}

    public void RequestAddTime(float timeToAdd)
    {
        currentTimeLeft += timeToAdd;
        totalAddedTime += timeToAdd;
        if (TimeAdded != null)
        {
            TimeAdded();
        }
        timesupTriggered = false;
    }

    public float TimeFromStart { get { return timeFromStart; } }
}
