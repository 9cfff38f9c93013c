using UnityEngine;

/// <summary>
/// 全景相机: inside the sphere of the live video, the camera turns with the phone while gyinfo
/// (the room's gyro setting) is on and stays put while it is off. Turned off for flat streams.
/// </summary>
public class CameraControl : MonoBehaviour
{
    private static CameraControl instance;

    [HideInInspector]
    public bool gyinfo;

    public static CameraControl Instance()
    {
        return instance;
    }

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        Input.gyro.enabled = true;
        gyinfo = LocalSave.acceptGyroStatus();
    }

    void Update()
    {
        if (gyinfo)
        {
            // The gyro's right-handed attitude, turned into the camera's left-handed rotation
            // with the phone held upright.
            Quaternion attitude = Input.gyro.attitude;
            transform.localRotation = Quaternion.Euler(90, 0, 0) * new Quaternion(attitude.x, attitude.y, -attitude.z, -attitude.w);
        }
    }
}
