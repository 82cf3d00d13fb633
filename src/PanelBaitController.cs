using UnityEngine;
using UnityEngine.UI;

// The baits left in a fishing round, shown in the Text on this object.
public class PanelBaitController : MonoBehaviour
{
    public int numOfBait;

    public void updateBaitUI()
    {
        GetComponent<Text>().text = numOfBait.ToString();
    }

    public void use_bait()
    {
        numOfBait--;
        updateBaitUI();
    }

    public void add_bait(int num)
    {
        numOfBait += num;
    }
}
