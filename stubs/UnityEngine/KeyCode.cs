// Stand-in for Unity's KeyCode (Unity's number for the one key the game reads).
namespace UnityEngine
{
    public enum KeyCode
    {
        UpArrow = 273
    }
}
