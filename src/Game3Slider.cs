/*
 * Runs the timing bar of the fishing mini-game. game3Start places a target window on a 0-100 scale
 * whose width depends on the current fish type, and FixedUpdate then sweeps the slider between 0
 * and 1. A press of the stop button sets stoped, and the next FixedUpdate judges the slider
 * position against the window and reports to game3Controller. isClicked then freezes the bar until
 * game3Start runs again.
 */
using UnityEngine;
using UnityEngine.UI;
using static MiniGame3Fish;

public class Game3Slider : MonoBehaviour
{
    public Text Slider_Text;
    public Slider Slider;
    public int SliderValue;
    public float SliderSpeed;
    public Image Slider_Handle;
    public Color Slider_Normal;
    public Color Slider_On;
    public Color color1;
    public Color color2;
    public Image Image_Red1;
    public Image Image_Red2;
    public Image Image_Blue;
    int max;
    int RangMax;
    int RangMin;
    int min;
    /// <summary>
    /// Style 1 moves the slider down and 0 moves it up.
    /// </summary>
    public int Style;

    public game3Controller game3Controller;
    public Animator charaAnim;

    public bool isClicked;

    public MiniGame3Fish currentFish;

    public void game3Start()
    {
        isClicked = false;
        Style = 1;
        SliderSpeed = 1;
        Slider.value = 1;
        max = 100;
        min = 0;

        currentFish = this.game3Controller.currentFish;
        

        // Integer Random.Range excludes its upper bound, so for a small fish RangMax lies in
        // 31..98 and RangMin sits 30 below it. Middle fish get a window of 20, large fish and
        // bait_1 get 15, and bait_2 gets 10, so RangMin is never below 1.
        if (currentFish.current_fish_type == FishType.small_fish)
        {
            RangMax = Random.Range(31, 99);
            RangMin = RangMax - 30;
        }
        else if (currentFish.current_fish_type == FishType.middle_fish)
        {
            RangMax = Random.Range(21, 99);
            RangMin = RangMax - 20;
        }
        else if (currentFish.current_fish_type == FishType.large_fish)
        {
            RangMax = Random.Range(16, 99);
            RangMin = RangMax - 15;
        }
        else if (currentFish.current_fish_type == FishType.bait_1)
        {
            RangMax = Random.Range(16, 99);
            RangMin = RangMax - 15;
        }
        else if (currentFish.current_fish_type == FishType.bait_2)
        {
            RangMax = Random.Range(11, 99);
            RangMin = RangMax - 10;
        }

        Image_Red1.color = color1;
        Image_Red2.color = color1;
        Image_Blue.color = color2;
        Slider_Handle.color = Slider_Normal;
        Image_Red1.fillAmount = (float)max / max;
        // FixedUpdate reads these fill amounts back as the window bounds, e.g. RangMax 60 gives a
        // hit only for slider values strictly between 0.30 and 0.60.
        Image_Blue.fillAmount = (float)RangMax / max;
        Image_Red2.fillAmount = (float)RangMin / max;
    }

    void Start()
    {
        
    }

    void FixedUpdate()
    {
        if (isClicked == false)
        {
            if (Style == 1)
            {
                Slider.value -= SliderSpeed * Time.deltaTime;
            }
            else if (Style == 0)
            {
                Slider.value += SliderSpeed * Time.deltaTime;
            }

            // Near either end the slider snaps to the limit and reverses. With SliderSpeed 1 it
            // turns at 0.1 or 0.9, so each sweep lasts about 0.9 s.
            if (Slider.value <= SliderSpeed / 10f && Style == 1)
            {
                Style = 0;
                Slider.value = 0;
            }
            else if (Slider.value >= 1 - SliderSpeed / 10f && Style == 0)
            {
                Style = 1;
                Slider.value = 1;
            }

            // The handle colour shows live whether the slider is inside the window, and a pending
            // stop is judged by the same test. stoped is cleared so the result is reported once.
            if (Slider.value > Image_Red2.fillAmount && Slider.value < Image_Blue.fillAmount)
            {
                Slider_Handle.color = Slider_On;
                if (stoped == true)
                {
                    fishingSuccess();
                    isClicked = true;
                    stoped = false;
                }
            }
            else
            {
                Slider_Handle.color = Slider_Normal;

                if (stoped == true)
                {
                    fishingFail();
                    isClicked = true;
                    stoped = false;
                }
            }
        }
    }

    private void fishingSuccess()
    {
        game3Controller.fishingSuccess();
        Debug.Log("   success    ");
    }

    private void fishingFail()
    {
        game3Controller.fishingFail();
        Debug.Log("   fail    ");

    }

    public void hideSelf()
    {
        this.gameObject.SetActive(false);
    }

    public bool stoped;
    public GameObject btn_stop;

    /// <summary>
    /// Only raises the flag; the outcome is decided on the next FixedUpdate. The button is hidden
    /// so it cannot fire twice.
    /// </summary>
    public void stopClick()
    {
        stoped = true;
        btn_stop.SetActive(false);
        Handheld.Vibrate();
    }

}
