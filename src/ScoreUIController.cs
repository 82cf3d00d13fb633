using UnityEngine;

public class ScoreUIController : MonoBehaviour
{
    public int score;

    public void change_score(int score)
    {
    }

    public void reset_score()
    {
    }
}
