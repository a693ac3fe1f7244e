using UnityEngine;

public class TextureLoader : MonoBehaviour {

	public MeshRenderer rend;

	void Awake () {
		// Integer Range excludes the maximum, so rndm is 0, 1 or 2.
		int rndm = Random.Range(0,3);
		rend.sharedMaterials[0].SetTexture("_MainTex", Resources.Load("PCPartsTexture"+rndm) as Texture);
	}
}
