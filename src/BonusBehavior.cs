/*
 * Drives one bonus sprite and a separate screen-space GUIText label that shows its number. Start
 * loads the animator and sprite, caches the trigger hashes and builds the label, so it must run
 * before Show, Hide, Move or setLabelEnabled touch the label. Show and Hide place the sprite at z
 * -1 or -11 and set the label's visibility, and the shown flag lets setLabelEnabled reapply
 * whichever state is current. The Clear coroutine raises the clearing flag until the bonus is
 * hidden, and the Reset coroutine waits on that flag before showing the bonus and animating it
 * again.
 */
using UnityEngine;
using System;
using System.Collections;

[Serializable]
public class BonusBehavior : MonoBehaviour
{
	public Animator       anim;
	public int            anim_id;
	public int            clear_id;
	public bool           clearing;
	public int            bonusNumber;
	public Font           font;
	public GameObject     label;
	public bool			  labelEnabled;
	public bool           shown = true;

	public virtual void Start()
	{
		this.anim = (Animator)gameObject.GetComponent(typeof(Animator));
		this.anim.runtimeAnimatorController = AssetLoader.LoadAnimationController("bonus");
		((SpriteRenderer)gameObject.GetComponent(typeof(SpriteRenderer))).sprite = AssetLoader.LoadSprite("bonus");
		this.clear_id = Animator.StringToHash("Clear");
		this.anim_id  = Animator.StringToHash("Animate");
		this.clearing = false;
		
		var screenHeight = Screen.height;
		// The label's font size is 60% of the sprite's pixel height, so a 100-pixel-high sprite
		// gives a font size of 60.
		var fs = ((SpriteRenderer)gameObject.GetComponent(typeof(SpriteRenderer))).sprite.rect.size.y * 0.6f;
		
		// The label takes the bonus's world x and y, and its z is left unchanged; Move later
		// overwrites x and y with viewport fractions.
		label = new GameObject();
		var v = label.transform.position;
		Vector3 v2 = gameObject.transform.position;
		v.x = v2.x;
		label.transform.position = v;
		v = label.transform.position;
		v2 = gameObject.transform.position;
		v.y = v2.y;
		label.transform.position = v;
		
		
		label.AddComponent(typeof(GUIText));
		label.GetComponent<GUIText>().anchor = TextAnchor.MiddleCenter;
		label.GetComponent<GUIText>().alignment = TextAlignment.Center;
		label.GetComponent<GUIText>().color = Color.white;
		// The text is fixed here from bonusNumber, so changing bonusNumber after Start does not
		// update the label.
		label.GetComponent<GUIText>().text = (string.Empty + bonusNumber);
		label.GetComponent<GUIText>().fontSize = (int)fs;
		label.GetComponent<GUIText>().font = this.font;
	}

	public virtual IEnumerator Clear()
	{
		this.clearing = true;
		// A random delay of up to 0.15 seconds staggers the Clear animation when several bonuses
		// clear at once.
		yield return new WaitForSeconds(UnityEngine.Random.Range(0, 0.15f));
		this.anim.SetTrigger(this.clear_id);
		// Waits 0.7 seconds for the clear animation before moving the sprite out of view; clearing
		// stays true until then, so Reset cannot show it early.
		yield return new WaitForSeconds(0.7f);
		int z = -11;
		Vector3 v = gameObject.transform.position;
		v.z = z;
		gameObject.transform.position = v;
		this.clearing = false;
		this.Hide();
	}
	
	public virtual IEnumerator Reset()
	{
		while(this.clearing) yield return new WaitForSeconds(0.1f);
		this.Show();
		this.anim.SetTrigger(this.anim_id);
	}
	
	public virtual void Hide()
	{
		int z = -11;
		Vector3 v = gameObject.transform.position;
		v.z = z;
		gameObject.transform.position = v;
		label.GetComponent<GUIText>().enabled = false;
		this.shown = false;
	}
	
	public virtual void Show()
	{
		int z = -1;
		Vector3 v = gameObject.transform.position;
		v.z = z;
		gameObject.transform.position = v;
		// The label is shown only when labelEnabled is set, so Show does not always make the
		// number visible.
		if (labelEnabled)
			label.GetComponent<GUIText>().enabled = true;
		else
			label.GetComponent<GUIText>().enabled = false;
		this.shown = true;
	}
	
	public virtual void setLabelEnabled(bool enabled)
	{
		labelEnabled = enabled;
		if(shown)
			Show();
		else
			Hide();
	}
	
	public virtual void Move(float x, float y)
	{
		float screenHeight, screenWidth, camOrthographicHalfSize, camOrthographicHalfWidth;
		
		Vector3 p = gameObject.transform.position;
		p.x = x;
		gameObject.transform.position = p;
		
		p = gameObject.transform.position;
		p.y = y;
		gameObject.transform.position = p;
		
		screenHeight = Screen.height;
		screenWidth  = Screen.width;
		
		camOrthographicHalfSize  = Camera.main.GetComponent<Camera>().orthographicSize;
		
		camOrthographicHalfWidth = Camera.main.GetComponent<Camera>().orthographicSize * screenWidth / screenHeight;
		var wh = camOrthographicHalfSize * 2;
		var ww = camOrthographicHalfWidth * 2;
		
 		// Maps world x to a 0-to-1 viewport fraction, because GUIText positions use viewport
 		// coordinates; the screen-width terms cancel out. With orthographicSize 5 on a 1600x1000
 		// screen, the half width is 8, so x = 0 gives 0.5 and x = -8 gives 0.
 		var px = (x + camOrthographicHalfWidth) * screenWidth / ww;
		px = px / screenWidth;
		
		var v = label.transform.position;
		v.x = px;
		label.transform.position = v;
		
 		var py = (y + camOrthographicHalfSize) * screenHeight / wh;
		py = py / screenHeight;
		
		var v2 = label.transform.position;
		v2.y = py;
		label.transform.position = v2;
	}

	public virtual void Update()
	{
		
	}

	public virtual void Main()
	{
		
	}
}
