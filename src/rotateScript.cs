/// <summary>
/// Spins this object about its local Y axis at speed degrees per second.
/// </summary>
[System.Serializable]
public class rotateScript : UnityEngine.MonoBehaviour {
    public float speed;
    public rotateScript() => speed = 1;
    public virtual void Start() {
    }
    public virtual void Update() => transform.Rotate(0f, speed * UnityEngine.Time.deltaTime, 0f);
}
