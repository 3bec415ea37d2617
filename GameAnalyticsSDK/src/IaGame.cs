/*
 * Holds three runner values set in the Inspector and copies them into a new Global.stglobalplayer
 * on each getglobalPlayer call.
 */
using UnityEngine;

public class IaGame : MonoBehaviour
{
    public float speedrunner = 3f;
    public float timesrunner = 4f;
    public float speedjump = 7f;

    public Global.stglobalplayer getglobalPlayer()
    {
        Global.stglobalplayer stPlayer = new Global.stglobalplayer();
        stPlayer.speedrunner = speedrunner;
        stPlayer.timesrunner = timesrunner;
        stPlayer.speedjump = speedjump;
        return stPlayer;
    }
}
