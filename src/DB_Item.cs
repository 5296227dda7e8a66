using UnityEngine;

/// <summary>
/// The item that an object in the hand stands for.
/// </summary>
public class DB_Item : MonoBehaviour
{
    public string nameRes;
}
