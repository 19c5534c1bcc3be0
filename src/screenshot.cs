using UnityEngine;

public class screenshot : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }
    // Update is called once per frame
    void Update()
    {

    }
    public void OwnSaveScreenShot()
    {
        //Screenshot mentése
        ScreenshotManager.SaveScreenshot("TepScreenshot", "Screenshots", "png", default(Rect));
    }
}
