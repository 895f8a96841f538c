/*
 * Shows a sprite that fades in, holds, fades out and then loads the splash scene, so it plays
 * before the splash sequence. The state field chooses which stage Update advances. Alpha starts at
 * 0 in Start, and stages change only at the alpha limits or when the timer runs out.
 */
using System;
using UnityEngine;

[Serializable]
public class TrollSplash : MonoBehaviour
{
	public float timer;

	public trollSplashTransitionState state = trollSplashTransitionState.FadeIn;

	public virtual void Start()
	{
		((SpriteRenderer)gameObject.GetComponent(typeof(SpriteRenderer))).sprite = AssetLoader.LoadSprite("trollface");
		Color color = ((SpriteRenderer)gameObject.GetComponent(typeof(SpriteRenderer))).material.color;
		color.a = 0f;
		((SpriteRenderer)gameObject.GetComponent(typeof(SpriteRenderer))).material.color = color;
		// Hold time in seconds. Fade-in at 3 alpha per second takes about 0.33 s, and fade-out at
		// 1.2 per second about 0.83 s.
		timer = 1.5f;
	}

	public virtual void Update()
	{
		if (state == trollSplashTransitionState.FadeIn)
		{
			float step = 3f * Time.deltaTime;
			// Alpha is set to full opacity rather than overshooting, then the sprite enters the
			// hold stage.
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
				state = trollSplashTransitionState.Wait;
			}
		}
		else if (state == trollSplashTransitionState.Wait)
		{
			timer -= Time.deltaTime;
			if (!(timer > 0f))
			{
				state = trollSplashTransitionState.FadeOut;
			}
		}
		else if (state == trollSplashTransitionState.FadeOut)
		{
			float step = 1.2f * Time.deltaTime;
			// Alpha is pinned to 0 before the next scene loads, the same clamp used when fading
			// in.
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
				Application.LoadLevel("splash");
			}
		}
	}

	public virtual void Main()
	{
	}
}
