// Stand-in for the screenshot-to-album plug-in: saves a blank screen-sized PNG under persistentDataPath/Album.
using System;
using System.IO;
using UnityEngine;

public class CaptureAndSave : MonoBehaviour
{
    public void CaptureAndSaveToAlbum()
    {
        string folder = Path.Combine(Application.persistentDataPath, "Album");
        Directory.CreateDirectory(folder);
        string path = Path.Combine(folder, "capture_" + DateTime.Now.ToString("yyyyMMdd_HHmmss_fff") + ".png");

        // This stub saves a blank texture; the plug-in captures the screen.
        Texture2D texture = new Texture2D(Screen.width, Screen.height);
        File.WriteAllBytes(path, texture.EncodeToPNG());
        Debug.Log("Saved to album: " + path);
    }
}
