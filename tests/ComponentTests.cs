/*
 * Drives small features outside the pet room through console-style commands: the sprite-sheet
 * conversion, the arrow-driven walker and the touch camera. Each test starts from the Landing
 * scene, run for a tenth of a second in the constructor, and then reads files, components and the
 * captured console that GameTest sets up. Vector checks use the approximate == operator wherever a
 * float product could miss an exact match.
 */
using System.IO;
using StbImageSharp;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class ComponentTests : GameTest
{
    public ComponentTests()
    {
        // Each test gets a fresh engine from GameTest's constructor, which runs before this one,
        // so Landing is loaded into a reset engine.
        Engine.LoadSceneNow("Landing");
        Engine.Run(0.1f);
    }

    [Fact]
    public void ConvertLaysFramesTenARowFromTheTopLeftAndRefusesAFrameOfAnotherSize()
    {
        string sheet = Path.Combine(Application.dataPath, "output", "test_walk.png");
        string refused = Path.Combine(Application.dataPath, "output", "test_bad.png");
        Directory.CreateDirectory(Path.GetDirectoryName(sheet));
        // Old outputs are removed first so the checks below see only this run's files, above all
        // the refused sheet, which must not be written.
        File.Delete(sheet);
        File.Delete(refused);
        Do("convert Convert/demo walk test");
        // Frame i of walk is 2x2: red 20 * i, green on its right column, blue on its bottom row.
        ImageResult png = ImageResult.FromMemory(File.ReadAllBytes(sheet), ColorComponents.RedGreenBlueAlpha);
        // Twenty 2x2 slots, ten a row, give a sheet of 20 by 4 pixels.
        Assert.Equal((20, 4), (png.Width, png.Height));
        for (int y = 0; y < 4; y++)
            for (int x = 0; x < 20; x++)
            {
                // Slot index from the pixel: x=3, y=1 gives frame 0*10+1 = 1 and byte offset
                // (1*20+3)*4 = 92, four bytes a pixel as the image is read as RGBA.
                int frame = y / 2 * 10 + x / 2, at = (y * 20 + x) * 4;
                // Frames 0 to 10 are expected to hold colour, eleven in all; slots 11 to 19 must
                // hold 205 in each channel. For frame 1 at x=3, y=1 the wanted bytes are 20, 255,
                // 255. Alpha is not compared.
                byte[] want = frame > 10 ? new byte[] { 205, 205, 205 } : new[] { (byte)(20 * frame), (byte)(255 * (x % 2)), (byte)(255 * (y % 2)) };
                Assert.Equal(want, png.Data[at..(at + 3)]);
            }

        Do("convert Convert/demo bad test");
        // The refusal is seen only through the captured console text.
        Assert.Contains("b size wrong", output.ToString());
        Assert.False(File.Exists(refused));
    }

    [Fact]
    public void HeldArrowsSetTheWalkersVelocityAndDirectionAndBackMainKeepsIt()
    {
        var body = Find<Rigidbody2D>("walker");
        var anim = Find<Animator>("walker");
        Assert.True(anim.GetBool("Idle"));
        // For (0.3, -1) the larger vertical part decides, so the trigger must be D, not R.
        foreach (var (h, v, direction) in new[] { (1f, 0f, "R"), (0f, 1f, "U"), (-1f, 0f, "L"), (0.3f, -1f, "D") })
        {
            // Invariant formatting keeps 0.3 and -1 written with a dot whatever the culture, so
            // the command parser gets the same text.
            Do(System.FormattableString.Invariant($"axis {h} {v}"));
            // The == operator allows a small error, needed because h * 0.7 in float need not equal
            // the game's own product exactly.
            Assert.True(body.velocity == new Vector2(h, v) * 0.7f);
            Assert.Equal(direction, anim.lastTrigger);
            Assert.False(anim.GetBool("Idle"));
        }
        Do("axis 0 0");
        Assert.True(body.velocity == Vector2.zero);
        Assert.True(anim.GetBool("Idle"));
        // With canMove off, a held axis must leave the walker still.
        Find<Main_Character>("walker").canMove = false;
        Do("axis 1 0");
        Assert.True(body.velocity == Vector2.zero);
        // Releases the axis so no held input carries into the scene change.
        Do("axis 0 0");

        Do("tap btn_backMain");
        Assert.Equal("Start", SceneManager.GetActiveScene().name);
        // Coming back to Start puts the walker at its set place, whatever the walking above did.
        Assert.True(GameObject.Find("walker").transform.position == new Vector3(-1.5f, -1.2f, 1f));
        Assert.NotNull(GameObject.Find("top"));
    }

    [Fact]
    public void OneFingerPansTheCameraAndTwoMoveItAlongItsViewAxis()
    {
        Transform cam = Camera.main.transform;
        // One finger moving 60 by 30 pixels must leave the camera at x 1, y 0.5: the same
        // two-to-one ratio as the drag, with z untouched.
        Do("touch 100 100 160 130");
        Assert.True(cam.position == new Vector3(1f, 0.5f, -10f));
        // The right finger's x and the upper finger's y: here both the first finger's.
        Do("touch 300 300 330 330 100 100 70 70");
        Assert.True(cam.position == new Vector3(1f, 0.5f, -9f));
    }
}
