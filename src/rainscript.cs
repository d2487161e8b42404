/// <summary>
/// Keeps this object at the position of the object named "thecamera", set in LateUpdate after
/// Update calls have moved it.
/// </summary>
[System.Serializable]
public class rainscript : UnityEngine.MonoBehaviour {
    public virtual void Start() {
    }
    public virtual void LateUpdate() => transform.position = UnityEngine.GameObject.Find("thecamera").transform.position;
}
