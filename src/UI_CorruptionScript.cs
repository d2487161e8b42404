/// <summary>
/// Drives the "_Chrom" shader value on a one-second cycle: zero for the first half second, then a
/// fast sine wobble of up to ±0.035. Only _Chrom is written to the material, while brightness,
/// framedelta and syncing are kept in public fields.
/// </summary>
[System.Serializable]
public class UI_CorruptionScript : UnityEngine.MonoBehaviour {
    public float framedelta;
    public float chromulence;
    public float syncing;
    public float brightness;
    public float sx;
    public float sy;
    public float sz;
    public float cnt;
    public UI_CorruptionScript() => brightness = 1f;
    public virtual void Start() {
    }
    public virtual void Update() {
        framedelta = UnityEngine.Time.deltaTime * 15;
        // sin lies in -1..1, so the result ranges from 0.5 to 1.5.
        brightness = UnityEngine.Mathf.Sin(UnityEngine.Time.time * 40) * 0.5f + 0.5f + 0.5f;
        syncing += UnityEngine.Time.deltaTime;
        cnt += UnityEngine.Time.deltaTime;
        if (cnt < 0.5f) chromulence = 0; else chromulence = UnityEngine.Mathf.Sin(UnityEngine.Time.time * 80) * 0.035f;
        if (cnt > 1) cnt = 0;
        // During the quiet half this slower pulse replaces it and ranges from 0.375 to 1.375.
        if (chromulence == 0) brightness = UnityEngine.Mathf.Sin(UnityEngine.Time.time * 10) * 0.5f + 0.5f + 0.375f;
        renderer.material.SetFloat("_Chrom", chromulence);
    }
}
