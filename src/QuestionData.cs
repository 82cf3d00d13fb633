/// <summary>
/// Holds one quiz question with three answer texts and correct_index marking the right one; every
/// text starts empty and the index starts at 0.
/// </summary>
public class QuestionData
{
    public string id;
    public string question;
    public string answer_1;
    public string answer_2;
    public string answer_3;
    public int correct_index;
    public string type;
    public QuestionData()
    {
        id = string.Empty;
        question = string.Empty;
        answer_1 = string.Empty;
        answer_2 = string.Empty;
        answer_3 = string.Empty;
        correct_index = 0;
        type = string.Empty;
    }

}
