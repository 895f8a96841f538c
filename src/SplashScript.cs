/*
 * Runs a three-stage splash. The sprite fades in from transparent, triggers its animation, holds
 * for a timer, then fades out and loads the root menu scene. The state field chooses which stage
 * Update advances each frame. Each stage passes to the next only when its alpha limit is hit or
 * its timer runs out.
 */
using System;
using UnityEngine;

[Serializable]
public class SplashScript : MonoBehaviour
{
	public Animator anim;

	public int id_anim;

	public float timer;

	public splashTransitionState state = splashTransitionState.FadeIn;

	public virtual void Start()
	{
		((SpriteRenderer)gameObject.GetComponent(typeof(SpriteRenderer))).sprite = AssetLoader.LoadSprite("splash");
		anim = (Animator)gameObject.GetComponent(typeof(Animator));
		anim.runtimeAnimatorController = AssetLoader.LoadAnimationController("splash");
		id_anim = Animator.StringToHash("Animate");
		// Hold time in seconds for the Wait stage. Fade-in runs at 4.5 alpha per second (about
		// 0.22 s) and fade-out at 1.2 per second (about 0.83 s), so the splash lasts roughly 3.25
		// s.
		timer = 2.2f;
		Color color = ((SpriteRenderer)gameObject.GetComponent(typeof(SpriteRenderer))).material.color;
		color.a = 0f;
		((SpriteRenderer)gameObject.GetComponent(typeof(SpriteRenderer))).material.color = color;
	}

	public virtual void Update()
	{
		if (state == splashTransitionState.FadeIn)
		{
			float step = 4.5f * Time.deltaTime;
			// When the next step would reach full opacity, alpha is set to exactly 1 instead, so
			// it never overshoots, and only then does the animation start.
			if (!(((SpriteRenderer)gameObject.GetComponent(typeof(SpriteRenderer))).material.color.a + step >= 1f))
			{
				float alpha = ((SpriteRenderer)gameObject.GetComponent(typeof(SpriteRenderer))).material.color.a + step;
				Color color = ((SpriteRenderer)gameObject.GetComponent(typeof(SpriteRenderer))).material.color;
				color.a = alpha;
				((SpriteRenderer)gameObject.GetComponent(typeof(SpriteRenderer))).material.color = color;
			}
			else
			{
				Color color = ((SpriteRenderer)gameObject.GetComponent(typeof(SpriteRenderer))).material.color;
				color.a = 1f;
				((SpriteRenderer)gameObject.GetComponent(typeof(SpriteRenderer))).material.color = color;
				state = splashTransitionState.Wait;
				anim.SetTrigger(id_anim);
			}
		}
		else if (state == splashTransitionState.Wait)
		{
			timer -= Time.deltaTime;
			if (!(timer > 0f))
			{
				state = splashTransitionState.FadeOut;
			}
		}
		else if (state == splashTransitionState.FadeOut)
		{
			float step = 1.2f * Time.deltaTime;
			// On the way down, alpha is pinned to 0 before the scene change, so the last frame is
			// fully transparent.
			if (!(((SpriteRenderer)gameObject.GetComponent(typeof(SpriteRenderer))).material.color.a - step <= 0f))
			{
				float alpha = ((SpriteRenderer)gameObject.GetComponent(typeof(SpriteRenderer))).material.color.a - step;
				Color color = ((SpriteRenderer)gameObject.GetComponent(typeof(SpriteRenderer))).material.color;
				color.a = alpha;
				((SpriteRenderer)gameObject.GetComponent(typeof(SpriteRenderer))).material.color = color;
			}
			else
			{
				Color color = ((SpriteRenderer)gameObject.GetComponent(typeof(SpriteRenderer))).material.color;
				color.a = 0f;
				((SpriteRenderer)gameObject.GetComponent(typeof(SpriteRenderer))).material.color = color;
				Application.LoadLevel("menu_root");
			}
		}
	}

	public virtual void Main()
	{
	}
}
