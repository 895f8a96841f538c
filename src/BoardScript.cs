using UnityEngine;

[System.Serializable]
public class BoardScript : MonoBehaviour {
	// Use this for initialization
	void Start () {
		((SpriteRenderer)gameObject.GetComponent(typeof(SpriteRenderer))).sprite = AssetLoader.LoadSprite("board");
	}
	
	// Update is called once per frame
	void Update () {
	}
}
