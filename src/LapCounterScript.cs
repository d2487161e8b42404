/// <summary>
/// Reports a lap when an object named "car" stays in this trigger: its player id goes into a shared
/// global, and a counter on the car is set so the lap is not sent again at once.
/// </summary>
[System.Serializable]
public class LapCounterScript : UnityEngine.MonoBehaviour {
    public virtual void Start() {
    }
    public virtual void Update() {
    }
    public virtual void OnTriggerStay(UnityEngine.Collider collision) {
        if (collision.gameObject.name == "car") {
            CarScript car = collision.gameObject.GetComponent<CarScript>();
            // A car passes only while its waitonreentry is zero or below; setting it to 5 makes
            // the following OnTriggerStay calls skip this car.
            if (!(car.waitonreentry > 0)) {
                Globals.lapmsg = car.playerid;
                car.waitonreentry = 5;
            }
        }
    }
}
