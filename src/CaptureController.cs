/*
 * Finds the scene's CaptureAndSave and saves a screenshot to the photo album.
 */
using UnityEngine;

public class CaptureController : MonoBehaviour {

	public void do_captureScreen(){
		CaptureAndSave cas = FindObjectOfType<CaptureAndSave>();
		cas.CaptureAndSaveToAlbum();
	}
}
