using UnityEngine;

/// <summary>
/// Drives a traffic car around a closed loop of waypoints, moving toward the current target at
/// speed units per second and turning to face it every frame.
/// </summary>
public class trafficCar : MonoBehaviour
{
    public Transform[] cubepositions;
    public Transform nextcube;
    public float speed;
    bool ishitting;
    int i;

    // Use this for initialization
    void Start()
    {
        // cubepositions must hold at least one entry, because the first target is read here.
        i = 0;
        nextcube = cubepositions[i];
        ishitting = false;
    }

    // Update is called once per frame
    void Update()
    {
        checkStats();
    }
    void checkStats()
    {

        // Always reset to false before MoveOn, so the movement branch runs on every frame.
        ishitting = false;

         MoveOn();
       
    }
    void MoveOn()
    {
        float step = speed * Time.deltaTime; // calculate distance to move
        if (ishitting==false)
        {
            // Within 2 units the target advances to the next waypoint. After the last one it wraps
            // to 0, so with 4 waypoints index 3 goes back to 0.
            if (Vector3.Distance(transform.position, nextcube.position) < 2)
            {
                if (i >= cubepositions.Length - 1)
                {
                    i = 0;
                }
                else
                {
                    i++;
                }
                nextcube = cubepositions[i];
            }
            // MoveTowards stops exactly on the target instead of overshooting, even when step is
            // larger than the remaining distance.
            transform.position = Vector3.MoveTowards(transform.position, nextcube.position, step);
        }
        transform.LookAt(nextcube);
       
      
 
    }
}
