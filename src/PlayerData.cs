/*
 * Serializable record of one player's save: coins, timers, needs, settings, unlocked item IDs and
 * the style ID chosen for each room piece. SaveAndLoad writes it as JSON with Newtonsoft, which
 * builds it through the parameterless constructor, so fields missing from a save file keep the
 * constructor's values. get_level derives the level from exp alone.
 */
using System.Collections.Generic;

[System.Serializable]
//  data structure
public class PlayerData
{
    public string name;
    public int coins;
    public int day;
    public long lastRecoveryTime;
    public long lastFeedTime;
    public long lastEventTime;
    public int heart;
    public string current_style_id = string.Empty;
    public int hungry;
    public int exp;
    public int setting_se = 50;
    public int setting_bgm = 50;
    /// <summary>
    /// IDs of owned skins and room items; new saves start with the default skin and the default
    /// room styles.
    /// </summary>
    public List<string> unlocked_ItemsID = new List<string>();
    public bool is_firstGame1;
    public bool is_firstGame2;
    public bool is_firstTutorial = true;
    public bool isBonus_tent;
    public string current_door_style = string.Empty;
    public string current_wall_decoration_1_style = string.Empty;
    public string current_wall_decoration_2_style = string.Empty;
    public string current_table_style = string.Empty;
    public string current_tortoise_style = string.Empty;
    public string current_window_style = string.Empty;
    public string current_sofa_style = string.Empty;
    public string current_bed_style = string.Empty;
    public string current_wall_style = string.Empty;
    public string current_floor_style = string.Empty;
    public EventManager.EventName lastEvent;
    public string last_animationName = string.Empty;
    public bool test_reset;

    /// <summary>
    /// Runs after the field initializers, so its values win: setting_se and setting_bgm end at 0
    /// and is_firstTutorial at false.
    /// </summary>
    public PlayerData()
    {
        name = string.Empty;
        coins = 0;
        lastRecoveryTime = 0; //小恐龍最後一次恢復體力的時間
        lastFeedTime = 0; //小恐龍最後一次餵食的時間
        lastEventTime = 0;
        heart = 1;
        current_style_id = "s0001"; //目前使用的skin id
        // Starts full at GameSetting.max_hungry.
        hungry = GameSetting.max_hungry;
        exp = 0;
        setting_se = 0;
        setting_bgm = 0;
        is_firstTutorial = false;

        current_door_style = string.Empty; //目前使用的商店物品風格 (room_1)
        current_wall_decoration_1_style = string.Empty;
        current_wall_decoration_2_style = string.Empty;
        current_table_style = string.Empty;
        current_tortoise_style = string.Empty;
        current_window_style = string.Empty;
        current_sofa_style = string.Empty;
        current_bed_style = string.Empty;
        current_wall_style = string.Empty;
        current_floor_style = string.Empty;
        lastEvent = EventManager.EventName.none;
        last_animationName = string.Empty;
        test_reset = true;
    }

    /// <summary>
    /// The level is the whole number of max_exp steps in exp. With max_exp 100, exp 250 leaves
    /// remainder 50 and gives (250 - 50) / 100 = 2.
    /// </summary>
    public int get_level()
    {
        int max_exp = GameSetting.max_exp;

        int dividend = exp;

        int remainder = dividend % max_exp;

        int quotient = (dividend - remainder) / max_exp;

        return quotient;
    }
}
