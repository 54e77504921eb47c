/*
 * Routes cheat events to the menu and the match: it subscribes to the static CheatEvents events in
 * Start and unsubscribes in OnDestroy, so a destroyed instance is no longer called.
 */
using UnityEngine;

[RequireComponent(typeof(CheatEvents))]
public class CheatsFix : MonoBehaviour
{
    void Start()
    {
        CheatEvents.OnWinLevel += TryToWinLevel;
        CheatEvents.OnAddMoney += OnCheatMoney;
        CheatEvents.OnClearPrefs += OnCheatReset;
    }

    void OnCheatMoney(int amount)
    {
        if (MenuManager.Instance != null)
            MenuManager.Instance.CheatMoney(amount);
    }

    void OnCheatReset()
    {
        if (MenuManager.Instance != null)
            MenuManager.Instance.CheatReset();
    }

    void TryToWinLevel()
    {
        try
        {
            // Drops player 2 to one life point only while the game is unpaused, and any exception
            // thrown here is swallowed.
            if (!UFE.isPaused())
                UFE.GetPlayer2().currentLifePoints = 1;
        }
        catch { }
    }

    void OnDestroy()
    {
        try
        {
            CheatEvents.OnClearPrefs -= OnCheatReset;
        } catch { }
        try
        {
            CheatEvents.OnWinLevel -= TryToWinLevel;
        } catch { }
        try
        {
            CheatEvents.OnAddMoney -= OnCheatMoney;
        } catch { }
    }
}
