/*
 * Holds game-wide settings as static fields that any script can read or change without a
 * reference, plus a helper that applies the sound setting to every audio source in the scene.
 */
using UnityEngine;
public class Globals : MonoBehaviour
{
    public static int upgrades;
    public static int soundoff;
    public static int lapmsg = -1;
    public static int collisionmsgA = -1;
    public static int collisionmsgB = -1;
    public static int collisionmsgDIR = -1;
    public static string mode = "race";
    public static string direction = "forward";
    public static int lev = 1;
    public static int ismobile = 1;
    public static float modweight = 1;
    public static float modaccel = 1;
    public static float modsteering = 1;
    public virtual void Start()
    {}
    public virtual void Update()
    {}
    /// <summary>
    /// Call after changing soundoff: a value of 1 mutes every source found, 0 unmutes them, and any
    /// other value leaves each one as it is.
    /// </summary>
    public static void ToggleSound()
    {
        AudioSource[] sources = (AudioSource[])FindObjectsOfType(typeof(AudioSource)) ;
        for (int j = 0; j < sources.Length; j++)
        {
            if (soundoff == 1)
            {
                sources[j].audio.mute = true;
            }

            if (soundoff == 0)
            {
                sources[j].audio.mute = false;
            }
        }
    }
}
