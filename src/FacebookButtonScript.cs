using System;
using UnityEngine;

[Serializable]
public class FacebookButtonScript : MonoBehaviour
{
	public EndScene endScene;

	/// <summary>
	/// Shares the play time that the end screen shows; the answer starts the matching outcome.
	/// </summary>
	public virtual void OnTouchHandler()
	{
		string text = endScene.subtitleLabel.GetComponent<GUIText>().text;
		ShareService.Share(text, shared => endScene.StartCoroutine(shared ? endScene.ShareSuccess() : endScene.ShareCancelled()));
	}
}
