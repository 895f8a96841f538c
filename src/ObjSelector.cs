/*
 * Moves this object to one of two heights to mark a choice: selectBall sets its world y to 3 and
 * selectSquare sets it to 1.5, leaving x and z unchanged.
 */
using UnityEngine;

[System.Serializable]
public class ObjSelector : MonoBehaviour
{
	public ObjSelector ()
	{
	}

	public virtual void Start ()
	{
	}

	public virtual void Update ()
	{
	}

	public virtual void selectBall ()
	{
		int ballHeight = 3;
		var position = this.gameObject.transform.position;
		position.y = ballHeight;
		this.gameObject.transform.position = position;
	}

	public virtual void selectSquare ()
	{
		float squareHeight = 1.5f;
		var position = this.gameObject.transform.position;
		position.y = squareHeight;
		this.gameObject.transform.position = position;
	}

	public virtual void Main ()
	{
	}
}
