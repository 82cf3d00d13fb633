/*
 * Drives the catching basket: each physics step it follows the mouse horizontally within screen
 * bounds. It scores whatever falling object touches it. Food adds points through controller, and
 * counts toward the task when its tag number matches the controller's task. A bomb subtracts
 * points and freezes the basket for two seconds. moveable and task_count are static, so they are
 * shared and outlive a round; setMove and setCount reset them.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class basketController : MonoBehaviour
{
    // 蘭姆酒效果
    public GameObject effect;

    public static bool moveable = true;

    private Vector3 rawPosition;
    private Vector3 hatPosition;
    private float maxWidth;
    public int food = 0;
    public int boom = 0;

    // 檢查有沒有完成任務數量
    public static int task_count = 0;

    public game2Controller controller;

    // 檢查是否吃到自己應該要吃的那樣食物（依照流程領到的任務）
    public int task_type;

    public Animator anim;

    public GameManager gm;

    // Use this for initialization
    void Start()
    {
        // Needs an object named GM_start with a GameManager in the scene.
        gm = GameObject.Find("GM_start").GetComponent<GameManager>();

        Vector3 upperCorner = new Vector3(Screen.width, 0);
        Vector3 targetWidth = Camera.main.ScreenToWorldPoint(upperCorner);
        float hatWidth = gameObject.GetComponent<Renderer>().bounds.extents.x;

        hatPosition = transform.position;

        // 找到z = 0與螢幕最寬的畫素長度
        maxWidth = targetWidth.x - hatWidth;

        //Task type是用來記錄下一個應該要掉落物件
        task_type = controller.task_type;

    }

    void FixedUpdate()
    {
        if (moveable)
        {
            // Only x follows the mouse; y keeps the basket's starting height.
            rawPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            hatPosition = new Vector3(rawPosition.x, hatPosition.y, 0);
            // 最大值不會超過螢幕
            hatPosition.x = Mathf.Clamp(hatPosition.x, -maxWidth, maxWidth);
        }
        else
        {
            hatPosition = new Vector3(hatPosition.x, hatPosition.y, 0);
        }

        gameObject.GetComponent<Rigidbody2D>().MovePosition(hatPosition);

    }

    private void OnTriggerEnter2D(Collider2D col)
    {
        // The task number is one higher than controller.task_type, so task 0 expects tag food_1.
        task_type = controller.task_type + 1;

        if (moveable)
        {
            // 獲取食物
            if (col.gameObject.tag.Contains("food"))
            {
                // 檢查是否吃到自己應該要吃的那人樣食物（依照流程領到的任務）
                if (col.gameObject.tag == "food_" + task_type)
                {
                    Debug.Log("get task food!");
                    task_count++;
                }
                gm.playSE("se_food", 1);

                food++;
                // Food tags must be food_ followed by an integer, or int.Parse throws; food_5 is
                // worth 3 points and any other food 1.
                int food_index = int.Parse(col.gameObject.tag.Replace("food_", string.Empty));
                int handledScore = food_index == 5 ? 3 : 1;
                controller.handleScore(handledScore);
            }
            // 獲取炸彈
            else if (col.gameObject.tag == "boom")
            {
                boom++;
                gm.playSE("se_boom", 1);
                Handheld.Vibrate();
                anim.SetTrigger("boom");
                // Freezing ignores later hits until waitAndNextRound sets moveable back to true.
                moveable = false;
                controller.handleScore(-5);
                StartCoroutine(waitAndNextRound(2));
            }
        }


        // Runs even while the basket is frozen, so anything that touches the basket is removed.
        Destroy(col.gameObject);
        Destroy(col.gameObject, 1);
    }

    IEnumerator waitAndNextRound(float seconds)
    {
        yield return new WaitForSeconds(seconds);
        moveable = true;
        anim.SetTrigger("recover");
    }
    public static void setMove()
    {
        moveable = true;
    }

    public static void setCount()
    {
        task_count = 0;
    }

    // 執行獎勵模組：是不是大胃王
    public void bonus()
    {
        if (food >= controller.task_num)
        {

        }
    }

}
