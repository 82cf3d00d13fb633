/*
 * Holds a bait count shown by this object's Text. use_bait refreshes the text; add_bait changes
 * only the number.
 */
using UnityEngine;
using UnityEngine.UI;

// 剩下的魚餌數量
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
