/*
 * Drives story popups through an Animator. showAndPlayStory stores the story name, turns off
 * camera dragging and fires "show", and play_story sets up the named story. The page, confirm,
 * end-game, respawn and spin-board actions each fire an Animator trigger or hand off to
 * GameManager. For leave_home one random story image is picked, and the same index is later given
 * to the spin board.
 */
using UnityEngine;
using UnityEngine.UI;

public class StoryController : MonoBehaviour
{

    int current_storyPage, end_storyPage;
    Animator anim;
    string current_storyName = string.Empty;
    public Sprite[] array_storyImages; //story 圖片種類陣列
    public Image img_story; //story 圖片
    public Text lab_letter; //信的內文
    public GameManager gm;
    int randomLeaveHomeEventIndex;
    public SpinBoardController obj_spinBoard; //轉轉盤物件
    public GameObject pop; //顯示彈出視窗提示

    // Use this for initialization
    void Start()
    {
        anim = this.gameObject.GetComponent<Animator>();
        gm = GameObject.Find("GM_start").GetComponent<GameManager>();
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void showAndPlayStory(string stroy_name)
    {
        // Start may not have run yet, so the Animator is fetched here if needed.
        if (anim == null)
        {
            anim = this.gameObject.GetComponent<Animator>();
        }
        //關閉camera的drag功能
        GameObject.Find("Main Camera").GetComponent<DragOrthoCamera>().isDragable = false;
        current_storyName = stroy_name;
        anim.SetTrigger("show");

    }

    public void play_story()
    {
        switch (current_storyName)
        {
            case "leave_home":
                GameManager gm = GameObject.Find("GM_start").GetComponent<GameManager>();
                // Once the placeholder is gone, Replace leaves the text unchanged, so the name is
                // filled in only the first time.
                lab_letter.text = lab_letter.text.Replace("[user_name]", gm.playerData.name);
                current_storyPage = 0;
                array_storyImages = Resources.LoadAll<Sprite>("UI/Story/" + current_storyName);
                //決定抽出條碼後要產生的事件
                randomLeaveHomeEventIndex = Random.Range(0, array_storyImages.Length);
                Debug.Log("randomLeaveHomeEventIndex: " + randomLeaveHomeEventIndex);
                img_story.sprite = array_storyImages[randomLeaveHomeEventIndex]; //放入隨機抽出的事件圖片
                end_storyPage = 2; //只有 2 頁
                anim.SetTrigger("leave_home");
                break;

            default:
                break;
        }

    }

    public void story_next_clicked()
    {
        // With end_storyPage 2, page 0 advances to page 1 and fires "next". On page 1 the check 2
        // >= 2 shows the confirm for leave_home, while any other story hides.
        if (current_storyPage + 1 >= end_storyPage) //如果已經是最後一頁，則按下確認
        {
            if (current_storyName == "leave_home")
            {
                anim.SetTrigger("showConfirm");
            }

            else
            {
                end_story();
            }

        }

        else //繼續下一頁
        {
            current_storyPage++;
            anim.SetTrigger("next");
        }

    }

    //動畫 event 呼叫
    public void do_changeImage()
    {
    }

    private void end_story()
    {
        //隱藏故事
        anim.SetTrigger("hide");
    }


    public void show_endGame()
    {
        //關閉提示繼續動畫
        pop.SetActive(false);
        anim.SetTrigger("story_end");
    }

    public void show_respawn()
    {
        anim.SetTrigger("story_respawn");
    }

    //動畫 結尾 event 用來重置遊戲
    public void do_respawn()
    {
        gm.do_respawn();
    }

    public void endGameClicked()
    {
        gm.do_endGame();
    }

    public void show_spinBoard() //開啟轉轉盤
    {
        anim.SetTrigger("story_spinBoard");
        // Same index as the image shown in play_story.
        obj_spinBoard.target_num = randomLeaveHomeEventIndex;
    }

    public void popWin(){
        pop.SetActive(true);
    }
}
