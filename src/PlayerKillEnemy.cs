/*
 * Serializable counters of enemies killed, one field per enemy type.
 */
using UnityEngine;

[System.Serializable]
public class PlayerKillEnemy
{
    public int numbersEnemyType_1;
    public int numbersEnemyType_2;
    public int numbersEnemyType_3;
    public int numbersEnemyType_4;
}
