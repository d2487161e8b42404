using UnityEngine;

/// <summary>
/// The race state that the car and jump scripts share. Each array holds one slot for each of the
/// four cars, indexed by playerid.
/// </summary>
public class GameLogic : MonoBehaviour
{
    /// <summary>
    /// The player whose crash raises h.
    /// </summary>
    public int i;
    public float h;
    /// <summary>
    /// A side, 1 or -1: a car-to-car hit flips it.
    /// </summary>
    public int[] dodge = { 1, 1, 1, 1 };
    public float[] accel = new float[4];
    public float[] lockspeed = new float[4];
    public int[] inair = new int[4];
}
