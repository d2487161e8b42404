/// <summary>
/// Runs a logo screen. It fades the object named "fade" out, waits `wait` seconds, fades it back in
/// and then loads scene 5, while moving this object slowly forward; Start keeps the screen from
/// sleeping.
/// </summary>
[System.Serializable]
public class LogoScript : UnityEngine.MonoBehaviour {
    public float wait;
    public float inc;
    public LogoScript() => wait = 3;
    public virtual void Start() => UnityEngine.Screen.sleepTimeout = UnityEngine.SleepTimeout.NeverSleep;
    public virtual void Update() {
        UnityEngine.GUITexture fade = UnityEngine.GameObject.Find("fade").guiTexture;
        UnityEngine.Color color;
        // inc stays 0 until the fade is fully clear, so the fade-out runs only before the wait
        // begins; at 2 per second it takes about 0.5 s from opaque.
        if (inc == 0 && fade.color.a > 0) {
            color = fade.color;
            color.a -= UnityEngine.Time.deltaTime * 2;
            fade.color = color;
        }
        if (fade.color.a <= 0) inc += UnityEngine.Time.deltaTime;
        if (inc >= wait && fade.color.a < 1) {
            color = fade.color;
            color.a += UnityEngine.Time.deltaTime * 0.5f;
            fade.color = color;
        }
        // At 0.5 per second the fade-in takes about 2 s from clear before the scene loads.
        if (inc >= wait && fade.color.a >= 1) UnityEngine.Application.LoadLevel(5);
        transform.Translate(0f, 0f, UnityEngine.Time.deltaTime * 0.25f);
    }
}
