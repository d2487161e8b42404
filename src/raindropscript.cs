/// <summary>
/// Animates one raindrop GUI texture. While its counter is 0 the drop is placed at a random screen
/// point at half opacity; it then slides down, starts fading after begintofade seconds and, once
/// invisible, is reset so it appears again elsewhere.
/// </summary>
[System.Serializable]
public class raindropscript : UnityEngine.MonoBehaviour {
    public float speed;
    public float begintofade;
    public float cnt;
    public raindropscript() {
        speed = 0.1f;
        begintofade = 1;
    }
    public virtual void Start() {
    }
    public virtual void Update() {
        UnityEngine.Color color;
        UnityEngine.Vector3 position;
        // cnt is 0 only on the first frame and right after a reset; the 0.1 to 0.9 range keeps the
        // drop away from the viewport edges.
        if (cnt == 0) {
            color = guiTexture.color;
            color.a = 0.5f;
            guiTexture.color = color;
            position = transform.position;
            position.x = UnityEngine.Random.Range(0.1f, 0.9f);
            position.y = UnityEngine.Random.Range(0.1f, 0.9f);
            transform.position = position;
        }
        position = transform.position;
        position.y -= speed * UnityEngine.Time.deltaTime;
        transform.position = position;
        cnt += UnityEngine.Time.deltaTime;
        if (cnt >= begintofade) {
            color = guiTexture.color;
            // Fading from 0.5 at 1 per second takes about 0.5 s, so with the defaults a drop lasts
            // about 1.5 s and falls about 0.15 of the screen height.
            color.a -= UnityEngine.Time.deltaTime;
            guiTexture.color = color;
        }
        if (guiTexture.color.a <= 0) cnt = 0;
    }
}
