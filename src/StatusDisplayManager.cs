using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

//In-run display: hp and energy bars, the four ability buttons, and the Game Over and rate panels
public class StatusDisplayManager : MonoBehaviour
{
    [Header("Bars")]
    public BarDisplay hp;
    public BarDisplay energy;

    [Header("Buttons")]
    public ControlButton main;
    public ControlButton sub;
    public ControlButton special;
    public ControlButton jump;

    [Header("Game Over")]
    public MenuController gameOverPanel;
    public Text killsText;
    public Text distanceText;
    public Text coinsText;
    public Text recordText;

    [Header("Rate")]
    public MenuController ratePanel;

    public static StatusDisplayManager instance;

    //Singleton configurations
    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else
        {
            Destroy(gameObject);
        }
    }

    //Sets the bars to the hero's maxima and links the buttons
    public void Setup()
    {
        MainCharacter hero = RunnerGameManager.instance.hero;
        hp.Setup(hero.maxHp);
        energy.Setup(hero.maxEnergy);
        SetupButtons();
    }

    //Called by the hero every frame, so a button is set up again only when its ability changes
    public void SetupButtons()
    {
        MainCharacter hero = RunnerGameManager.instance.hero;
        LinkButton(main, hero.GetAbility(hero.mainAttackName));
        LinkButton(sub, hero.GetAbility(hero.subAttackName));
        LinkButton(special, hero.GetAbility(hero.specialAttackName));
        LinkButton(jump, hero.GetAbility(hero.moveSkillName));
    }

    void LinkButton(ControlButton button, Ability ability)
    {
        if (button != null && ability != null && button.linkedAbility != ability)
        {
            button.Setup(ability);
        }
    }

    void Update()
    {
        // The bars keep their last values once the hero is gone.
        if (RunnerGameManager.instance == null || RunnerGameManager.instance.hero == null)
        {
            return;
        }
        MainCharacter hero = RunnerGameManager.instance.hero;
        hp.Display(hero.hp);
        energy.Display(hero.energy);
    }

    public void ShowGameOver(int kills, bool isHigh, float distance, int coins)
    {
        killsText.text = kills.ToString();
        // One decimal with a dot whatever the device language, e.g. "12.5 m".
        distanceText.text = distance.ToString("0.0", CultureInfo.InvariantCulture) + " m";
        coinsText.text = coins.ToString();
        recordText.text = isHigh ? "New record!" : "No new record";
        gameOverPanel.Show();
    }

    public void ShowRate()
    {
        ratePanel.Show();
    }
}
