using UnityEngine;

public class PanelBaitController : MonoBehaviour
{
    public int numOfBait;

    public void updateBaitUI()
    {
    }

    public void use_bait()
    {
    }

    public void add_bait(int num)
    {
    }
}
