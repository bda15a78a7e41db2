using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Pops short coloured texts (for example "Not enough energy") that remove themselves after
/// messageTime seconds.
/// </summary>
public class MessageManager : MonoBehaviour {

	[Header("Message")]
	public GameObject messagePrefab;
	public Transform container;
	public float messageTime = 1.0f;

	public static MessageManager Instance;

	private void Awake()
	{
		if (Instance == null)
		{
			Instance = this;
		}
		else
		{
			Destroy(gameObject);
		}
	}

	public void DisplayMessage(Vector3 position, string text, Color colour)
	{
		GameObject obj = Instantiate(messagePrefab, position, Quaternion.identity, container);
		Text t = obj.GetComponentInChildren<Text>();
		t.text = text;
		t.color = colour;
		Destroy(obj, messageTime);
	}
}
