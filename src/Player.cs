using UnityEngine;

// The player's ship; tells the ship type from the PlayerController beside it.
public class Player : Singleton<Player>
{
    public int GetTypeShip()
    {
        return GetComponent<PlayerController>().typeBull;
    }
}
