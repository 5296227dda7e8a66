using UnityEngine;

/// <summary>
/// The game's shared state: one object for the scene, made on first use.
/// </summary>
public class MySingletonClass : MonoBehaviour
{
    private static MySingletonClass instance;

    /// <summary>
    /// The purchase flag. Nothing in the game sets it.
    /// </summary>
    public static bool isPremium;

    public GameObject referencePlayer;
    public SoundSystem soundSystem;
    public SunController refSuncontroller;
    public RainScript refRain;
    public bool isNight;
    public bool isGameOver;
    public bool isPlayerInside;
    public bool isDamageTaken;
    public int levelToload;

    public static MySingletonClass Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new GameObject("MySingletonClass").AddComponent<MySingletonClass>();
            }
            return instance;
        }
    }
}
