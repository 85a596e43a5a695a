/*
 * Turns a transform to face one of two directions and hides the wind text. Every frame the text is
 * shown again once the transform's y angle reads exactly 0 or 180.
 */
using UnityEngine;

public class ArrowDirectionHelper : MonoBehaviour {

	[SerializeField]
	private Transform changeDirectionAnimation;

	[SerializeField]
	private WindUi windUi;

	public void ChangeDirection(bool backwards = false)
	{
		if(!backwards)
		{
			windUi.ToggleText(false);
			changeDirectionAnimation.eulerAngles = new Vector3(0, 180, 0);
		}
		else
		{
			windUi.ToggleText(false);
			changeDirectionAnimation.eulerAngles = new Vector3(0, 0, 0);
		}
	}

	void Update()
	{
		if(changeDirectionAnimation.eulerAngles.y == 0)
		{
			windUi.ToggleText(true);
		}

		if(changeDirectionAnimation.eulerAngles.y == 180)
		{
			windUi.ToggleText(true);
		}
	}
}
