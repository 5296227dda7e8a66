using UnityEngine;

/// <summary>
/// What an object in the world is ("Tree", "BananaPlant", "Bush", "littleRock", "Creep", "Ghost").
/// </summary>
public class TypeHolder : MonoBehaviour
{
    public string nameObject;
    public int Serial;
}
