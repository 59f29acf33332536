/*
 * Counts down from GameGlobals.timeToExplodeWall and shows the remaining time on a TextMesh as
 * minutes and seconds. When it reaches zero, it spawns the explosion prefab and destroys itself.
 */
using UnityEngine;

public class Explosive : MonoBehaviour
{
    public float timeToDestroy;

    public TextMesh textMesh;
    private string time;

    void Start(){
        timeToDestroy = GameGlobals.timeToExplodeWall;
    }

    void Update () {	
        // The label is formatted before the countdown step, so the text shown each frame lags by
        // one frame.
        RoundTimeClockUpdate();
        TimeCounter();
    }

    private void TimeCounter(){
        if (timeToDestroy > 0) {
            timeToDestroy -= Time.deltaTime;
            textMesh.text = time;
        } else {
            Destroy();
        }
    }

    private void Destroy(){
        Instantiate (ResData.Prefabs.Particles.explosionC4, new Vector3 (this.transform.position.x, this.transform.position.y, this.transform.position.z), this.transform.rotation);
        Destroy (this.gameObject);
    }

    private void RoundTimeClockUpdate(){
        // Truncating and adding one rounds the display up: 2.3 seconds left shows 0:03, and 0.4
        // shows 0:01; hours are removed but never shown.
        float globalTime = (int)timeToDestroy + 1;

        int hour = Mathf.FloorToInt(globalTime / 3600F);
        globalTime -= hour * 3600;

        int minutes = Mathf.FloorToInt(globalTime / 60F);
        globalTime -= minutes * 60;

        int seconds = Mathf.FloorToInt(globalTime);

        string buffSec;
        if(seconds >= 10)
            buffSec =  seconds.ToString();
        else
            buffSec =  "0" + seconds.ToString();
        
        time = minutes.ToString() + ":" + buffSec;
    }
}
