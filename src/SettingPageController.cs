/*
 * Settings screen backed by GameManager; Start fills the name field and both volume displays from
 * playerData. The plus and minus buttons pass a signed step to change_se or change_bgm. These
 * clamp the new value to 0..100, store it through the GameManager and redraw the matching icon and
 * percentage. The remaining buttons open the game's social pages through Application.OpenURL.
 */
using UnityEngine;
using UnityEngine.UI;

public class SettingPageController : MonoBehaviour {

    //=== UI ===
    public GameManager gm;
    public InputField tf_playerName;

    public Image img_setting_bgm;
    public Text lab_setting_bgm;
    public Image img_setting_se;
    public Text lab_setting_se;

    // Use this for initialization
    void Start () { 
        // get GM
        gm = GameObject.Find("GM_start").GetComponent<GameManager>();
        set_userName();
        set_se_UI();
        set_bgm_UI();
    }

    public void set_userName()
    {
        tf_playerName.text = gm.playerData.name;
    }

    public void change_se(int volume)
    {
        // A positive step plays the confirm sound, and zero or a negative step plays cancel,
        // before the value changes.
        playSE(volume > 0 ? "se_confirm" : "se_cancel" , 1.0f);

        int current_vol = gm.playerData.setting_se;
        int new_vol = current_vol + volume;

        // Clamps the sum to 0..100: with the volume at 95, a step of 10 gives 105 and stores 100,
        // while 5 minus 10 stores 0.
        if (new_vol > 0 && new_vol < 100)
        {
            gm.set_se(new_vol);
        }
        else if (new_vol <= 0)
        {
            gm.set_se(0);
        }
        else if (new_vol >= 100)
        {
            gm.set_se(100);
        }

        set_se_UI();
    }

    public void change_bgm(int volume)
    {
        // Same clamping as change_se, applied to playerData.setting_bgm through gm.set_bgm.
        playSE(volume > 0 ? "se_confirm" : "se_cancel" , 1.0f);

        int current_vol = gm.playerData.setting_bgm;
        int new_vol = current_vol + volume;

        if (new_vol > 0 && new_vol < 100)
        {
            gm.set_bgm(new_vol);
        }
        else if (new_vol <= 0)
        {
            gm.set_bgm(0);
        }
        else if (new_vol >= 100)
        {
            gm.set_bgm(100);
        }

        set_bgm_UI();
    }

    public void set_se_UI()
    {
        int current_vol = gm.playerData.setting_se;

        // Picks one of five icons: 0 has its own icon, then the ranges run up to 25, 50, 75 and
        // 100, so 60 loads se_4. Above 100 no branch matches and the icon is left as is, though
        // the label still updates.
        if(current_vol == 0){
            img_setting_se.sprite = Resources.Load<Sprite>("UI/setting/se_1");
        }else if (current_vol <= 25)
        {
            img_setting_se.sprite = Resources.Load<Sprite>("UI/setting/se_2");
        }else if (current_vol <= 50)
        {
            img_setting_se.sprite = Resources.Load<Sprite>("UI/setting/se_3");
        }else if (current_vol <= 75)
        {
            img_setting_se.sprite = Resources.Load<Sprite>("UI/setting/se_4");
        }
        else if (current_vol <= 100)
        {
            img_setting_se.sprite = Resources.Load<Sprite>("UI/setting/se_5");
        }
        lab_setting_se.text = current_vol + "%";
    }

    public void set_bgm_UI()
    {
        int current_vol = gm.playerData.setting_bgm;

        // Same five-step icon mapping as set_se_UI, using the music sprites.
        if (current_vol == 0)
        {
            img_setting_bgm.sprite = Resources.Load<Sprite>("UI/setting/music_1");
        }
        else if (current_vol <= 25)
        {
            img_setting_bgm.sprite = Resources.Load<Sprite>("UI/setting/music_2");
        }
        else if (current_vol <= 50)
        {
            img_setting_bgm.sprite = Resources.Load<Sprite>("UI/setting/music_3");
        }
        else if (current_vol <= 75)
        {
            img_setting_bgm.sprite = Resources.Load<Sprite>("UI/setting/music_4");
        }
        else if (current_vol <= 100)
        {
            img_setting_bgm.sprite = Resources.Load<Sprite>("UI/setting/music_5");
        }
        lab_setting_bgm.text = current_vol + "%";
    }

    public void playSE(string se_name, float pitch)
    {
        gm.playSE(se_name, pitch);
    }

    public void openFb()
    {
        Application.OpenURL("https://www.facebook.com/examplepetpage/");
    }

    public void openIg()
    {
        Application.OpenURL("https://www.instagram.com/example_pet_ig/?hl=zh-hk");
    }
}
