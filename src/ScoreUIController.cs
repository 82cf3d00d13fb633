using UnityEngine;
using UnityEngine.UI;

// The round's score, shown in the Text on this object.
public class ScoreUIController : MonoBehaviour
{
    public int score;

    public void change_score(int score)
    {
        this.score += score;
        GetComponent<Text>().text = this.score.ToString();
    }

    public void reset_score()
    {
        score = 0;
        GetComponent<Text>().text = "0";
    }
}
