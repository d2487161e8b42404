/*
 * Tracks cars passing through an airborne trigger volume. Entering copies the car's accel into its
 * lockspeed slot in GameLogic, and staying sets its inair flag. Leaving clears that flag, starts
 * the car shaking and plays that player's smash sound.
 */
using UnityEngine;

public class InAirScript : MonoBehaviour
{
    public virtual void Start()
    {
    }

    public virtual void Update()
    {
    }

    public virtual void OnTriggerEnter(Collider collision)
    {
        // Only objects named exactly car are handled; the CarScript playerid picks the slot in
        // GameLogic's per-player arrays.
        if (collision.gameObject.name == "car")
        {
            var id = ((CarScript)collision.gameObject.GetComponent(typeof(CarScript))).playerid;
            ((GameLogic)GameObject.Find("GameLogic").GetComponent(typeof(GameLogic))).lockspeed[id] = ((GameLogic)GameObject.Find("GameLogic").GetComponent(typeof(GameLogic))).accel[id];
        }
    }

    public virtual void OnTriggerStay(Collider collision)
    {
        if (collision.gameObject.name == "car")
        {
            var id = ((CarScript)collision.gameObject.GetComponent(typeof(CarScript))).playerid;
            ((GameLogic)GameObject.Find("GameLogic").GetComponent(typeof(GameLogic))).inair[id] = 1;
        }
    }

    public virtual void OnTriggerExit(Collider collision)
    {
        if (collision.gameObject.name == "car")
        {
            var id = ((CarScript)collision.gameObject.GetComponent(typeof(CarScript))).playerid;
            ((CarScript)collision.gameObject.GetComponent(typeof(CarScript))).isshaking = 1;
            // The sound object is found by name, smash plus the player id, so player 0 uses
            // smash0.
            GameObject.Find("smash" + id).audio.Play();
            ((GameLogic)GameObject.Find("GameLogic").GetComponent(typeof(GameLogic))).inair[id] = 0;
        }
    }
}
