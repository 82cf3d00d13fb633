using UnityEngine;

public class setting : MonoBehaviour
{
    public GameObject settingPage;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    public void OnClick()
    {
        if (settingPage.activeSelf)
        {
            settingPage.SetActive(false);
        }

        else
        {
            settingPage.SetActive(true);
        }

    }
}
