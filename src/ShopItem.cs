using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One entry of the shop list. Costumes show whether they are owned and worn; Number items show
/// their level and the price of the next one.
/// </summary>
public class ShopItem : MonoBehaviour {

	[Header("Item Info")]
	public ItemType type;
	public char itemCode;
	public string itemName;
	public string itemDesc;
	public Image itemImage;
	public int price;

	[Header("State")]
	public bool isPurchased;
	public bool isEquipped;

	[Header("Display")]
	public Text statusText;
	public Text levelText;
	public Text priceText;
	public Button button;

	/// <summary>
	/// Costume setup: keeps and shows whether the suit is owned and worn.
	/// </summary>
	public void Setup(bool isEquipped, bool isPurchased)
	{
		this.isEquipped = isEquipped;
		this.isPurchased = isPurchased;
		if (isEquipped)
		{
			SetText(statusText, "Equipped");
		}
		else if (isPurchased)
		{
			SetText(statusText, "Owned");
		}
		else
		{
			SetText(statusText, "Locked");
		}
		// Owned suits cost nothing more, so the price is only shown while locked.
		SetText(priceText, isPurchased ? "" : price.ToString());
	}

	/// <summary>
	/// Upgrade setup: keeps the next price and shows it with the level. A price of -1 means the
	/// level is maxed, so the button offers no purchase.
	/// </summary>
	public void Setup(int level, int price)
	{
		this.price = price;
		bool maxed = price < 0;
		SetText(levelText, "Level " + level);
		SetText(priceText, maxed ? "Max" : price.ToString());
		SetText(statusText, maxed ? "Maxed" : "Upgrade");
		// A maxed upgrade counts as fully owned, so its details offer no purchase either.
		isPurchased = maxed;
		isEquipped = maxed;
		if (button != null)
		{
			button.interactable = !maxed;
		}
	}

	// Not every item has every text, so missing ones are skipped.
	void SetText(Text t, string s)
	{
		if (t != null)
		{
			t.text = s;
		}
	}
}
