// The Main scene's question window (child 0 of questionsControllerHolder) and the leave-home story
// with its spin board and pop window: scene roots, so that they stay in Main when the Canvas is
// carried into a mini-game. The story's Animator shows and hides its parts; no clip plays here.
using UnityEngine;
using UnityEngine.UI;

public static partial class MainScene
{
    static void StoryAndQuestions()
    {
        GameObject holder = Make.UI("questionsControllerHolder", null, true, 1080f, 1920f);
        var qa = Make.UI("win_question", holder.transform, false).AddComponent<QuestionAnswerController>();
        qa.lab_question = Make.Text("lab_question", qa.transform);
        qa.lab_answer_1 = Answer(qa, 1);
        qa.lab_answer_2 = Answer(qa, 2);
        qa.lab_answer_3 = Answer(qa, 3);

        GameObject obj = Make.UI("storyController", null, true, 1080f, 1920f);
        obj.AddComponent<Animator>();
        var story = obj.AddComponent<StoryController>();
        story.img_story = Make.Image("img_story", obj.transform);
        story.lab_letter = Make.Text("lab_letter", obj.transform, "[user_name]：\n你冇餵我，我走喇！");
        Make.Button("btn_next", obj.transform, story.story_next_clicked);
        Make.Button("btn_giveUp", obj.transform, story.popWin);
        Make.Button("btn_endGame", obj.transform, story.endGameClicked);
        Make.Button("btn_spinBoard", obj.transform, story.show_spinBoard);
        story.pop = Make.UI("pop", obj.transform, false);
        Make.Button("btn_pop_confirm", story.pop.transform, story.show_endGame);

        GameObject board = Make.UI("spinBoard", obj.transform);
        var spin = board.AddComponent<SpinBoardController>();
        spin.anim = board.AddComponent<Animator>();
        spin.btn_start = Make.Button("btn_start", board.transform, spin.start_spin).transform;
        spin.touch = Make.Image("touch", board.transform).gameObject;
        spin.obj_retry = Make.UI("obj_retry", board.transform, false);
        Make.Button("btn_ad", spin.obj_retry.transform, spin.play_ad);
        spin.obj_storyController = story;
        story.obj_spinBoard = spin;
    }

    static Text Answer(QuestionAnswerController qa, int index)
    {
        Button button = Make.Button("btn_answer_" + index, qa.transform, () => qa.answerClicked(index));
        return Make.Text("lab_answer_" + index, button.transform);
    }
}
