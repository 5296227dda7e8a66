/*
 * Spins a pickup every frame at x_axis, y_axis and z_axis degrees per second. When a collider
 * tagged Player enters its trigger, it plays takeCoinSound, adds one gold to that player's
 * PlayerStats and destroys the coin 0.2 seconds later.
 */
using UnityEngine;

public class CoinScript : MonoBehaviour
{
    private float timeDelta;

    public Transform _transform;

    public AudioClip takeCoinSound;

    public int x_axis;

    public int y_axis = 45;

    public int z_axis;

    private void Awake()
    {
        _transform = transform;
    }

    private void OnTriggerEnter(Collider _collider)
    {
        Debug.Log(" Coin " + _collider.tag);
        if (_collider.tag == "Player")
        {
            GetComponent<AudioSource>().clip = takeCoinSound;
            GetComponent<AudioSource>().Play();
            // The Player-tagged collider must carry a PlayerStats component, since AddGold is
            // called on it directly.
            _collider.GetComponent<PlayerStats>().AddGold(1);
            Object.Destroy(gameObject, 0.2f);
        }
    }

    private void Update()
    {
        if (_transform == null)
        {
            _transform = transform;
        }
        timeDelta = Time.deltaTime;
        // Scaling by deltaTime makes the axis values degrees per second: with y_axis 45 at 60
        // frames per second, each frame turns 0.75 degrees about Y.
        _transform.Rotate(x_axis * timeDelta, y_axis * timeDelta, z_axis * timeDelta);
    }
}
