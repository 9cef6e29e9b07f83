using UnityEngine;

/// <summary>
/// Allocates and frees about 8 MB at start so the managed heap grows up front, then removes itself.
/// </summary>
public class HeapExpander : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		byte[][] array = new byte[1024][];
        for (int i = 0; i < array.Length; ++i)
            array[i] = new byte[8 * 1024];

        array = null;
        System.GC.Collect();

		Destroy(this.gameObject);
	}
	
	// Update is called once per frame
	void Update () {
		

	}
}
