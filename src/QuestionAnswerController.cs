using UnityEngine;

public class QuestionAnswerController : MonoBehaviour
{
    public void set_and_show_randomQuestion(QuestionData[] questionArray)
    {
    }
}
