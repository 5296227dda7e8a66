using UnityEngine;

public static class PoolsManager
{
    /// <summary>
    /// Returns a live copy of the prefab at that place.
    /// </summary>
    public static GameObject Spawn(GameObject prefab, Vector3 position, Quaternion rotation)
    {
        return Object.Instantiate(prefab, position, rotation);
    }
}
