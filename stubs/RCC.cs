// Stand-in for the RCC car-controller asset: the fields and calls that src/ uses. Car physics is not rebuilt.
using UnityEngine;

public class RCCCarControllerV2 : MonoBehaviour
{
    public bool steeringWheelControl;
    public bool useAccelerometerForSteer;
    public float speed;
    public bool engineRunning = true;

    public void KillOrStartEngine()
    {
        engineRunning = !engineRunning;
    }

    /// <summary>Stands the car upright, keeping its heading.</summary>
    public void ResetCar()
    {
        transform.rotation = new Vector3(0, transform.rotation.y, 0);
    }
}

public class RCCUIController : MonoBehaviour
{
    public bool pressing;
}

public class RCCCarCamera : MonoBehaviour
{
    public float distance = 8;
}
