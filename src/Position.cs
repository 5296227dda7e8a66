using UnityEngine;

/// <summary>
/// The water, whose material SunController tints.
/// </summary>
public class Position : MonoBehaviour
{
    public static Position instance;

    void Awake()
    {
        instance = this;
    }
}
