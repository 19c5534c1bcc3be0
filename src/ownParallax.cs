/*
 * Shifts the object against changes in device tilt, keeping it within MaxOffset of where it
 * started. The tilt comes from gyro gravity when a gyroscope is available and allowed, and from
 * the accelerometer otherwise. Start records the first reading and position, and each Update turns
 * the change since the previous reading into an offset, clamps the target and eases toward it.
 */
using UnityEngine;

public class ownParallax : MonoBehaviour
{
    //Parallax hatást sugároz, a sleptben található speed 
    //megnövelésével lehet megyédcselni.
    private const float _lerpFactor = 0.55f;
    public float Speed;
    
    private Vector3 _lastAcceleration;
    private Vector3 _firstposition;

    public Vector3 MaxOffset = new Vector3(1, 1, 0);

    public static bool UseGyroscope = true;
    public bool IsGyroEnabled { get; private set; }


    void Start()
    {
        if (UseGyroscope && SystemInfo.supportsGyroscope)
        {
            Input.gyro.enabled = true;
            IsGyroEnabled = true;
        }

        _lastAcceleration = IsGyroEnabled ? Input.gyro.gravity : Input.acceleration;

        _firstposition = gameObject.transform.position;
    }

    void Update()
    {
        Vector3 currentAcceleration = IsGyroEnabled ? Input.gyro.gravity : Input.acceleration;
        // For example, with Speed 2, a previous x of 0.1 and a current x of 0.3, offset.x = 2 ×
        // (0.1 − 0.3) = −0.4. The two-argument constructor leaves z at 0.
        Vector3 offset = new Vector3(Speed * (_lastAcceleration.x - currentAcceleration.x),
                                  Speed * (_lastAcceleration.y - currentAcceleration.y));

        _lastAcceleration = currentAcceleration;

        Vector3 updatePosit = transform.position + offset;
        Vector3 maxPosit = _firstposition + MaxOffset;
        Vector3 minPosit = _firstposition - MaxOffset;

        Vector3 newPosit = new Vector3(
            Mathf.Clamp(updatePosit.x, minPosit.x, maxPosit.x),
            Mathf.Clamp(updatePosit.y, minPosit.y, maxPosit.y),
            updatePosit.z);

        // Each frame covers 55% of the remaining distance to the clamped target.
        gameObject.transform.position = Vector3.Lerp(gameObject.transform.position, newPosit, _lerpFactor);
    }
}
