/*
 * Static fields hold game-wide flags and counters that any script can read or write without an
 * instance.
 */
using UnityEngine;

public class Variables {

	public static int playerID = 0;
    public static bool isStealth = false;
    public static bool isAttackBuff = false;
    public static bool isAttackCage = false;
    public static int unlockedAnimal = 0;
    public static bool animalUnlock = false;

}
