/*
 * Runs the shop scene. It reads saved progress from RunnerDataKeeper to mark each ShopItem as
 * owned, equipped or priced, shows the coin balance, and dresses a hero preview whose body-part
 * sprites depend on the equipped suit and on upgrade levels. Opening an item fills a detail panel
 * and records activeItem. The buy and equip actions then spend coins, unlock or level up, save,
 * and call LoadStats to redraw everything. A rewarded-ad handler that adds coins is subscribed in
 * Start and removed in OnDestroy.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RunnerShopManager : MonoBehaviour {

	
	[Header("Shop Items")]
	public List<ShopItem> items;

	[Header("Item Displayer")]
	public GameObject blackout;
	public Text title;
	public Text desc;
	public Text price;
	public Image coinImage;
	public Image itemImage;
	public Button buyButton;
	/// <summary>
	/// The preview whose named body parts LoadImage and PreviewSuit re-skin.
	/// </summary>
	public Customizer heroDisplay;
	public Animator anim;
	/// <summary>
	/// Hidden in Start once RunnerDataKeeper reports that a purchase was made.
	/// </summary>
	public GameObject boughtStuf;

	[Header("Stats Display")]
	public Text moneyText;

	[Header("Other")]
	public ShopItem activeItem;

	public static RunnerShopManager instance;

	public IAP iap;

	// Game Instance Singleton
	private void Awake()
	{
		// If there is not already an instance of RunnerShopManager, set it to this.
		if (instance == null)
		{
			instance = this;
		}
		//If an instance already exists, destroy whatever this object is to enforce the singleton.
		else
		{
			Destroy(gameObject);
		}
	}

	/// <summary>
	/// LoadStats runs first so the shop shows saved data from the first frame. The instances of
	/// RunnerDataKeeper and AdsManager are dereferenced directly here, so they must already exist
	/// when this scene starts.
	/// </summary>
	void Start () {
		LoadStats();
		if (RunnerDataKeeper.instance.purchased)
            boughtStuf.SetActive(false);

		// This pairs with the removal in OnDestroy. Without that removal, the event would keep a
		// reference to this manager after the scene is gone.
		AdsManager.instance.rewardBasedVideo.OnAdRewarded += AddMoney;
		AdsManager.instance.ShowBanner();
    }
    private void Update()
    {
        // On Android, Unity reports the back button as Escape, so the back button also returns to
        // the main menu.
        if(Input.GetKeyDown(KeyCode.Escape))
        {
            MainMenu();
        }
    }
    public void MainMenu()
    {
        SceneShifter.instance.LoadScene("MainMenu");
		// The banner shown in Start is hidden whenever this scene is left, both here and in Play.
		AdsManager.instance.HideBanner();
    }
    public void Play()
    {
        SceneShifter.instance.LoadScene("Game");
		AdsManager.instance.HideBanner();
	}
    public void LoadStats()
	{
		// The owned-suit record is a sequence of one-character suit codes. Copying it into a char
		// list lets Contains test each costume's code.
		List<char> l = new List<char>(RunnerDataKeeper.instance.eqSetD["Suits"].data);
		foreach (ShopItem i in items)
		{
			if (i.type == ItemType.Costume)
			{
				if(l.Contains(i.itemCode))
				{
					// Of the three outcomes, the first flag follows the equipped-code match and
					// the second follows ownership: (true, true), (false, true) for owned only,
					// and (false, false) for not owned.
					if(i.itemCode == RunnerDataKeeper.instance.eqItemsD["Suit"].data)
					{
						i.Setup(true, true);
					}
					else
					{
						i.Setup(false, true);
					}
				}
				else
				{
					i.Setup(false, false);
				}
			}
			else if (i.type == ItemType.Number)
			{
				// A Number item gets its current level and the price RunnerDataBank quotes for
				// that level, so the price is recomputed on every refresh after an upgrade.
				i.Setup(RunnerDataKeeper.instance.levelUpD[i.itemName].data, RunnerDataBank.instance.GetPrice(i.itemName, RunnerDataKeeper.instance.levelUpD[i.itemName].data));
			}
		}

		// Only the SpiderCoins balance is shown.
		moneyText.text = RunnerDataKeeper.instance.curD["SpiderCoins"].data.ToString();

		// Every refresh also re-skins the preview from the saved suit, which replaces any look set
		// by PreviewSuit.
		LoadImage();
	}

	/// <summary>
	/// Fills the detail panel from the item, relying on the isPurchased and isEquipped flags that
	/// LoadStats set. An equipped item disables the button and shows "Equipped", an owned item
	/// offers "Equip", and anything else shows its price next to the coin icon.
	/// </summary>
	public void OpenDesc(ShopItem item)
	{
		blackout.SetActive(true);
		title.text = item.itemName;
		desc.text = item.itemDesc;
		itemImage.sprite = item.itemImage.sprite;
		if (item.isPurchased)
		{
			if(item.isEquipped)
			{
				buyButton.interactable = false;
				price.text = "Equipped";

			}
			else
			{
				buyButton.interactable = true;
				price.text = "Equip";
			}
			coinImage.gameObject.SetActive(false);
		}
		else
		{
			buyButton.interactable = true;
			price.text = item.price.ToString();
			coinImage.gameObject.SetActive(true);
		}
		// This is stored last, so the action buttons act on the item the panel now shows.
		activeItem = item;
	}

	public void CloseDesc()
	{
		blackout.SetActive(false);
	}

	/// <summary>
	/// Routes the panel's button for costumes: an owned costume is equipped, and an unowned one is
	/// bought and equipped. Other item types do nothing here.
	/// </summary>
	public void PerformAction()
	{
		if(activeItem.type == ItemType.Costume)
		{
			// Ownership is read again from the saved data rather than from the item's isPurchased
			// flag.
			List<char> l = new List<char>(RunnerDataKeeper.instance.eqSetD["Suits"].data);
			if (l.Contains(activeItem.itemCode))
			{
				EquipItem();
			}
			else
			{
				BuyAndEquipItem();
			}
		}
	}

	public void BuyAndEquipItem()
	{
		ShopItem i = activeItem;
		// When UseCurrency returns false, only the "Not enough Points" message is shown and
		// nothing is unlocked or saved.
		if (RunnerDataKeeper.instance.UseCurrency("SpiderCoins", i.price))
		{
			if (i.type == ItemType.Costume)
			{
				RunnerDataKeeper.instance.UnlockItem("Suits", i.itemName, i.itemCode);
			}
			if (i.type == ItemType.Number)
			{
				RunnerDataKeeper.instance.UpgradeLevel(i.itemName, 1);
			}
			// Data is saved once after unlocking and again below after equipping, so an unlocked
			// costume is stored even before it is equipped.
			RunnerDataKeeper.instance.SaveData();
			// This block runs for costumes only; a Number item skips the refresh and the panel
			// close and goes straight to the message and animation.
			if(activeItem.type == ItemType.Costume)
			{
				RunnerDataKeeper.instance.eqItemsD["Suit"].data = activeItem.itemCode;
				RunnerDataKeeper.instance.SaveData();
				LoadStats();
				CloseDesc();
			}
			MessageManager.Instance.DisplayMessage(buyButton.transform.position, "Item purchased", Color.green);
			anim.SetTrigger("upgrade");
		}
		else
		{
			MessageManager.Instance.DisplayMessage(buyButton.transform.position, "Not enough Points", Color.red);
		}
	}

	/// <summary>
	/// Makes activeItem the saved suit, saves, redraws the shop and the preview, and closes the
	/// panel. PerformAction checks ownership before calling this.
	/// </summary>
	public void EquipItem()
	{
		if (activeItem.type == ItemType.Costume)
		{
			RunnerDataKeeper.instance.eqItemsD["Suit"].data = activeItem.itemCode;
			RunnerDataKeeper.instance.SaveData();
			LoadStats();
			CloseDesc();
			anim.SetTrigger("upgrade");
		}
	}

	/// <summary>
	/// Unlike BuyAndEquipItem, a bought costume is unlocked but not equipped, and a Number upgrade
	/// also adds one to the "Upgrades" record through AddHigh. For both types, the shop is
	/// refreshed and the panel closed after saving.
	/// </summary>
	public void BuyItem()
	{
		ShopItem i = activeItem;
		if (RunnerDataKeeper.instance.UseCurrency("SpiderCoins", i.price))
		{
			if (i.type == ItemType.Costume)
			{
				RunnerDataKeeper.instance.UnlockItem("Suits", i.itemName, i.itemCode);
				
			}
			if (i.type == ItemType.Number)
			{
				RunnerDataKeeper.instance.UpgradeLevel(i.itemName, 1);
				RunnerDataKeeper.instance.AddHigh("Upgrades", 1);
			}
			RunnerDataKeeper.instance.SaveData();
			LoadStats();
			CloseDesc();
			anim.SetTrigger("upgrade");
			MessageManager.Instance.DisplayMessage(buyButton.transform.position, "Item purchased", Color.green);
		}
		else
		{
			MessageManager.Instance.DisplayMessage(buyButton.transform.position, "Not enough Points", Color.red);
		}
	}

	/// <summary>
	/// Follows the same steps as the parameterless BuyItem, but for the passed item, and leaves
	/// activeItem unchanged. Its failure message says Coins rather than Points.
	/// </summary>
	public void BuyItem(ShopItem item)
	{
		if (RunnerDataKeeper.instance.UseCurrency("SpiderCoins", item.price))
		{
			if (item.type == ItemType.Costume)
			{
				RunnerDataKeeper.instance.UnlockItem("Suits", item.itemName, item.itemCode);

			}
			if (item.type == ItemType.Number)
			{
				RunnerDataKeeper.instance.UpgradeLevel(item.itemName, 1);
				RunnerDataKeeper.instance.AddHigh("Upgrades", 1);
			}
			RunnerDataKeeper.instance.SaveData();
			LoadStats();
			CloseDesc();
			anim.SetTrigger("upgrade");
			MessageManager.Instance.DisplayMessage(buyButton.transform.position, "Item purchased", Color.green);
		}
		else
		{
			MessageManager.Instance.DisplayMessage(buyButton.transform.position, "Not enough Coins", Color.red);
		}
	}



	/// <summary>
	/// Only starts the video; coins are added later by AddMoney when the ad reward event fires.
	/// </summary>
	public void RewardedAd()
	{
		AdsManager.instance.ShowVideo();
	}
	/// <summary>
	/// Handles the ad reward event. The reward argument is not read, and a fixed 1000 coins is
	/// credited, saved and shown.
	/// </summary>
	public void AddMoney(object sender, GoogleMobileAds.Api.Reward rwd)
	{
		RunnerDataKeeper.instance.AddCurrency("SpiderCoins", 1000);
		RunnerDataKeeper.instance.SaveData();
		LoadStats();
	}
	/// <summary>
	/// Credits 5000 coins and saves them without any ad or purchase.
	/// </summary>
	public void FreeMoney()
	{
		RunnerDataKeeper.instance.AddCurrency("SpiderCoins", 5000);
		RunnerDataKeeper.instance.SaveData();
		LoadStats();
	}
	public void WipeData()
	{
		RunnerDataKeeper.instance.WipeData();
		// The refresh makes the shop and the preview show whatever state the wipe leaves.
		LoadStats();
	}

	/// <summary>
	/// Removes the handler added in Start. A duplicate destroyed in Awake never subscribed, and
	/// removing a handler that is not attached leaves the event unchanged.
	/// </summary>
	void OnDestroy()
	{
		AdsManager.instance.rewardBasedVideo.OnAdRewarded -= AddMoney;
	}

	/// <summary>
	/// Re-skins each body-part group of heroDisplay from the saved suit code and one upgrade level.
	/// Dodge drives the head and neck, Health the torso and shoulders, Reload the lower body,
	/// Capacity the arms and hands, and Jump the legs and feet. Each picture key is the suit code
	/// plus a tier word: level 0 gives Normal, levels from 1 up to the group's threshold give Plus,
	/// and the threshold or above gives Max.
	/// </summary>
	public void LoadImage()
	{
		// The char is concatenated with the tier word, so a suit code 'A' at tier Plus requests
		// "APlus".
		char suitName = RunnerDataKeeper.instance.eqItemsD["Suit"].data;
        if (RunnerDataKeeper.instance.levelUpD["Dodge"].data >= 1)
        {
            // For Dodge, level 0 gives Normal, levels 1 to 4 give Plus, and 5 or more gives Max.
            // Health and Capacity use the same threshold of 5.
            if (RunnerDataKeeper.instance.levelUpD["Dodge"].data >= 5)
            {
                heroDisplay.ChangeSprite("Head", RunnerDataBank.instance.GetPicture("Head", suitName + "Max"));
                heroDisplay.ChangeSprite("Neck", RunnerDataBank.instance.GetPicture("Neck", suitName + "Max"));
            }
            else
            {
                heroDisplay.ChangeSprite("Head", RunnerDataBank.instance.GetPicture("Head", suitName + "Plus"));
                heroDisplay.ChangeSprite("Neck", RunnerDataBank.instance.GetPicture("Neck", suitName + "Plus"));
            }
        }
        else
        {
            heroDisplay.ChangeSprite("Head", RunnerDataBank.instance.GetPicture("Head", suitName + "Normal"));
            heroDisplay.ChangeSprite("Neck", RunnerDataBank.instance.GetPicture("Neck", suitName + "Normal"));
        }
        if (RunnerDataKeeper.instance.levelUpD["Health"].data >= 1)
        {
            if (RunnerDataKeeper.instance.levelUpD["Health"].data >= 5)
            {
                heroDisplay.ChangeSprite("UpperBody", RunnerDataBank.instance.GetPicture("UpperBody", suitName + "Max"));
                heroDisplay.ChangeSprite("ShoulderR", RunnerDataBank.instance.GetPicture("ShoulderR", suitName + "Max"));
                heroDisplay.ChangeSprite("ShoulderL", RunnerDataBank.instance.GetPicture("ShoulderL", suitName + "Max"));
            }
            else
            {
                heroDisplay.ChangeSprite("UpperBody", RunnerDataBank.instance.GetPicture("UpperBody", suitName + "Plus"));
                heroDisplay.ChangeSprite("ShoulderR", RunnerDataBank.instance.GetPicture("ShoulderR", suitName + "Plus"));
                heroDisplay.ChangeSprite("ShoulderL", RunnerDataBank.instance.GetPicture("ShoulderL", suitName + "Plus"));
            }
        }
        else
        {
            heroDisplay.ChangeSprite("UpperBody", RunnerDataBank.instance.GetPicture("UpperBody", suitName + "Normal"));
            heroDisplay.ChangeSprite("ShoulderR", RunnerDataBank.instance.GetPicture("ShoulderR", suitName + "Normal"));
            heroDisplay.ChangeSprite("ShoulderL", RunnerDataBank.instance.GetPicture("ShoulderL", suitName + "Normal"));
        }
        if (RunnerDataKeeper.instance.levelUpD["Reload"].data >= 1)
        {
            // Reload reaches Max at level 4, one level sooner than Dodge, Health and Capacity.
            if (RunnerDataKeeper.instance.levelUpD["Reload"].data >= 4)
            {
                heroDisplay.ChangeSprite("LowerBody", RunnerDataBank.instance.GetPicture("LowerBody", suitName + "Max"));
            }
            else
            {
                heroDisplay.ChangeSprite("LowerBody", RunnerDataBank.instance.GetPicture("LowerBody", suitName + "Plus"));
            }
        }
        else
        {
            heroDisplay.ChangeSprite("LowerBody", RunnerDataBank.instance.GetPicture("LowerBody", suitName + "Normal"));
        }
        if (RunnerDataKeeper.instance.levelUpD["Capacity"].data >= 1)
        {
            if (RunnerDataKeeper.instance.levelUpD["Capacity"].data >= 5)
            {
                heroDisplay.ChangeSprite("ArmR", RunnerDataBank.instance.GetPicture("ArmR", suitName + "Max"));
                heroDisplay.ChangeSprite("HandR", RunnerDataBank.instance.GetPicture("HandR", suitName + "Max"));
                heroDisplay.ChangeSprite("ArmL", RunnerDataBank.instance.GetPicture("ArmL", suitName + "Max"));
                heroDisplay.ChangeSprite("HandL", RunnerDataBank.instance.GetPicture("HandL", suitName + "Max"));
            }
            else
            {
                heroDisplay.ChangeSprite("ArmR", RunnerDataBank.instance.GetPicture("ArmR", suitName + "Plus"));
                heroDisplay.ChangeSprite("HandR", RunnerDataBank.instance.GetPicture("HandR", suitName + "Plus"));
                heroDisplay.ChangeSprite("ArmL", RunnerDataBank.instance.GetPicture("ArmL", suitName + "Plus"));
                heroDisplay.ChangeSprite("HandL", RunnerDataBank.instance.GetPicture("HandL", suitName + "Plus"));
            }
        }
        else
        {
            heroDisplay.ChangeSprite("ArmR", RunnerDataBank.instance.GetPicture("ArmR", suitName + "Normal"));
            heroDisplay.ChangeSprite("HandR", RunnerDataBank.instance.GetPicture("HandR", suitName + "Normal"));
            heroDisplay.ChangeSprite("ArmL", RunnerDataBank.instance.GetPicture("ArmL", suitName + "Normal"));
            heroDisplay.ChangeSprite("HandL", RunnerDataBank.instance.GetPicture("HandL", suitName + "Normal"));
        }
        if (RunnerDataKeeper.instance.levelUpD["Jump"].data >= 1)
        {
            // Jump reaches Max at level 2, so level 1 is its only Plus level.
            if (RunnerDataKeeper.instance.levelUpD["Jump"].data >= 2)
            {
                heroDisplay.ChangeSprite("ThighR", RunnerDataBank.instance.GetPicture("ThighR", suitName + "Max"));
                heroDisplay.ChangeSprite("LegR", RunnerDataBank.instance.GetPicture("LegR", suitName + "Max"));
                heroDisplay.ChangeSprite("FootR", RunnerDataBank.instance.GetPicture("FootR", suitName + "Max"));
                heroDisplay.ChangeSprite("ThighL", RunnerDataBank.instance.GetPicture("ThighL", suitName + "Max"));
                heroDisplay.ChangeSprite("LegL", RunnerDataBank.instance.GetPicture("LegL", suitName + "Max"));
                heroDisplay.ChangeSprite("FootL", RunnerDataBank.instance.GetPicture("FootL", suitName + "Max"));
            }
            else
            {
                heroDisplay.ChangeSprite("ThighR", RunnerDataBank.instance.GetPicture("ThighR", suitName + "Plus"));
                heroDisplay.ChangeSprite("LegR", RunnerDataBank.instance.GetPicture("LegR", suitName + "Plus"));
                heroDisplay.ChangeSprite("FootR", RunnerDataBank.instance.GetPicture("FootR", suitName + "Plus"));
                heroDisplay.ChangeSprite("ThighL", RunnerDataBank.instance.GetPicture("ThighL", suitName + "Plus"));
                heroDisplay.ChangeSprite("LegL", RunnerDataBank.instance.GetPicture("LegL", suitName + "Plus"));
                heroDisplay.ChangeSprite("FootL", RunnerDataBank.instance.GetPicture("FootL", suitName + "Plus"));
            }
        }
        else
        {
            heroDisplay.ChangeSprite("ThighR", RunnerDataBank.instance.GetPicture("ThighR", suitName + "Normal"));
            heroDisplay.ChangeSprite("LegR", RunnerDataBank.instance.GetPicture("LegR", suitName + "Normal"));
            heroDisplay.ChangeSprite("FootR", RunnerDataBank.instance.GetPicture("FootR", suitName + "Normal"));
            heroDisplay.ChangeSprite("ThighL", RunnerDataBank.instance.GetPicture("ThighL", suitName + "Normal"));
            heroDisplay.ChangeSprite("LegL", RunnerDataBank.instance.GetPicture("LegL", suitName + "Normal"));
            heroDisplay.ChangeSprite("FootL", RunnerDataBank.instance.GetPicture("FootL", suitName + "Normal"));
        }
    }

	/// <summary>
	/// Applies the same tiers as LoadImage, but to a suit string supplied by the caller instead of
	/// the saved code. This shows a suit without equipping or saving it, and the next LoadStats
	/// restores the equipped look.
	/// </summary>
	public void PreviewSuit(string suitCode)
	{
		if (RunnerDataKeeper.instance.levelUpD["Dodge"].data >= 1)
		{
			if (RunnerDataKeeper.instance.levelUpD["Dodge"].data >= 5)
			{
				heroDisplay.ChangeSprite("Head", RunnerDataBank.instance.GetPicture("Head", suitCode + "Max"));
				heroDisplay.ChangeSprite("Neck", RunnerDataBank.instance.GetPicture("Neck", suitCode + "Max"));
			}
			else
			{
				heroDisplay.ChangeSprite("Head", RunnerDataBank.instance.GetPicture("Head", suitCode + "Plus"));
				heroDisplay.ChangeSprite("Neck", RunnerDataBank.instance.GetPicture("Neck", suitCode + "Plus"));
			}
		}
		else
		{
			heroDisplay.ChangeSprite("Head", RunnerDataBank.instance.GetPicture("Head", suitCode + "Normal"));
			heroDisplay.ChangeSprite("Neck", RunnerDataBank.instance.GetPicture("Neck", suitCode + "Normal"));
		}
		if (RunnerDataKeeper.instance.levelUpD["Health"].data >= 1)
		{
			if (RunnerDataKeeper.instance.levelUpD["Health"].data >= 5)
			{
				heroDisplay.ChangeSprite("UpperBody", RunnerDataBank.instance.GetPicture("UpperBody", suitCode + "Max"));
				heroDisplay.ChangeSprite("ShoulderR", RunnerDataBank.instance.GetPicture("ShoulderR", suitCode + "Max"));
				heroDisplay.ChangeSprite("ShoulderL", RunnerDataBank.instance.GetPicture("ShoulderL", suitCode + "Max"));
			}
			else
			{
				heroDisplay.ChangeSprite("UpperBody", RunnerDataBank.instance.GetPicture("UpperBody", suitCode + "Plus"));
				heroDisplay.ChangeSprite("ShoulderR", RunnerDataBank.instance.GetPicture("ShoulderR", suitCode + "Plus"));
				heroDisplay.ChangeSprite("ShoulderL", RunnerDataBank.instance.GetPicture("ShoulderL", suitCode + "Plus"));
			}
		}
		else
		{
			heroDisplay.ChangeSprite("UpperBody", RunnerDataBank.instance.GetPicture("UpperBody", suitCode + "Normal"));
			heroDisplay.ChangeSprite("ShoulderR", RunnerDataBank.instance.GetPicture("ShoulderR", suitCode + "Normal"));
			heroDisplay.ChangeSprite("ShoulderL", RunnerDataBank.instance.GetPicture("ShoulderL", suitCode + "Normal"));
		}
		if (RunnerDataKeeper.instance.levelUpD["Reload"].data >= 1)
		{
			if (RunnerDataKeeper.instance.levelUpD["Reload"].data >= 4)
			{
				heroDisplay.ChangeSprite("LowerBody", RunnerDataBank.instance.GetPicture("LowerBody", suitCode + "Max"));
			}
			else
			{
				heroDisplay.ChangeSprite("LowerBody", RunnerDataBank.instance.GetPicture("LowerBody", suitCode + "Plus"));
			}
		}
		else
		{
			heroDisplay.ChangeSprite("LowerBody", RunnerDataBank.instance.GetPicture("LowerBody", suitCode + "Normal"));
		}
		if (RunnerDataKeeper.instance.levelUpD["Capacity"].data >= 1)
		{
			if (RunnerDataKeeper.instance.levelUpD["Capacity"].data >= 5)
			{
				heroDisplay.ChangeSprite("ArmR", RunnerDataBank.instance.GetPicture("ArmR", suitCode + "Max"));
				heroDisplay.ChangeSprite("HandR", RunnerDataBank.instance.GetPicture("HandR", suitCode + "Max"));
				heroDisplay.ChangeSprite("ArmL", RunnerDataBank.instance.GetPicture("ArmL", suitCode + "Max"));
				heroDisplay.ChangeSprite("HandL", RunnerDataBank.instance.GetPicture("HandL", suitCode + "Max"));
			}
			else
			{
				heroDisplay.ChangeSprite("ArmR", RunnerDataBank.instance.GetPicture("ArmR", suitCode + "Plus"));
				heroDisplay.ChangeSprite("HandR", RunnerDataBank.instance.GetPicture("HandR", suitCode + "Plus"));
				heroDisplay.ChangeSprite("ArmL", RunnerDataBank.instance.GetPicture("ArmL", suitCode + "Plus"));
				heroDisplay.ChangeSprite("HandL", RunnerDataBank.instance.GetPicture("HandL", suitCode + "Plus"));
			}
		}
		else
		{
			heroDisplay.ChangeSprite("ArmR", RunnerDataBank.instance.GetPicture("ArmR", suitCode + "Normal"));
			heroDisplay.ChangeSprite("HandR", RunnerDataBank.instance.GetPicture("HandR", suitCode + "Normal"));
			heroDisplay.ChangeSprite("ArmL", RunnerDataBank.instance.GetPicture("ArmL", suitCode + "Normal"));
			heroDisplay.ChangeSprite("HandL", RunnerDataBank.instance.GetPicture("HandL", suitCode + "Normal"));
		}
		if (RunnerDataKeeper.instance.levelUpD["Jump"].data >= 1)
		{
			if (RunnerDataKeeper.instance.levelUpD["Jump"].data >= 2)
			{
				heroDisplay.ChangeSprite("ThighR", RunnerDataBank.instance.GetPicture("ThighR", suitCode + "Max"));
				heroDisplay.ChangeSprite("LegR", RunnerDataBank.instance.GetPicture("LegR", suitCode + "Max"));
				heroDisplay.ChangeSprite("FootR", RunnerDataBank.instance.GetPicture("FootR", suitCode + "Max"));
				heroDisplay.ChangeSprite("ThighL", RunnerDataBank.instance.GetPicture("ThighL", suitCode + "Max"));
				heroDisplay.ChangeSprite("LegL", RunnerDataBank.instance.GetPicture("LegL", suitCode + "Max"));
				heroDisplay.ChangeSprite("FootL", RunnerDataBank.instance.GetPicture("FootL", suitCode + "Max"));
			}
			else
			{
				heroDisplay.ChangeSprite("ThighR", RunnerDataBank.instance.GetPicture("ThighR", suitCode + "Plus"));
				heroDisplay.ChangeSprite("LegR", RunnerDataBank.instance.GetPicture("LegR", suitCode + "Plus"));
				heroDisplay.ChangeSprite("FootR", RunnerDataBank.instance.GetPicture("FootR", suitCode + "Plus"));
				heroDisplay.ChangeSprite("ThighL", RunnerDataBank.instance.GetPicture("ThighL", suitCode + "Plus"));
				heroDisplay.ChangeSprite("LegL", RunnerDataBank.instance.GetPicture("LegL", suitCode + "Plus"));
				heroDisplay.ChangeSprite("FootL", RunnerDataBank.instance.GetPicture("FootL", suitCode + "Plus"));
			}
		}
		else
		{
			heroDisplay.ChangeSprite("ThighR", RunnerDataBank.instance.GetPicture("ThighR", suitCode + "Normal"));
			heroDisplay.ChangeSprite("LegR", RunnerDataBank.instance.GetPicture("LegR", suitCode + "Normal"));
			heroDisplay.ChangeSprite("FootR", RunnerDataBank.instance.GetPicture("FootR", suitCode + "Normal"));
			heroDisplay.ChangeSprite("ThighL", RunnerDataBank.instance.GetPicture("ThighL", suitCode + "Normal"));
			heroDisplay.ChangeSprite("LegL", RunnerDataBank.instance.GetPicture("LegL", suitCode + "Normal"));
			heroDisplay.ChangeSprite("FootL", RunnerDataBank.instance.GetPicture("FootL", suitCode + "Normal"));
		}
	}

	/// <summary>
	/// Only the first character of suitCode is used, which matches the single-character codes in
	/// the owned-suit record. An owned suit is saved as equipped and the shop is redrawn; otherwise
	/// Offer opens the panel.
	/// </summary>
	public void EquipSuit(string suitCode)
    {
		List<char> playerSuit = new List<char>(RunnerDataKeeper.instance.eqSetD["Suits"].data);
		if(playerSuit.Contains(suitCode.ToCharArray()[0]))
        {
			RunnerDataKeeper.instance.eqItemsD["Suit"].data = suitCode.ToCharArray()[0];
			RunnerDataKeeper.instance.SaveData();
			LoadStats();
		}
        else
        {
			Offer();
		}
    }

	/// <summary>
	/// Only activates blackout; none of the panel's texts or buttons are changed here.
	/// </summary>
	public void Offer()
	{
		blackout.SetActive(true);
	}

	/// <summary>
	/// LoadStats and CloseDesc run as soon as BuyNonConsumable returns, so the refresh shows only
	/// what that call has changed by then.
	/// </summary>
	public void BuyGame()
	{
		iap.BuyNonConsumable();
		LoadStats();
		CloseDesc();
	}
}
