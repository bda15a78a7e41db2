using UnityEngine;

/// <summary>
/// Named object that EffectActivator switches on and off.
/// </summary>
[System.Serializable]
public class GameObjectItem{
	public string name;
	public GameObject item;

	public void SetActive(bool active){
		if (item != null){
			item.SetActive(active);
		}
	}
}
