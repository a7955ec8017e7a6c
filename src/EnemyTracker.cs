using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Enemies currently aggroed on the player. Add skips duplicates and remove skips missing entries,
/// so callers may repeat them every frame.
/// </summary>
public class EnemyTracker : MonoBehaviour
{
    // all enemies detected
    public List<Enemy> AllEnemiesAttackingMe;

    // enemy count
    public int enemyCount;

    /// <summary>
    /// enemyCount mirrors the list size once per frame.
    /// </summary>
    public void  Update()
    {
        // enemy count based on total eneiges
        enemyCount = AllEnemiesAttackingMe.Count;
    }

    // addtering to music
    public void AddEnemiesToTracking(Enemy enemy)
    {
        // if overlapping
        if (AllEnemiesAttackingMe.Contains(enemy) == false)
        {
            // add to list
            AllEnemiesAttackingMe.Add(enemy);
        }
    }

    // remove enemies from track for sound
    public void RemoveEnemiesTracking(Enemy enemy)
    {
        // if we still have this enemyvin the list, remove it
        if (AllEnemiesAttackingMe.Contains(enemy) == true)
        {

            AllEnemiesAttackingMe.Remove(enemy);
        }
    }

    // remove all tracking in scene
    public void ResetAllTracking()
    {
        AllEnemiesAttackingMe.Clear();
    }
}
