/*
 * Scrolls randomly sized UI rectangles leftward to form a moving background. Start fills the span
 * from minX to maxX once. After that, each frame MoveAll shifts every object by moveSpeed,
 * destroys those past minX, and spawns a new one near maxX whenever the distance accumulated in
 * counter exceeds step.
 */
using System.Collections.Generic;
using UnityEngine;

public class BackgroundManager : MonoBehaviour {

	public GameObject bgObject;
	public GameObject container;
	private float counter;

	public float minHeight = 100;
	public float maxHeight = 200;
	public float minWidth = 250;
	public float maxWidth = 350;
	public float minX = -600;
	public float maxX = 600;
	public float minY = -300;
	public float maxY = 300;
	public bool groundObject = true;
	public float step = 200;

	public float moveSpeed = 0.25f;

	List<GameObject> bgObjects = new List<GameObject>();



	void Start () {
		SpawnInitial();
	}
	
	void Update () {
		MoveAll();
	}

	void MoveAll()
	{
		for (int i = 0; i < bgObjects.Count; i++)
		{
			RectTransform r = bgObjects[i].GetComponent<RectTransform>();
			r.anchoredPosition = new Vector2(r.anchoredPosition.x - moveSpeed, r.anchoredPosition.y);
			if (r.anchoredPosition.x < minX)
			{
				Destroy(bgObjects[i]);
				bgObjects.RemoveAt(i);
				// Stepping i back makes the loop revisit slot i, which now holds the element that
				// followed the removed one.
				i--;
			}
		}
		counter += moveSpeed;
		if (counter > step)
		{
			Spawn(Random.Range(maxX - 50, maxX + 50), Random.Range(minY, maxY));
			counter = 0;
		}
	}

	void SpawnInitial()
	{
		float dist = maxX - minX;
		// With the defaults, dist is 1200 and step is 200, so six objects are placed, one in each
		// 200-unit slice.
		for (int i = 0; i < dist/step; i++)
        {
			Spawn(Random.Range(minX + i * step, minX + (i+1) * step), Random.Range(minY, maxY));
		}
	}

	void Spawn(float x, float y)
	{
		GameObject b = Instantiate(bgObject, container.transform);
		RectTransform r = b.GetComponent<RectTransform>();
		float height = Random.Range(minHeight, maxHeight);
		float width = Random.Range(minWidth, maxWidth);
		r.sizeDelta = new Vector2(width, height);
		float ny = y;
		if (groundObject)
		{
			ny += height / 2;
		}
		r.anchoredPosition = new Vector2(x, ny);
		bgObjects.Add(b);
	}
}
