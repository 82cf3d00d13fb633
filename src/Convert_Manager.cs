/*
 * Packs same-sized frame textures into one PNG sprite sheet. Awake loads every Texture2D under
 * Resources at folderName/fileName. Start checks that all share one size and aborts without output
 * if one differs. It then lays them in rows of 10, starting at the top left, and writes
 * style_name_fileName.png into an output folder under the project's Assets data path.
 */
using UnityEngine;
using System.IO;

public class Convert_Manager : MonoBehaviour
{
    public string folderName;
    public string fileName;
    public string style_name;

    public Texture2D[] sprites;


    private void Awake()
    {
        // Find all sprites
        sprites = Resources.LoadAll<Texture2D>(folderName + "/" + fileName);
    }

    // Start is called before the first frame update
    void Start()
    {
        Debug.Log("=====Start converting=====");

        Debug.Log("Checking each sprite size");
        float one_width = 0;
        float one_height = 0;
        int amount = sprites.Length;
        string path = Application.dataPath + "/output/";

        // Check all sprites size is same
        foreach (Texture2D sprite in sprites)
        {
            float now_width = sprite.width;
            float now_height = sprite.height;
            // The first texture sets the reference size; any later mismatch logs its name and
            // returns.
            if (one_width == 0 && one_height == 0 || (now_width == one_width && now_height == one_height))
            {
                one_width = now_width;
                one_height = now_height;
            }
            else
            {
                Debug.Log(sprite.name + " size wrong");
                return;
            }
        }

        Debug.Log("Creating PNG");
        int sprite_width = Mathf.RoundToInt(one_width);
        int sprite_height = Mathf.RoundToInt(one_height);

        int num_of_w = 10;
        // Example: 23 frames give 3 rows, with 3 frames in the last row.
        int num_of_h = Mathf.CeilToInt((float)amount / num_of_w);

        Debug.Log("num_of_h: " + num_of_h);


        // Calculate png size
        int output_width = sprite_width * num_of_w;
        int output_height = sprite_height * num_of_h;

        Debug.Log("Output size: " + output_width + "x" + output_height);
        // Create a png
        Texture2D output_texture = new Texture2D(output_width, output_height);

        // Put every sprite into the new png
        for (int i = 0; i < amount; i++)
        {
            Debug.Log("Drawing #" + i);
            // Start put sprite from left bottom
            var pixels = sprites[i].GetPixels(0, 0, sprite_width, sprite_height);
            Debug.Log("pixels length" + pixels.Length);
            int x_pos = i == 0 ? 0 : i % num_of_w;
            // Example: frame 12 gets x_pos 2 and y_pos (12 - 2) / 10 + 1 = 2, the third column of
            // the second row.
            int y_pos = (i < num_of_w) ? 1 : ((i - x_pos) / num_of_w) + 1;
            Debug.Log("x_pos: " + x_pos + " y_pos: " + y_pos);
            // Texture rows count from the bottom, so the row's top edge is subtracted from the
            // full height to fill from the top down.
            output_texture.SetPixels(x_pos * sprite_width, output_height - (y_pos * sprite_height), sprite_width, sprite_height, pixels);

        }

        Debug.Log("Outputing png");

        string png_path = path + style_name + "_" + fileName + ".png";
        //輸出pic
        byte[] outPic = output_texture.EncodeToPNG();
        Directory.CreateDirectory(path);

        File.WriteAllBytes(png_path, outPic);

        Debug.Log("Output path: " + png_path);
        Debug.Log("=====End converting=====");
    }


}
