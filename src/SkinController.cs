/*
 * Reskins an animated SpriteRenderer. After the frame's sprite is set, LateUpdate swaps it for the
 * same-named sprite from a SpriteAtlas loaded from Resources under Skin/ plus skinID. When
 * is_mainCharacter is set, the atlas follows the player's current_style_id.
 */
using UnityEngine;
using UnityEngine.U2D;

public class SkinController : MonoBehaviour
{
    SpriteRenderer renderer;
    GameManager gm;
    public string skinID;
    public SpriteAtlas atlas;
    public bool is_mainCharacter; //紀錄此物件是不是為 小恐龍

    // Use this for initialization
    void Start()
    {
        renderer = GetComponent<SpriteRenderer>();
        gm = GameObject.Find("GM_start").GetComponent<GameManager>();
        if (skinID != string.Empty)
        {
            update_skinSet(skinID);
        }

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void update_skinSet(string skinName)
    {
        skinID = skinName;
        atlas = Resources.Load<SpriteAtlas>("Skin/" + skinID);
    }

    void LateUpdate()
    {
        // Nothing is swapped while the renderer is disabled. A missing atlas is reloaded each
        // frame until one loads.
        if (GetComponent<SpriteRenderer>().enabled)
        {
            //reload render component
            if (renderer == null) renderer = GetComponent<SpriteRenderer>();
            //reload sprite data
            if (atlas == null) update_skinSet(skinID);

            //如果 該物件是小恐龍，且 skinID 非現在使用中的 skin，就更新至現在的 skin。
            if (is_mainCharacter && skinID != gm.playerData.current_style_id)
            {
                update_skinSet(gm.playerData.current_style_id);
            }
            // The lookup uses the current sprite's name, so each atlas needs sprites named like
            // the animation frames.
            string s = renderer.sprite.name;
            if (atlas != null)
            {
                renderer.sprite = atlas.GetSprite(s);
            }
        }

    }

}
