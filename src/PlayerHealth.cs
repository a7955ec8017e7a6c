using UnityEngine;

/// <summary>
/// The player's health: a HealthSystem filled at start.
/// </summary>
public class PlayerHealth : HealthSystem
{
    void Start()
    {
        // health stays empty until Setup fills it
        Setup();
    }

    // adds life, up to MaxHealth
    public void GetLife(float life)
    {
        TakeDamage(-Mathf.Min(life, MaxHealth - GetCurrentHealth()));
    }
}
