using System.IO;
using System.Linq;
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
        Assert.True(Gm.interstitial.IsLoaded());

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
        data.lastRecoveryTime = now - 65 * 60;
        data.lastFeedTime = now - 12 * 60;
        data.setting_bgm = 20;
        Save(data);
        ToStart();
        Assert.Equal(3, Gm.playerData.heart);
        Assert.Equal(98, Gm.playerData.hungry);
        Assert.Equal(0.2f, Gm.bgm.volume, 3);
        Assert.Equal(98, Saved.hungry);

        data.heart = 4;
        data.lastRecoveryTime = now - 10 * 60 * 60;
        Save(data);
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

    [Fact]
    public void DataLoaderReadsEveryRowAndAnswersLookups()
    {
        ToStart();
        DataLoader data = Gm.dataloader;
        Assert.Equal(23, data.array_itemData.Length);
        Assert.Equal(8, data.array_eventData.Length);
        Assert.Equal(5, data.array_animationData.Length);
        Assert.Equal(6, data.array_questionData.Length);
        Assert.DoesNotContain(null, data.array_itemData);
        Assert.Equal("大大", data.get_item("c0001").name);
        Assert.Null(data.get_item("x9999"));
        Assert.Equal(100, data.get_price("f0004"));
        Assert.Equal(-1, data.get_price("x9999"));
        Assert.Equal(20, data.get_hungryValue("f0002"));
        Assert.Equal(-1, data.get_hungryValue("x9999"));
        Assert.Equal(4, data.get_itemListWithcategory("food").Length);
        Assert.Empty(data.get_itemListWithcategory("nothing"));
        Assert.All(data.get_questionListWithType("daaidaai"), q => Assert.Equal("daaidaai", q.type));
        Assert.Contains("\"我好肚餓！\"", data.get_questionListWithType("daaidaai").Last().question);
        Assert.Equal(8, data.get_eventListWithcategory("start_game").Length);
        Assert.Equal(new[] { "suimui_on_sofa", "suimui_on_bed" }, data.get_animationData("random_anim_suimui").array_animationList);
        Assert.Null(data.get_animationData("nobody"));
    }

    class Thrower : MonoBehaviour
    {
        void Update() { throw new System.InvalidOperationException("broken callback"); }
    }

    class Counter : MonoBehaviour
    {
        public int updates;
        void Update() { updates++; }
    }

    [Fact]
    public void ShowPrintsTheSceneAndAnExceptionDoesNotStopTheFrames()
    {
        ToStart();
        Counter counter = null;
        Engine.Build(() =>
        {
            var go = new GameObject("broken");
            go.AddComponent<Thrower>();
            counter = go.AddComponent<Counter>();
        });
        Engine.Run(0.1f);
        Do("show");
        string text = output.ToString();
        Assert.Contains("InvalidOperationException: broken callback", text);
        Assert.True(counter.updates >= 5);
        Assert.Contains("scene Start", text);
        Assert.Contains("lab_version: text \"Ver. 1.0\"", text);
        Assert.Contains("bgm: audio bgm_main volume 0.75 playing", text);
    }
}
