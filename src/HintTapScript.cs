/*
 * Plays a tap gesture animation for the tutorial. Start loads the "tutorial_tap" controller and
 * caches the Animate trigger hash. Tap makes the sprite opaque, moves it to depth -3 and fires the
 * trigger, while Hide makes it transparent at depth -11.
 */
using System;

using UnityEngine;

[Serializable]
public class HintTapScript : MonoBehaviour
{
	public Animator anim;
	public int id;
	public bool fade;
	
	// Use this for initialization
	public virtual void Start ()
	{
		fade = false;
		anim = (Animator)gameObject.GetComponent(typeof(Animator));
		anim.runtimeAnimatorController = AssetLoader.LoadAnimationController("tutorial_tap");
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
	
	public virtual void Tap ()
	{
		print ("tap!");
		fade = false;
		float max_alpha = 1;
		Color color = gameObject.GetComponent<Renderer>().material.color;
		color.a = max_alpha;
		gameObject.GetComponent<Renderer>().material.color = color;
		
		// Depth -3 differs from the -2 used by the swipe and label hints.
		int zIndex = -3;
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
