// A small replacement of the NGUI widgets the game uses: state only, and TweenScale's ping-pong.
// Clicks are OnClick messages sent to the tapped object.
using UnityEngine;

public class UIWidget : MonoBehaviour {
    public float alpha = 1;
}

public class UILabel : UIWidget {
    public string text = "";
}

public class UIProgressBar : MonoBehaviour {
    public float value;
    public float alpha = 1;
}

public class UIButton : MonoBehaviour {
    public bool isEnabled = true;
}

public class UIButtonScale : MonoBehaviour {
}

public class UIToggle : MonoBehaviour {
    public bool value;
}

/// <summary>While enabled, ping-pongs localScale between from and to over duration seconds.</summary>
public class TweenScale : MonoBehaviour {
    public Vector3 from = Vector3.one;
    public Vector3 to = Vector3.one;
    public float duration = 1;
    float elapsed;

    void Update() {
        elapsed += Time.deltaTime;
        transform.localScale = Vector3.Lerp(from, to, Mathf.PingPong(elapsed / duration, 1));
    }
}
