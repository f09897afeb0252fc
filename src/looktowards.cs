using UnityEngine;

/// <summary>
/// Turns this object to face the object tagged "car" every frame.
/// </summary>
public class looktowards : MonoBehaviour {
    Transform target;
	// Use this for initialization
	void Start () {
        // The target is looked up once. A "car" object created later is never tracked.
        target = GameObject.FindGameObjectWithTag("car").transform;
	}
	
	// Update is called once per frame
	void Update () {
        transform.LookAt(target);
	}
}
