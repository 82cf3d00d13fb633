/*
 * Shows or hides the assigned page object, flipping its active state on each OnClick call.
 */
using UnityEngine;

public class collection : MonoBehaviour {

    public GameObject collectionPage;

    public void OnClick()
    {
        // activeSelf reads the object's own flag, so a page under an inactive parent still counts
        // as shown.
        if (collectionPage.activeSelf)
        {
            collectionPage.SetActive(false);
        }
        else
        {
            collectionPage.SetActive(true);
        }
    }
    
}
