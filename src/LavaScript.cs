/// <summary>
/// Animates the shader float "_timer" on this object's material as a ramp from 0 to 1 that advances
/// in steps about every 0.04 s and wraps back to 0.
/// </summary>
[System.Serializable]
public class LavaScript : UnityEngine.MonoBehaviour {
    public float speed;
    public float offsetX;
    public float stutter;
    public LavaScript() => speed = 1;
    public virtual void Start() {
    }
    public virtual void Update() {
        stutter += UnityEngine.Time.deltaTime;
        // Only the current frame's delta is added, times speed*3; at 60 fps with speed 1 a step
        // comes every third frame and adds about 0.05.
        if (stutter > 0.04f) {
            offsetX += UnityEngine.Time.deltaTime * (speed * 3);
            stutter = 0;
        }
        if (offsetX > 1) offsetX = 0;
        renderer.material.SetFloat("_timer", offsetX);
    }
}
