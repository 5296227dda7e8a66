/*
 * A choppable tree: Chopped subtracts damage and, at or below zero HP, switches its Rigidbody to
 * dynamic with gravity so the tree falls. When it then enters a trigger tagged Terrain, it spawns
 * dropPrefab at every dropTransform, plus any branches and fruit at their points, through
 * PoolsManager, and then destroys itself.
 */
using UnityEngine;

public class TreesScript : MonoBehaviour
{
    public bool isDroped;

    public GameObject dropPrefab;

    public Transform[] dropTransform;

    public GameObject dropPrefabBranch;

    public Transform[] dropTransformBranch;

    public GameObject dropFruit;

    public Transform[] dropTransformFruit;

    public float curHP = 50;
    public float maxHP = 50;

    public void Chopped(float damage)
    {
        curHP -= damage;
        if (curHP <= 0f && !isDroped)
        {
            // With no dropPrefab, a sphere is created one unit above the tree, and that sphere
            // later serves as the spawn template.
            if (dropPrefab == null)
            {
                dropPrefab = GameObject.CreatePrimitive(PrimitiveType.Sphere);
                dropPrefab.transform.position = transform.position + Vector3.up;
            }
            isDroped = true;
            // The tree needs a Rigidbody; isDroped ensures the switch to physics happens only
            // once.
            GetComponent<Rigidbody>().useGravity = true;
            GetComponent<Rigidbody>().isKinematic = false;
        }
    }

    private void OnTriggerEnter(Collider collider)
    {
        // The curHP check stops a standing tree that touches terrain from dropping anything.
        if (collider.CompareTag("Terrain") && curHP <= 0f)
        {
            for (int i = 0; i < dropTransform.Length; i++)
            {
                // Random.Range(0, 360) with int arguments picks a whole-degree turn about X,
                // combined with a fixed 90 degree Z turn.
                PoolsManager.Spawn(dropPrefab, dropTransform[i].position, dropTransform[i].rotation * Quaternion.Euler(Random.Range(0, 360), 0f, 90f));
            }
            if (dropPrefabBranch != null)
            {
                for (int j = 0; j < dropTransformBranch.Length; j++)
                {
                    PoolsManager.Spawn(dropPrefabBranch, dropTransformBranch[j].position, dropTransformBranch[j].rotation);
                }
            }
            if (dropFruit != null)
            {
                for (int k = 0; k < dropTransformFruit.Length; k++)
                {
                    PoolsManager.Spawn(dropFruit, dropTransformFruit[k].position, dropTransformFruit[k].rotation);
                }
            }
            Destroy(gameObject);
        }
    }
}
