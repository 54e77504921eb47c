/*
 * Holds static state shared across scenes: the chosen character and outfit, enemy stats, selected
 * location and fight count. Saver and Loader persist only selectperson, under the "selectperson"
 * key. The other fields live in memory only.
 */
using UnityEngine;

public static class GlobalStack
{
	public static int selectgloves;
	public static int selectbondage;
	public static int selectkimono;
	public static int selectpants;
	public static int selectperson;
	public static int selectenemy;
	public static int selectenemycustom;
	public static int beltlevel;
	public static int currentHPlvl;
	public static int currentDamagelvl;
	public static bool persongender;
	public static bool enemygender;

	public static int enemydamage;
	public static int enemyhealth;
	public static int selectedlocal;

	public static int fights;

	public static void Saver()
	{
		PlayerPrefs.SetInt("selectperson",GlobalStack.selectperson);
	}

	public static void Loader()
	{
		GlobalStack.selectperson = PlayerPrefs.GetInt("selectperson");
	}


}
