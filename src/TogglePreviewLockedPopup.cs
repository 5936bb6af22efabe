/*
 * Shows this object on request and hides it again three seconds later, ignoring requests while it
 * is already showing.
 */
using UnityEngine;
using System.Collections;

public class TogglePreviewLockedPopup : MonoBehaviour
{
	public GameObject PopUp;

	public void TurnOnPopup()
	{
		if (gameObject.activeSelf)
			return;

		if (!gameObject.activeSelf)
		{
			gameObject.SetActive(true);
			StartCoroutine(TurnOffPopup());
		}
	}

	IEnumerator TurnOffPopup()
	{
		yield return new WaitForSeconds(3f);
		gameObject.SetActive(false);
	}
}
