/*
 * Controls one mole in whack-a-mole. show waits 0 to 2 seconds, then do_show reports to the
 * scene's game1Controller and deactivates this object. Every LateUpdate, the Image's current
 * sprite is swapped for the same-named sprite in the skin folder of skinID, when one exists.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class dada_sc : MonoBehaviour
{
    private game1Controller g1c = new game1Controller();

    public string skinID;

    void Start()
    {
        g1c = GameObject.Find("game1Controller").GetComponent<game1Controller>();
    }

    void Update()
    {

    }

    /// <summary>
    /// LateUpdate runs after the Animator updates, so the skin swap overrides each animated frame.
    /// The lookup matches by sprite name, and a missing sprite keeps the default.
    /// </summary>
    private void LateUpdate()
    {
        Image image = GetComponent<Image>();
        string imgname = image.sprite.name;

        // 換膚色
        Sprite source_img = Resources.Load<Sprite>("UI/MiniGame/game1/character/" + skinID + "/" + imgname);
        if (source_img != null)
        { 
            image.sprite = source_img;
        }
    }

    // 0秒到2秒随机出现不同地鼠
    public void show()
    {
        float randomSecond = Random.Range(0f, 2f);

        StartCoroutine(waitAndDoNextRandomShow(randomSecond));
    }

    public void do_show()
    {
        g1c.setHoleFalse();

        g1c.setTri();

        // Deactivation must come last, since the coroutine that calls this stops with the object.
        this.transform.gameObject.SetActive(false);
    }

    private IEnumerator waitAndDoNextRandomShow(float seconds)
    {
        yield return new WaitForSeconds(seconds);
        do_show();
    }
}
