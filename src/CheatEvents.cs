using System;
using UnityEngine;

/// <summary>
/// The cheat panel. Its buttons raise these static events, which CheatsFix answers.
/// </summary>
public class CheatEvents : MonoBehaviour
{
    public static event Action OnWinLevel;
    public static event Action<int> OnAddMoney;
    public static event Action OnClearPrefs;

    public void WinLevel()
    {
        if (OnWinLevel != null)
            OnWinLevel();
    }

    public void AddMoney(int amount)
    {
        if (OnAddMoney != null)
            OnAddMoney(amount);
    }

    public void ClearPrefs()
    {
        if (OnClearPrefs != null)
            OnClearPrefs();
    }
}
