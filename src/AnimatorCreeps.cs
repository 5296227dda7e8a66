/*
 * Holds a creep's kind, health and attack flag, and on Start takes the player from the shared
 * MySingletonClass instance.
 */
using UnityEngine;

public class AnimatorCreeps : MonoBehaviour
{
    public enum Animal
    {
        Allosaurus,
        Cow
    }

    public Animal _animals;
    public float currentHeath = 100f;
    public float maxHeath = 100f;
    public bool isCanAttack;
    public GameObject referencePlayer;

    void Start()
    {
        referencePlayer = MySingletonClass.Instance.referencePlayer;
    }
}
