/*
 * Stores PlayerData as JSON text in save.dat under Application.persistentDataPath. LoadGame
 * returns the stored record when it parses. Otherwise it builds a starter record with
 * init_newPlayerData and writes it at once, so a save file exists after the first load.
 */
using UnityEngine;
using System.IO;
using Newtonsoft.Json;

public class SaveAndLoad : MonoBehaviour
{
    private static string fileName = "save";
    private static string fileFormat = ".dat";

    public SaveAndLoad()
    {

    }
    public PlayerData LoadGame()
    {
        // 指定儲存路徑
        string file_path = Application.persistentDataPath + "/" + fileName + fileFormat;

        Debug.Log("save path:" + file_path);

        // 如果有存檔，開啟檔案來讀取資料
        if (File.Exists(file_path))
        {
            // 讀取檔案內容
            string json = File.ReadAllText(file_path);

            // JSON 反序列化封裝格式
            PlayerData gameSaveObj = null;
            try
            {
                // A JsonException leaves null, which is handled like a missing file.
                gameSaveObj = JsonConvert.DeserializeObject<PlayerData>(json);
            }
            catch (JsonException)
            {
                gameSaveObj = null;
            }

            // Content that parses to null, such as the literal null, also falls through to a fresh
            // record.
            if (gameSaveObj != null)
            {
                return gameSaveObj;
            }
        }

        //沒存檔，放入預設值 
        PlayerData new_gameSaveObj = init_newPlayerData();
        // The fresh record replaces an unreadable file on disk.
        SaveGame(new_gameSaveObj);
        return new_gameSaveObj;

    }

    /// <summary>
    /// Starting values on top of the constructor: 500 coins, sound 50, music 75 and feed time set
    /// to now. Door, wall decoration 2, table, window, sofa, bed, wall and floor each get a default
    /// style, also added to unlocked_ItemsID so it counts as owned. Wall decoration 1 and tortoise
    /// styles stay empty.
    /// </summary>
    public PlayerData init_newPlayerData()
    {
        PlayerData new_gameSaveObj = new PlayerData();
        new_gameSaveObj.hungry = GameSetting.max_hungry;
        new_gameSaveObj.day = 0;
        new_gameSaveObj.coins = 500;
        new_gameSaveObj.current_style_id = "s0001";
        new_gameSaveObj.unlocked_ItemsID.Add("s0001");
        new_gameSaveObj.setting_se = 50;
        new_gameSaveObj.setting_bgm = 75;
        new_gameSaveObj.lastFeedTime = GameManager.GetTimeStamp(true);
        //生成方式轉移到 獎勵方式中
        new_gameSaveObj.lastEventTime = 0;
        new_gameSaveObj.current_door_style = "r0001"; //AC_door_01_white
        new_gameSaveObj.current_wall_decoration_2_style = "r0007";//wall_decoration_2_white
        new_gameSaveObj.current_table_style = "r0009";//AC_Teapot_leopard
        new_gameSaveObj.current_window_style = "r0003";
        new_gameSaveObj.current_sofa_style = "r0005";
        new_gameSaveObj.current_bed_style = "r0011";
        new_gameSaveObj.current_wall_style = "r0013";
        new_gameSaveObj.current_floor_style = "r0015";
        new_gameSaveObj.unlocked_ItemsID.Add("r0001");
        new_gameSaveObj.unlocked_ItemsID.Add("r0007");
        new_gameSaveObj.unlocked_ItemsID.Add("r0009");
        new_gameSaveObj.unlocked_ItemsID.Add("r0003");
        new_gameSaveObj.unlocked_ItemsID.Add("r0005");
        new_gameSaveObj.unlocked_ItemsID.Add("r0011");
        new_gameSaveObj.unlocked_ItemsID.Add("r0013");
        new_gameSaveObj.unlocked_ItemsID.Add("r0015");
        return new_gameSaveObj;
    }

    public void SaveGame(PlayerData gameSaveObject)
    {
        // JSON 序列化封裝資訊並寫入檔案
        string json = JsonConvert.SerializeObject(gameSaveObject);
        // Overwrites the whole file on every save.
        File.WriteAllText(Application.persistentDataPath + "/" + fileName + fileFormat, json);
    }

}
