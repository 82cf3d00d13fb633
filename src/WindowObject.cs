/*
 * Switches the window scenery between day and night by the device's local hour, and keeps its
 * sprite in the player's chosen window style. Start sets the Animator's isDay flag and fires a day
 * or night trigger. After that, FixedUpdate only flips isDay when the hour crosses a boundary.
 * LateUpdate reloads the current frame's sprite by name from the style folder, after the Animator
 * has picked the frame.
 */
using UnityEngine;
using System;


public class WindowObject : MonoBehaviour {

    SpriteRenderer renderer;
    public GameManager gm;

    // Use this for initialization
    void Start () {
        gm = GameObject.Find("GM_start").GetComponent<GameManager>();
        
        int hour = int.Parse(System.DateTime.Now.ToString("HH"));

        // The OR makes night wrap past midnight: the hours from night_start through 23 and from 0
        // through night_end are night, with both bounds inclusive.
        if (hour >= GameSetting.night_start || hour <= GameSetting.night_end)
        {
            gameObject.GetComponent<Animator>().SetBool("isDay", false);
            gameObject.GetComponent<Animator>().SetTrigger("night");
        }
        else
        {
            gameObject.GetComponent<Animator>().SetBool("isDay", true);
            gameObject.GetComponent<Animator>().SetTrigger("day");
        }
    }

    void FixedUpdate()
    {
        checkTime();
    }

    void checkTime()
    {
        int hour = int.Parse(System.DateTime.Now.ToString("HH"));
        bool isDay = gameObject.GetComponent<Animator>().GetBool("isDay");
        
        if (hour >= GameSetting.night_start || hour <= GameSetting.night_end)
        {
            if (isDay)
            {
                gameObject.GetComponent<Animator>().SetBool("isDay", false);
            }
        }
        else
        {
            if (!isDay)
            {
                gameObject.GetComponent<Animator>().SetBool("isDay", true);
            }
        }

    }

    void LateUpdate()
    {
        // check if it's enabled
        if (GetComponent<SpriteRenderer>().enabled)
        {
            if (renderer == null)
            {
                renderer = GetComponent<SpriteRenderer>();
            }
            // The animated sprite's name is looked up again under Map/<current_window_style>/, so
            // every style folder needs sprites with the same names.
            string imgName = renderer.sprite.name;
            renderer.sprite = Resources.Load<Sprite>("Map/" + gm.playerData.current_window_style + "/" + imgName);
        }
    }
}
