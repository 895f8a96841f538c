using UnityEngine;

[System.Serializable]
public class BackgroundScript : MonoBehaviour {
	// Use this for initialization
	void Start () {
		((SpriteRenderer)gameObject.GetComponent(typeof(SpriteRenderer))).sprite = AssetLoader.LoadSprite("background");
	}
	
	// Update is called once per frame
	void Update () {

	}
}
