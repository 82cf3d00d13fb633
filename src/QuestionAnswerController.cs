/*
 * The question window: shows one question picked at random from a character's questions with its
 * three answers. An answer button hands GameManager.handle_questionResult whether its number is
 * the question's correct_index, and the window closes.
 */
using UnityEngine;
using UnityEngine.UI;

public class QuestionAnswerController : MonoBehaviour
{
    public Text lab_question;
    public Text lab_answer_1, lab_answer_2, lab_answer_3;
    QuestionData current_question;

    public void set_and_show_randomQuestion(QuestionData[] questionArray)
    {
        current_question = questionArray[Random.Range(0, questionArray.Length)];
        lab_question.text = current_question.question;
        lab_answer_1.text = current_question.answer_1;
        lab_answer_2.text = current_question.answer_2;
        lab_answer_3.text = current_question.answer_3;
        gameObject.SetActive(true);
    }

    //答案按鈕 1 至 3
    public void answerClicked(int index)
    {
        gameObject.SetActive(false);
        GameObject.Find("GM_start").GetComponent<GameManager>().handle_questionResult(index == current_question.correct_index);
    }
}
