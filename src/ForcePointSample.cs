using UnityEngine;

public class ForcePointSample : MonoBehaviour {

	// Use this for initialization
	void Start () 
	{
        // Changes the texture object itself, so every material using it samples with point
        // filtering.
        gameObject.renderer.material.mainTexture.filterMode = FilterMode.Point;
	}

}
