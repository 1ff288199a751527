using UnityEngine;

/// <summary>
/// At zero health the enemy dies once: one kill is counted and its object destroyed.
/// </summary>
public class EnemyHealth : MonoBehaviour
{
    public int startingHealth = 100;
    int currentHealth;

    void Awake()
    {
        currentHealth = startingHealth;
    }

    public void TakeDamage(int amount, Vector3 hitPoint)
    {
        if (currentHealth <= 0)
            return;

        currentHealth -= amount;
        if (currentHealth <= 0)
        {
            killsManager.kills++;
            Destroy(gameObject);
        }
    }
}
