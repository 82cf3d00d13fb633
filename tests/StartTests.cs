/*
 * Checks the Start scene. A fresh launch shows the version and writes a new save with default
 * values. A later launch recounts hearts and hunger from the saved time stamps, and a save that is
 * not JSON is replaced by a new one.
 */
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class StartTests : GameTest
{
    [Fact]
    public void LandingButtonLoadsStartAndANewSaveIsWritten()
    {
        ToStart();
        Assert.Equal("Start", SceneManager.GetActiveScene().name);
        Assert.Equal("Ver. " + Application.version, Find<Text>("lab_version").text);
        Assert.Equal("bgm_main", Gm.bgm.clip.name);
        Assert.True(Gm.bgm.isPlaying);
        PlayerData saved = Saved;
        Assert.Equal(500, saved.coins);
        Assert.Equal(100, saved.hungry);
        Assert.Equal("s0001", saved.current_style_id);
        Assert.Equal("r0013", saved.current_wall_style);
        Assert.Equal("r0015", saved.current_floor_style);
        Assert.Equal(0.5f, Gm.se.volume);

        // The start button moves to Main with the confirm sound, and GM_start is still found
        // there.
        Do("tap btn_start");
        Assert.Equal("Main", SceneManager.GetActiveScene().name);
        Assert.Equal("se_confirm", Gm.se.clip.name);
        Assert.NotNull(GameObject.Find("GM_start"));
    }

    [Fact]
    public void ALaterStartRecountsHeartsAndHunger()
    {
        PlayerData data = new SaveAndLoad().init_newPlayerData();
        long now = GameManager.GetTimeStamp();
        data.heart = 1;
        // 65 minutes since the last recovery raise 1 heart to 3.
        data.lastRecoveryTime = now - 65 * 60;
        // 12 minutes since feeding lower hunger from 100 to 98, both in memory and in the save.
        data.lastFeedTime = now - 12 * 60;
        // setting_bgm 20 gives a bgm volume of 0.2.
        data.setting_bgm = 20;
        Save(data);
        ToStart();
        Assert.Equal(3, Gm.playerData.heart);
        Assert.Equal(98, Gm.playerData.hungry);
        Assert.Equal(0.2f, Gm.bgm.volume, 3);
        Assert.Equal(98, Saved.hungry);

        data.heart = 4;
        // Ten hours would add more than one heart, yet the count stops at 5.
        data.lastRecoveryTime = now - 10 * 60 * 60;
        Save(data);
        // Reset before the second launch so the start runs again on the new save.
        Engine.Reset();
        ToStart();
        Assert.Equal(5, Gm.playerData.heart);
    }

    [Fact]
    public void ASaveThatIsNotJsonIsReplaced()
    {
        File.WriteAllText(SavePath, "not json at all");
        ToStart();
        Assert.Equal(500, Saved.coins);
        Assert.Equal(500, Gm.playerData.coins);
    }
}
