/*
 * In game mode 2, returns a displaced item to the spot it started at once a countdown runs out,
 * but only while the player is not standing close to it horizontally.
 */
using UnityEngine;

public class ItemObject : MonoBehaviour
{
    // Item data from Stores using string's array index from 0 to ...
    public int itemDataIndex;
    private Vector3 arenaStartPosition = new Vector3(0f, 0f, 0f);
    // On arena and item will take or randomly change position, then it have to back to start position
    public double backCounterCurrent;
    public double backCounterMax;
    public bool placedBack = true;

    // Use this for initialization
    void Start()
    {
        if(LevelMain.gameMode == LevelMain.GAME_MODE_ARENA){
            // The position is captured only in mode 2; otherwise the start point stays at the
            // origin.
            arenaStartPosition = new Vector3(this.gameObject.transform.position.x, this.gameObject.transform.position.y, this.gameObject.transform.position.z);
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (LevelMain.gameMode == LevelMain.GAME_MODE_ARENA)
        {
            if (backCounterCurrent > 0)
            {
                backCounterCurrent -= Time.deltaTime;
            }

            // A return is tried only when placedBack is false and the countdown is spent. If the
            // horizontal distance to Player is under 3, the countdown restarts at half its
            // maximum, so a maximum of 10 gives a retry after 5 seconds. If no Player exists the
            // distance stays 0, which takes the same retry path.
            if (!placedBack && backCounterCurrent <= 0)
            {
                var player = GameObject.Find("Player");
                float toPlayerYDist = 0f;
                if (player != null)
                {
                    Vector3 playerPosWithItemY = new Vector3(this.gameObject.transform.position.x, player.transform.position.y, this.gameObject.transform.position.z);
                    toPlayerYDist = (playerPosWithItemY - player.transform.position).magnitude;

                }
                if (toPlayerYDist < 3f)
                {
                    backCounterCurrent = backCounterMax / 2;
                }
                else
                {
                    this.gameObject.transform.position = new Vector3(arenaStartPosition.x, arenaStartPosition.y, arenaStartPosition.z);
                    placedBack = true;
                }
            }
        }
    }
}
