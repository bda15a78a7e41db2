using UnityEngine;

public class RunnerMenuManager : MonoBehaviour
{
    //Animators for the animations upon starting the game.
    public Animator redDisplay;
    public Animator blackDisplay;

    public float animationDelay;

    public GameObject boughtStuf;
    public IAP iap;

    private void Update()
    {
        //Generic to quit the game via ESC
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.Quit();
        }
    }

    private void Start()
    {
        //Shows the banner ad
        AdsManager.instance.ShowBanner();

        //If purchased - hides the purchase offer
        if (RunnerDataKeeper.instance.purchased)
        {
            // Hides the purchase offer once the purchase flag is saved.
            boughtStuf.SetActive(false);
        }
    }

    public void StartGame()
    {
        //Hides the banner
        AdsManager.instance.HideBanner();

        //Funny function, basically animations for each of the selected suit upon starting up the game
        if (RunnerDataKeeper.instance.eqItemsD["Suit"].data == 'S')
        {
            redDisplay.SetTrigger("upgrade");
        }
        if (RunnerDataKeeper.instance.eqItemsD["Suit"].data == 'B')
        {
            blackDisplay.SetTrigger("upgrade");
        }

        //Switches to the game scene after the animation finishes
        Invoke("StartGameNow", animationDelay);
    }
    public void StartGameNow()
    {
        SceneShifter.instance.LoadScene("Game");
    }

    //Shop function also triggers the animation
    public void OpenShop()
    {
        AdsManager.instance.HideBanner();
        if (RunnerDataKeeper.instance.eqItemsD["Suit"].data == 'S')
        {
            redDisplay.SetTrigger("upgrade");
        }
        if (RunnerDataKeeper.instance.eqItemsD["Suit"].data == 'B')
        {
            blackDisplay.SetTrigger("upgrade");
        }
        Invoke("OpenShopNow", animationDelay);
    }
    public void OpenShopNow()
    {
        SceneShifter.instance.LoadScene("Shop");
    }

    //Links to the store page to go to other games
    public void MoreGames()
    {
        Application.OpenURL("https://play.google.com/store/apps/developer?id=Sybetix");
    }

    //Meant to buy the IAP items
    public void BuyGame()
    {
        iap.BuyNonConsumable();
    }
}
