/*
 * Rolls one fish or bait type at construction, using a single 1–100 roll checked against
 * cumulative thresholds built from the rate fields.
 */
using UnityEngine;

public class MiniGame3Fish
{

    public enum FishType
    {
        none, small_fish, middle_fish, large_fish,bait_1,bait_2
    }

    public FishType current_fish_type;
    /// <summary>
    /// Field initializers run before the constructor body, so these values drive the roll; changing
    /// them on an existing instance does not roll again.
    /// </summary>
    public int rate_small = 50, rate_middle = 30, rate_large = 10,rate_bait_1 = 5,rate_bait_2 = 3;
    public MiniGame3Fish()
    {
        // Random.Range with int bounds excludes 101, so the roll is 1–100. With these rates bait_2
        // takes 1–3, bait_1 4–8, large 9–18, middle 19–48, and small every roll from 49 up, 52 of
        // 100.
        int random = Random.Range(1, 101);
        if (random <= rate_bait_2)
        {
            current_fish_type = FishType.bait_2;
        }

        else if (random <= rate_bait_2 + rate_bait_1)
        {
            current_fish_type = FishType.bait_1;
        }

        else if (random <= rate_bait_2 + rate_bait_1 + rate_large)
        {
            current_fish_type = FishType.large_fish;
        }

        else if (random <= rate_bait_2 + rate_bait_1 + rate_large + rate_middle)
        {
            current_fish_type = FishType.middle_fish;
        }

        else
        {
            current_fish_type = FishType.small_fish;
        }
    }
}
