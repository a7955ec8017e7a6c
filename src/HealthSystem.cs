/*
 * Tracks a float health value. Setup fills it to MaxHealth, TakeDamage subtracts from it, and Kill
 * clamps any result at or below zero to 0. Setup must run before any damage for health to start
 * full.
 */
using UnityEngine;

public class HealthSystem : MonoBehaviour
{
    [SerializeField]
    private float CurrentHealth;

    public float MaxHealth = 10f;

    private bool m_IsDead;

    public bool Invincible { get; set; }

    public void Setup()
    {
        CurrentHealth = MaxHealth;
    }
    public float GetCurrentHealth()
    {
        return CurrentHealth;
    }

    public void TakeDamage(float damage)
    {
        CurrentHealth -= damage;
        // For example, 3 health taking 5 damage drops to -2, and Kill resets it to 0.
        if (CurrentHealth <= 0f)
        {
            Kill();
        }
    }

    public void Kill()
    {
        CurrentHealth = 0f;
    }

}
