/*
 * Moves the "Main Camera" 0.1 units each frame on x and on y: left or down when the accelerometer
 * reads below its value at Start, right or up otherwise, so the camera never stands still.
 * Setcamera sets orthographic size 15, but only once Update has found the camera.
 */
using UnityEngine;
public class camera_settings : MonoBehaviour {
    static Vector3 startAccel;
    Camera _currentCamera;

    // Use this for initialization
    void Start () {
        startAccel = Input.acceleration;
    }
    
    // Update is called once per frame
    void Update () {

        Camera tCamera = GameObject.Find("Main Camera").GetComponent<Camera>();
        _currentCamera = tCamera;
        Vector3 trans = tCamera.transform.position;
        if(Input.acceleration.x<  startAccel.x)
        {
            trans.x = trans.x - 0.1f;
        }
        else
        {
            trans.x = trans.x + 0.1f;
        }

               if(Input.acceleration.y <  startAccel.y)
        {
            trans.y = trans.y- 0.1f;
        }
        else
        {
            trans.y = trans.y + 0.1f;
        }

        tCamera.transform.position=trans;
    }

    public void Setcamera()
    {
        if (_currentCamera != null) {
            _currentCamera.orthographicSize=15f;
         }
    }


    


}
