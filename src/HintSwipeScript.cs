/*
 * Plays a swipe gesture animation for the tutorial on one sprite object. Start loads the
 * "tutorial_swipe" controller and hashes the Animate trigger, so it must run before any Swipe
 * call. Each swipe method makes the sprite opaque, brings it forward to depth -2, orients it and
 * fires the trigger. Hide makes it transparent and sends it back to -11.
 */
using System;

using UnityEngine;

[Serializable]
public class HintSwipeScript : MonoBehaviour
{
	public Animator anim;
	public int id;
	public bool fade;
	
	// Use this for initialization
	public virtual void Start ()
	{
		fade = false;
		anim = (Animator)gameObject.GetComponent(typeof(Animator));
		anim.runtimeAnimatorController = AssetLoader.LoadAnimationController("tutorial_swipe");
		// The trigger name is hashed once, so each swipe passes the int to SetTrigger instead of
		// the string.
		id = Animator.StringToHash("Animate");
	}
	
	public virtual void Hide ()
	{
		float alpha = 0;
		Color color = gameObject.GetComponent<Renderer>().material.color;
		color.a = alpha;
		gameObject.GetComponent<Renderer>().material.color = color;
		int zIndex = -11;
		Vector3 position = gameObject.transform.position;
		position.z = zIndex;
		gameObject.transform.position = position;
	}
	
	public virtual void SwipeUp ()
	{
		fade = false;
		float max_alpha = 1;
		Color color = gameObject.GetComponent<Renderer>().material.color;
		color.a = max_alpha;
		gameObject.GetComponent<Renderer>().material.color = color;
		// Direction comes from a rotation about the z axis and the sign of the x scale: up is 90
		// degrees with x scale 1, down is 90 with -1, right is 0 with 1 and left is 0 with -1.
		gameObject.transform.rotation = Quaternion.AngleAxis(90,Vector3.forward);
		int mirror = 1;
		// Vector3 is a struct, so scale and position are edited on copies and written back.
		Vector3 scale = gameObject.transform.localScale;
		scale.x = mirror;
		gameObject.transform.localScale = scale;
		
		int zIndex = -2;
		Vector3 position = gameObject.transform.position;
		position.z = zIndex;
		gameObject.transform.position = position;
		
		anim.SetTrigger(id);
	}
	
	public virtual void SwipeLeft ()
	{
		fade = false;
		float max_alpha = 1;
		Color color = gameObject.GetComponent<Renderer>().material.color;
		color.a = max_alpha;
		gameObject.GetComponent<Renderer>().material.color = color;
		// Left uses the unrotated sprite mirrored horizontally.
		gameObject.transform.rotation = Quaternion.AngleAxis(0,Vector3.forward);
		int mirror = -1;
		Vector3 scale = gameObject.transform.localScale;
		scale.x = mirror;
		gameObject.transform.localScale = scale;
		
		int zIndex = -2;
		Vector3 position = gameObject.transform.position;
		position.z = zIndex;
		gameObject.transform.position = position;
		
		anim.SetTrigger(id);
	}
	
	public virtual void SwipeRight ()
	{
		fade = false;
		float max_alpha = 1;
		Color color = gameObject.GetComponent<Renderer>().material.color;
		color.a = max_alpha;
		gameObject.GetComponent<Renderer>().material.color = color;
		gameObject.transform.rotation = Quaternion.AngleAxis(0,Vector3.forward);
		int mirror = 1;
		Vector3 scale = gameObject.transform.localScale;
		scale.x = mirror;
		gameObject.transform.localScale = scale;
		
		int zIndex = -2;
		Vector3 position = gameObject.transform.position;
		position.z = zIndex;
		gameObject.transform.position = position;
		
		anim.SetTrigger(id);
	}
	
	public virtual void SwipeDown ()
	{
		fade = false;
		float max_alpha = 1;
		Color color = gameObject.GetComponent<Renderer>().material.color;
		color.a = max_alpha;
		gameObject.GetComponent<Renderer>().material.color = color;
		gameObject.transform.rotation = Quaternion.AngleAxis(90,Vector3.forward);
		int mirror = -1;
		Vector3 scale = gameObject.transform.localScale;
		scale.x = mirror;
		gameObject.transform.localScale = scale;
		
		int zIndex = -2;
		Vector3 position = gameObject.transform.position;
		position.z = zIndex;
		gameObject.transform.position = position;
		
		anim.SetTrigger(id);
	}
	
	// Update is called once per frame
	public virtual void Update ()
	{
	}
}
