/*
 * Shakes the object named Chikei each frame by a sine offset divided by yureLV1, so a smaller
 * yureLV1 gives a stronger shake. yure moves through three phases: at 0 the divisor falls from 400
 * to 30 at 40 per second, at 1 it holds for ten seconds, and at 2 it climbs back at 60 per second
 * before this object is destroyed.
 */
using UnityEngine;
using UnityEngine.UI;

public class quakeST : MonoBehaviour {

    GameObject terrainST; 
    public float yureLV1;
    public float yureMAX;

    public GameObject obj;
    private float holdStartTime;
    private float viewTime;
    public int yure;
    float quakeX;
    Vector3 terrainPos;

    // Use this for initialization
    void Start()
    {
        terrainST = GameObject.Find("Chikei");
        terrainPos = terrainST.transform.localPosition;
        quakeX = 0.0f;

        yureLV1 = 400.0f;
        yureMAX = 30.0f;

        yure = 0;
    }

    // Update is called once per frame
    void Update()
    {

        if (yureLV1 > yureMAX && yure==0) { yureLV1 -= 1.0f * (40.0f * Time.deltaTime); }
        else if (yure == 0) { yure = 1;
            holdStartTime = Time.timeSinceLevelLoad;
        }

        if (yureLV1 < 400.0f && yure==2) { yureLV1 += 1.0f * (60.0f * Time.deltaTime); }
        else if (yure == 2) {  Destroy(gameObject);
        }

        if (Time.timeSinceLevelLoad - holdStartTime >= 10.0f)
        {
             if (yure == 1)
            { yure = 2;

            }
        }
        quakeX = Mathf.Sin(Time.time * 15.0f) / yureLV1;
        // Offsets are taken from the position the ground had at the start.
        terrainST.transform.localPosition = new Vector3(terrainPos.x + quakeX, terrainPos.y, terrainPos.z + quakeX/2.0f);
    }
}
