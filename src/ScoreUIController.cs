/*
 * Keeps the round's score in this object's Text. change_score adds a delta; reset_score sets zero.
 */
using UnityEngine;
using UnityEngine.UI;

// 這一局的分數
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
