/// <summary>
/// Plays a sequence of shots. Each shot places the object pl, turns this object to 90° and shows
/// one of seven textures. For about four seconds it then turns this object and slides pl sideways
/// while brightening pl's light. place counts the shots and scene 5 loads when it reaches 8, while
/// go acts as the phase: exactly 1 sets up a shot and above 1 animates it.
/// </summary>
[System.Serializable]
public class TrailerScript : UnityEngine.MonoBehaviour {
    public float go;
    public UnityEngine.GameObject pl;
    public UnityEngine.Texture tex1;
    public UnityEngine.Texture tex2;
    public UnityEngine.Texture tex3;
    public UnityEngine.Texture tex4;
    public UnityEngine.Texture tex5;
    public UnityEngine.Texture tex6;
    public UnityEngine.Texture tex7;
    public int place;
    /// <summary>
    /// Start overwrites this with 0, so the first shot is place 0, which sets no texture and uses
    /// the default height.
    /// </summary>
    public TrailerScript() => place = 1;
    public virtual void Start() {
        go = 1;
        place = 0;
    }
    public virtual void Update() {
        UnityEngine.Vector3 position;
        // Setup runs once per shot, because adding 0.01 moves go past 1 and the animation block
        // below starts in the same frame.
        if (go == 1) {
            position = pl.transform.position;
            // Places 1 to 3 get their own heights; every other place keeps this one.
            position.y = 1.396253f;
            if (place == 1) position.y = 1.20735f;
            if (place == 2) position.y = 1.021254f;
            if (place == 3) position.y = 1.033523f;
            pl.transform.position = position;
            UnityEngine.Vector3 angles = transform.eulerAngles;
            angles.y = 90;
            transform.eulerAngles = angles;
            position = pl.transform.position;
            position.x = -3.5f;
            pl.transform.position = position;
            if (place == 1) renderer.material.SetTexture("_MainTex", tex1);
            if (place == 2) renderer.material.SetTexture("_MainTex", tex2);
            if (place == 3) renderer.material.SetTexture("_MainTex", tex3);
            if (place == 4) renderer.material.SetTexture("_MainTex", tex4);
            if (place == 5) renderer.material.SetTexture("_MainTex", tex5);
            if (place == 6) renderer.material.SetTexture("_MainTex", tex6);
            if (place == 7) renderer.material.SetTexture("_MainTex", tex7);
            if (place == 8) UnityEngine.Application.LoadLevel(5);
            go += 0.01f;
            // The light starts dark on each shot and rises by 2 per second during the fast turn
            // only.
            pl.light.intensity = 0f;
            audio.Play();
        }
        if (go > 1) {
            go += UnityEngine.Time.deltaTime;
            // Swings from 90° toward 30° at 120° per second, about 0.5 s, then drifts slowly at
            // 10° per second, on below 0°, which is read as a negative angle rather than as 355°.
            if (UnityEngine.Mathf.DeltaAngle(0, transform.eulerAngles.y) > 30) {
                transform.Rotate(0f, -120 * UnityEngine.Time.deltaTime, 0f);
                position = pl.transform.position;
                position.x += 8 * UnityEngine.Time.deltaTime;
                pl.transform.position = position;
                pl.light.intensity = pl.light.intensity + UnityEngine.Time.deltaTime * 2;
            }
            if (UnityEngine.Mathf.DeltaAngle(0, transform.eulerAngles.y) <= 30) {
                transform.Rotate(0f, -10 * UnityEngine.Time.deltaTime, 0f);
                position = pl.transform.position;
                position.x += 0.5f * UnityEngine.Time.deltaTime;
                pl.transform.position = position;
            }
            // go starts each shot at 1.01, so about 3.99 s of accumulated time pass before go
            // returns to 1 and the next place is set up.
            if (go > 5) {
                go = 1;
                place++;
            }
        }
    }
}
