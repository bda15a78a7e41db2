/*
 * Shows or hides a menu by toggling its GameObject; subclasses may override either call.
 */
using UnityEngine;

public class MenuController : MonoBehaviour {

	public virtual void Hide()
	{
		gameObject.SetActive(false);
	}

	public virtual void Show()
	{
		gameObject.SetActive(true);
	}

}
