/// <summary>
/// Scrolls this object's main texture horizontally by moving its offset in steps about every 0.04
/// s, and wraps the offset back to 0 once it passes 1.
/// </summary>
[System.Serializable]
public class ScrollFast : UnityEngine.MonoBehaviour {
    public float speed;
    public float offsetX;
    public float stutter;
    public ScrollFast() => speed = 1;
    public virtual void Start() {
    }
    public virtual void Update() {
        stutter += UnityEngine.Time.deltaTime;
        if (stutter > 0.04f) {
            offsetX += UnityEngine.Time.deltaTime * (speed * 3);
            stutter = 0;
        }
        // The offset is reset to 0 rather than reduced by 1, so any overshoot past 1 is dropped.
        if (offsetX > 1) offsetX = 0;
        renderer.material.mainTextureOffset = new UnityEngine.Vector2(offsetX, 0f);
    }
}
