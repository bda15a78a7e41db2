/*
 * Shows a value against a maximum, either as an Image fill fraction or as a row of cloned objects
 * switched on one per unit. Setup must run first: it stores maxNumber and, in object mode, builds
 * the row that ObjectDisplay toggles. Display routes to one mode and prefers objectDisplay when
 * both flags are set.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BarDisplay : MonoBehaviour {

	[Header("Fill Type")]
	public bool fillDisplay = false;
	public Image fillItem;
	[Header("Object Type")]
	public bool objectDisplay = false;
	public GameObject displayItem;
	public RectTransform displayContainer;
	public float maxNumber;
	List<GameObject> displayedObjects = new List<GameObject>();


	public void Setup(float max)
	{
		this.maxNumber = max;

		if (objectDisplay)
		{
			SetupObjects();
		}

	}
	public void SetupObjects()
	{
		if(displayItem != null && displayContainer != null)
        {
			for (int i = 0; i < maxNumber; i++)
			{
				GameObject g = Instantiate(displayItem, displayContainer);
				float width = g.GetComponent<RectTransform>().rect.width;
				// Each clone is shifted by its own width times its index, so the items line up
				// side by side.
				g.GetComponent<RectTransform>().anchoredPosition = new Vector2(i * width, 0);
				displayedObjects.Add(g);
			}
		}
		
	}
	public void Display(float amount)
	{
		if (objectDisplay)
        {
			// The cast truncates, so an amount of 2.9 shows two objects.
			ObjectDisplay((int)amount);
		}
        else if (fillDisplay)
        {
			FillDisplay(amount);
		}
	}
	public void ObjectDisplay(int amount)
	{
		if (displayItem != null && displayContainer != null)
		{
			for (int i = 0; i < displayedObjects.Count; i++)
			{
				if (i >= amount)
				{
					displayedObjects[i].SetActive(false);
				}
				else
				{
					displayedObjects[i].SetActive(true);
				}
			}
		}
        else
        {
			Debug.LogError("Bar Display " + gameObject.name + " cannot display");
        }
	}
	public void FillDisplay(float amount)
	{
		if (fillItem != null)
        {
			fillItem.fillAmount = (amount/maxNumber);
		}
        else
        {
			Debug.LogError("Bar Display " + gameObject.name + " cannot display");
		}
	}
}
