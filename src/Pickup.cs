using UnityEngine;

/// <summary>
/// Coins and/or health given to the hero on touch, then the pickup is gone.
/// </summary>
public class Pickup : MonoBehaviour
{
    public int coins;
    public float health;

    // Two hero colliders touching in one frame must not take it twice.
    private bool taken;

    private void OnTriggerEnter2D(Collider2D collision)
    {
        MainCharacter hero = collision.GetComponentInParent<MainCharacter>();
        if (hero == null || taken)
        {
            return;
        }

        taken = true;
        if (coins > 0)
        {
            RunnerGameManager.instance.AddCoins(coins);
        }
        if (health > 0)
        {
            hero.GainHealth(health);
        }
        Destroy(gameObject);
    }
}
