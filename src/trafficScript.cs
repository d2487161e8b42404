/// <summary>
/// Moves this object along one local axis chosen by dir (0 down z, 1 up z, 2 up y) at speed units
/// per second. When it passes limit it jumps back to its starting coordinate. Each object first
/// waits a random delay, so a group does not move in step.
/// </summary>
[System.Serializable]
public class trafficScript : UnityEngine.MonoBehaviour {
    public float speed;
    public float limit;
    public float start;
    public int dir;
    public float offset;
    public trafficScript() {
        speed = 10;
        limit = -18;
    }
    public virtual void Start() {
        // dir 2 tracks y; any other value of dir stores z.
        start = dir == 2 ? transform.localPosition.y : transform.localPosition.z;
        // Range with int arguments returns 0, 1 or 2, since the maximum is excluded, so the delay
        // is whole seconds; 0 starts movement at once.
        offset = UnityEngine.Random.Range(0, 3);
    }
    public virtual void Update() {
        if (offset > 0) offset -= UnityEngine.Time.deltaTime; else {
            UnityEngine.Vector3 position;
            if (dir == 0) {
                position = transform.localPosition;
                position.z -= speed * UnityEngine.Time.deltaTime;
                transform.localPosition = position;
            }
            // With the defaults, a dir 0 object starting at z 10 travels 28 units, about 2.8 s,
            // before jumping back to z 10.
            if (dir == 0 && transform.localPosition.z < limit) {
                position = transform.localPosition;
                position.z = start;
                transform.localPosition = position;
            }
            if (dir == 1) {
                position = transform.localPosition;
                position.z += speed * UnityEngine.Time.deltaTime;
                transform.localPosition = position;
            }
            // For dir 1 and 2 limit must lie above the start, or this check holds from the first
            // move and the object stays at its start.
            if (dir == 1 && transform.localPosition.z > limit) {
                position = transform.localPosition;
                position.z = start;
                transform.localPosition = position;
            }
            if (dir == 2) {
                position = transform.localPosition;
                position.y += speed * UnityEngine.Time.deltaTime;
                transform.localPosition = position;
            }
            if (dir == 2 && transform.localPosition.y > limit) {
                position = transform.localPosition;
                position.y = start;
                transform.localPosition = position;
            }
        }
    }
}
