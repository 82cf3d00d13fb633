using UnityEngine;

public class game2Controller : MonoBehaviour
{
    public int task_type;
    public int task_num;

    public void handleScore(int score)
    {
    }

    public void game2task()
    {
    }

    public void start_game()
    {
    }
}
