/*
 * At Awake, merges every child mesh into one new mesh on this object, hides the source objects and
 * keeps their filters in meshFilter.
 */
using UnityEngine;

public class CombineMeshes : MonoBehaviour {

	public MeshFilter[] meshFilter;

	void Awake()
	{
		// The results include this object's own MeshFilter if it has one, so that filter is merged
		// and deactivated too. The final SetActive(true) turns this object back on.
		MeshFilter[] meshFilters = GetComponentsInChildren<MeshFilter>();
		CombineInstance[] combine = new CombineInstance[meshFilters.Length];
		
		for (int i = 0; i < meshFilters.Length; i++)
		{
			combine[i].mesh = meshFilters[i].sharedMesh;
			combine[i].transform = meshFilters[i].transform.localToWorldMatrix;
			meshFilters[i].gameObject.SetActive(false);
		}
		
		if(!GetComponent<MeshFilter>()) {
			gameObject.AddComponent<MeshFilter>();
		}
		transform.GetComponent<MeshFilter>().mesh = new Mesh();
		transform.GetComponent<MeshFilter>().mesh.CombineMeshes(combine);
		meshFilter = meshFilters;
		transform.gameObject.SetActive(true);
		
	}

}
