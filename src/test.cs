using UnityEngine;
/// <summary>
/// Moves this object in a straight line from startMarker to endMarker at speed units per second
/// while facing the object tagged car. When it gets within 1 unit of the end, it calls
/// gamePlay.inst.startCount and deactivates itself.
/// </summary>
public class test : MonoBehaviour {
	public Transform startMarker;
	public Transform endMarker;
	public float speed = 1.0F;
	private float startTime;
	private float journeyLength;
	bool end_bool;
	void Start() {
		startTime = Time.time;
		journeyLength = Vector3.Distance(startMarker.position, endMarker.position);
		end_bool = false;
	}
	void Update()
    {
		float distCovered = (Time.time - startTime) * speed;
		// Fraction of the path covered so far. With a 20-unit path and speed 1, the value is 0.5
		// after 10 s. Lerp clamps anything above 1 to the end point.
		float fracJourney = distCovered / journeyLength;
        transform.LookAt(GameObject.FindGameObjectWithTag("car").transform);
        // The check runs before this frame's move, so arrival is detected on the frame after the
        // object reaches the end.
        if (Vector3.Distance(transform.position, endMarker.position) <= 1)
        {
            gamePlay.inst.startCount();
            gameObject.SetActive(false);
        }
        transform.position = Vector3.Lerp(startMarker.position, endMarker.position, fracJourney);
    }
}
