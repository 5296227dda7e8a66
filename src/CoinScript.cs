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
        _transform = base.transform;
    }

    private void OnTriggerEnter(Collider _collider)
    {
        Debug.Log(" Coin " + _collider.tag);
        if (_collider.tag == "Player")
        {
            GetComponent<AudioSource>().clip = takeCoinSound;
            GetComponent<AudioSource>().Play();
            _collider.GetComponent<PlayerStats>().AddGold(1);
            // The short delay lets the pickup sound start before removal.
            Object.Destroy(base.gameObject, 0.2f);
        }
    }

    private void Update()
    {
        // Recovers the cached transform if Awake was skipped or it was cleared.
        if (_transform == null)
        {
            _transform = base.transform;
        }
        timeDelta = Time.deltaTime;
        _transform.Rotate((float)x_axis * timeDelta, (float)y_axis * timeDelta, (float)z_axis * timeDelta);
    }
}
