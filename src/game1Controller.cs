using UnityEngine;

public class game1Controller : MonoBehaviour
{
    public void setTri()
    {
    }

    public void setHoleFalse()
    {
    }

    public void start_game()
    {
    }
}
