// Stand-in for the fighting engine (UFE): it holds the config, spawns the two fighters from
// config.p1CharStorage and p2CharStorage when the fight begins, tells the game so, and keeps the
// fighters' life. No fighting is simulated: the host ends a fight by setting a life to 0.
using System;
using UnityEngine;

public class UFE : MonoBehaviour
{
	public GlobalInfo UFE_Config;
	public static GlobalInfo config;
	/// <summary>Raised with the player's and the bot's fighter once both are spawned.</summary>
	public static event Action<GameObject, GameObject> OnFightBegin;
	static bool paused;
	static Fighter player1, player2;
	bool begun;

	public static bool isPaused() { return paused; }
	public static void PauseGame(bool pause) { paused = pause; }
	public static Fighter GetPlayer1() { return player1; }
	public static Fighter GetPlayer2() { return player2; }

	public static void EndGame()
	{
		paused = false;
		Debug.Log("UFE: fight ended");
	}

	void Awake() { config = UFE_Config; }

	// The fight begins on the first frame, once every script has started.
	void Update()
	{
		if (begun) return;
		begun = true;
		player1 = Spawn(config.p1CharStorage);
		player2 = Spawn(config.p2CharStorage);
		if (OnFightBegin != null) OnFightBegin(player1.gameObject, player2.gameObject);
	}

	static Fighter Spawn(CharacterInfo info)
	{
		GameObject go = Instantiate(info.characterPrefab);
		go.SetActive(true);
		Fighter f = go.AddComponent<Fighter>();
		f.currentLifePoints = info.lifePoints;
		return f;
	}

	void OnDestroy() { OnFightBegin = null; }
}

/// <summary>A spawned fighter's state.</summary>
public class Fighter : MonoBehaviour
{
	public float currentLifePoints;
}

public class LanguageOptions
{
	public string round, finalRound, firstHit, combo, parry, counterHit, victory, timeOver;
}

public class StageOptions
{
	public float leftBoundary, rightBoundary;
}

public class GlobalInfo : ScriptableObject
{
	public LanguageOptions[] languages;
	public StageOptions[] stages;
	public StageOptions selectedStage;
	public CharacterInfo p1CharStorage;
	public CharacterInfo p2CharStorage;
}

public class MoveSet
{
	public MoveInfo[] attackMoves;
}

public class CharacterInfo : ScriptableObject
{
	public string characterName;
	public MoveSet[] moves;
	public int lifePoints;
	public Texture2D profilePictureSmall;
	public GameObject characterPrefab;
}

public enum HitStrengh { Light, Medium, Heavy, Crumple }

public class Hit
{
	public HitStrengh hitStrength;
	public float damageOnHit;
	public bool damageScaling = true;
}

public class MoveInfo : ScriptableObject
{
	public Hit[] hits;
}

public class HitBox
{
	public Transform position;
}

public class HitBoxesScript : MonoBehaviour
{
	public HitBox[] hitBoxes;
}
