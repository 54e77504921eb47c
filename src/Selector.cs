/*
 * Prepares a fight. `Awake` reads saved progress and names the chosen player and enemy. It
 * recomputes the damage of every hit in each character's first move set and randomizes the enemy's
 * damage and health levels. It then sets life points, portraits and stage bounds, stores both
 * characters in `UFE.config` as p1 and p2, and reports the level start to analytics. `Start` hooks
 * `OnFightBegin` so that both spawned fighters are dressed through `PlayerMesh`.
 */
using UnityEngine;
using AnalyticsPack;
using UnityEngine.SceneManagement;

public class Selector : MonoBehaviour
{

	[Header("Персонажи")]
	public CharacterInfo[] players;
	public CharacterInfo[] bots;

    public Texture2D playerSprite;
    public Texture2D enemySprite;
   
	  public int isStory;
	public int money;
	public int boost;
	public int maxstory;

	void Awake()
	{
		money = PlayerPrefs.GetInt("money");
		  isStory = MenuManager.storymod? 1:0;
		// `boost` is the saved stage for the current story level, defaulting to 0. It later scales
		// enemy damage and health.
		boost = PlayerPrefs.GetInt("stageinstory" + PlayerPrefs.GetInt("storylevel"),0);
		maxstory = PlayerPrefs.GetInt("maxstageinstory", 0);
		
		
		// Both fields now refer to the same array, so changes made through `bots` land in the same
		// `CharacterInfo` objects that `players` holds.
		bots = players;

		// A `UFE` component must exist in the scene, or this lookup returns null and the access
		// fails.
		UFE.config = FindObjectOfType<UFE>().UFE_Config;

		players[GlobalStack.selectperson].characterName = PlayerPrefs.GetString("CharName" + GlobalStack.selectperson);
		bots[GlobalStack.selectenemy].characterName = PlayerPrefs.GetString("EnemyName");
		for (int j = 0; j < players[GlobalStack.selectperson].moves[0].attackMoves.Length; j++)
		{
			if (players[GlobalStack.selectperson].moves[0].attackMoves[j].hits.Length > 0)
			{
				for (int i = 0; i < players[GlobalStack.selectperson].moves[0].attackMoves[j].hits.Length; i++)
				{
					// Every hit in a move gets the same value, based on hit 0's strength plus that
					// base times `currentDamagelvl / 10` in integer math. For example, Medium at
					// level 15 gives 10 + 10 * 1 = 20, while levels 0 to 9 add nothing.
					players[GlobalStack.selectperson].moves[0].attackMoves[j].hits[i].damageOnHit = DamageReroll(players[GlobalStack.selectperson].moves[0].attackMoves[j].hits[0].hitStrength) + (DamageReroll(players[GlobalStack.selectperson].moves[0].attackMoves[j].hits[0].hitStrength) * (GlobalStack.currentDamagelvl / 10));
					players[GlobalStack.selectperson].moves[0].attackMoves[j].hits[i].damageScaling = false;
				}
			}
		}

		var level = -1;
		if (MenuManager.storymod)
        {
			// In story mode the level id is the saved stage plus one; otherwise it is the selected
			// stage plus one.
			level = PlayerPrefs.GetInt("stageinstory" + PlayerPrefs.GetInt("storylevel"), 0) + 1; // ID is 1-based, not 0-based
		}
        else
        {
			level = GlobalStack.selectedlocal + 1; // ID is 1-based, not 0-based
		}

		Analytics.Instance.CurrentMenu = Menu.GameWindow;
		// The first argument is 1 for normal play and 2 for story mode.
		Analytics.Instance.events.main.StartLevel(1 + isStory, level);

		// The integer `Random.Range(-1, 2)` excludes its top, so each enemy level differs from the
		// player's by -1, 0 or +1.
		GlobalStack.enemydamage = GlobalStack.currentDamagelvl + Random.Range(-1,2);
		GlobalStack.enemyhealth = GlobalStack.currentHPlvl + Random.Range(-1, 2);
		int enemystep = GlobalStack.enemydamage + GlobalStack.enemyhealth;
		// The enemy's total points split in two, healthStep and damageStep, which always sum to
		// enemystep.
		int healthStep = Random.RandomRange(0, enemystep);
		// Because the integer range excludes `enemystep`, `healthStep` runs from 0 to `enemystep -
		// 1`, so `damageStep` is at least 1 whenever `enemystep` is positive.
		int damageStep = enemystep - healthStep;

		for (int j = 0; j < bots[GlobalStack.selectenemy].moves[0].attackMoves.Length; j++)
		{
            if(bots[GlobalStack.selectenemy] == null)
            {
                Debug.Log("!!! Bot is Null: " + GlobalStack.selectenemy);
            }
            if(bots[GlobalStack.selectenemy].moves[0] == null)
            {
                Debug.Log("!!! Move is Null: " + GlobalStack.selectenemy);
            }
            if (bots[GlobalStack.selectenemy].moves[0].attackMoves[j] == null)
			{
                Debug.Log("!!! Attack Move is Null: " + GlobalStack.selectenemy + " :: " + j);
            }
            if (bots[GlobalStack.selectenemy].moves[0].attackMoves[j].hits == null)
			{
                Debug.Log("!!! Hits Attack Move is Null: " + GlobalStack.selectenemy + " :: " + j);
            }
            if (bots[GlobalStack.selectenemy].moves[0].attackMoves[j].hits.Length > 0)
			{
				for (int i = 0; i < bots[GlobalStack.selectenemy].moves[0].attackMoves[j].hits.Length; i++)
				{
					// The product is divided after multiplying. With Heavy 15, damageStep 4 and
					// boost 2: 15 + 60/8 = 22. boost must stay below 10.
					bots[GlobalStack.selectenemy].moves[0].attackMoves[j].hits[i].damageOnHit = DamageReroll(bots[GlobalStack.selectenemy].moves[0].attackMoves[j].hits[0].hitStrength) + 
						(DamageReroll(bots[GlobalStack.selectenemy].moves[0].attackMoves[j].hits[0].hitStrength) * damageStep / (10 - boost));
					bots[GlobalStack.selectenemy].moves[0].attackMoves[j].hits[i].damageScaling = false;
				}

			}
		}


        players[GlobalStack.selectperson].profilePictureSmall = playerSprite;
        // For example, a health level of 2 gives 100 + 2 * 15 = 130 life points.
        players[GlobalStack.selectperson].lifePoints = 100 + GlobalStack.currentHPlvl * 15;

        // healthStep 3 with boost 2 gives 100 + 3*17 = 151.
        bots[GlobalStack.selectenemy].lifePoints = 100 + healthStep * (15 + boost);
        bots[GlobalStack.selectenemy].profilePictureSmall = enemySprite;
        // The chosen stage's left and right bounds are also copied into stage entry 0.
        UFE.config.stages[0].leftBoundary = UFE.config.stages[GlobalStack.selectedlocal].leftBoundary;
        UFE.config.stages[0].rightBoundary = UFE.config.stages[GlobalStack.selectedlocal].rightBoundary;
        UFE.config.selectedStage = UFE.config.stages[GlobalStack.selectedlocal];

        Debug.Log("!!! Selected enemy in game: " + GlobalStack.selectenemy);

        // These two entries become player 1 and player 2 for the engine.
        UFE.config.p1CharStorage = players[GlobalStack.selectperson];
        UFE.config.p2CharStorage = bots[GlobalStack.selectenemy];

	}
	/// <summary>
	/// This maps a hit strength to a base damage value; any strength not listed falls back to 5,
	/// the same as Light.
	/// </summary>
	private int DamageReroll(HitStrengh type) {
		switch (type) {
			case HitStrengh.Light:
				return 5;
			case HitStrengh.Medium:
				return 10;
			case HitStrengh.Heavy:
				return 15;
			case HitStrengh.Crumple:
				return 16;
			default:
				return 5;
		}
	}
	void Start()
	{
		// The engine spawns both fighters when the fight begins; each is dressed then.
		UFE.OnFightBegin += (player, bot) =>
		{
			// The flag picks the material source: false uses the player's own choices, true uses
			// the enemy custom material.
			player.GetComponentInChildren<PlayerMesh>().StartGenerate(false);
			bot.GetComponentInChildren<PlayerMesh>().StartGenerate(true);
		};
	}



	void Update()
	{
	}

	void LateUpdate()
	{

	}
}
