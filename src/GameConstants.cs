/*
 * Static values that persist across scene loads for the whole run.
 */
using UnityEngine;

public static class GameConstants {

	public static bool animalPicked;


    public static bool soomlaInit = false;

    
    public static int enviormentNo = 1;

}
