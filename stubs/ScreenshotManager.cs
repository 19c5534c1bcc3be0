// Stand-in for ScreenshotManager, outside code that isn't served here: it saves the screen into a phone's
// photo album. There is no renderer, so the picture is blank; an album is a folder in the temp folder.
using System.IO;
using StbImageWriteSharp;
using UnityEngine;

public static class ScreenshotManager
{
    public static void SaveScreenshot(string fileName, string albumName, string fileType, Rect screenArea)
    {
        var area = screenArea.width > 0 ? screenArea : new Rect(0, 0, Screen.width, Screen.height);
        int width = (int)area.width, height = (int)area.height;
        var pixels = new byte[width * height * 4];
        var path = Path.Combine(Path.GetTempPath(), albumName, fileName + "." + fileType);
        Directory.CreateDirectory(Path.GetDirectoryName(path));
        using (var file = File.Create(path))
        {
            if (fileType == "png")
                new ImageWriter().WritePng(pixels, width, height, ColorComponents.RedGreenBlueAlpha, file);
            else
                new ImageWriter().WriteJpg(pixels, width, height, ColorComponents.RedGreenBlueAlpha, file, 90);
        }
        Debug.Log("Screenshot saved: " + path);
    }
}
