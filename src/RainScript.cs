using UnityEngine;

/// <summary>
/// The rain; PlayerStats reads isRain through MySingletonClass.refRain.
/// </summary>
public class RainScript : MonoBehaviour
{
    public bool isRain;

    void Awake()
    {
        MySingletonClass.Instance.refRain = this;
    }
}
