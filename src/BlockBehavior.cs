/*
 * Shows one grid block and tracks whether it is filled. In editor mode blocks start transparent
 * and empty, and clicks are passed to globals by object name. Otherwise blocks start solid and
 * full. SetSpriteFull and SetSpriteEmpty switch between the two states.
 */
using UnityEngine;

[System.Serializable]
public class BlockBehavior : MonoBehaviour {
	public Sprite block;
	public Sprite block_transparent;
	
	public Globals globals;

	public bool is_full = false;
	
	// Use this for initialization
	void Start () {
		block = AssetLoader.LoadSprite("block");
		block_transparent = Resources.Load("transparent", typeof(Sprite)) as Sprite;
		if (Globals.editor_mode) {
			((SpriteRenderer)gameObject.GetComponent(typeof(SpriteRenderer))).sprite = block_transparent;
			is_full = false;
		} else {
			((SpriteRenderer)gameObject.GetComponent(typeof(SpriteRenderer))).sprite = block;
			is_full = true;
		}
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	public bool IsFull() {
		return is_full;
	}
	
	public void SetSpriteFull() {
		((SpriteRenderer)gameObject.GetComponent(typeof(SpriteRenderer))).sprite = block;
		is_full = true;
		float z = 1;
		Vector3 position = gameObject.transform.position;
		position.z = z;
		gameObject.transform.position = position;
	}
	
	public void SetSpriteEmpty() {
		if (!Globals.editor_mode) {
			// Outside editor mode, emptying keeps the solid sprite and only moves the block to z =
			// -11. SetSpriteFull moves it back to z = 1.
			float z = -11;
			Vector3 position = gameObject.transform.position;
			position.z = z;
			gameObject.transform.position = position;
		} else 
			((SpriteRenderer)gameObject.GetComponent(typeof(SpriteRenderer))).sprite = block_transparent;
		is_full = false;
	}
	
	void OnMouseDown() {
		if (Globals.editor_mode)
			globals.OnEditorModeBlockClick(gameObject.name);
	}
}
