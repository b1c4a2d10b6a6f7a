/*
 * Tracks challenge completion in memory and saves each completed challenge to PlayerPrefs as
 * "Done" under "Completed" plus its index. GetStatus reads only that saved key, not the in-memory
 * flags.
 */
using System.Collections.Generic;
using UnityEngine;

public class JustGameData : ScriptableObject
{
    public int TotalGems;
    public bool[] boolTest;
    public Dictionary<int, bool> ChallengeStatus = new Dictionary<int, bool>();
    public int ballSelectedID;
    public void Status(int challenge)
    {
        ChallengeStatus[challenge] = true;
        boolTest[challenge] = true;
        PlayerPrefs.SetString("Completed" + challenge, "Done");
    }
    public bool GetStatus(int challenge)
    {
        return PlayerPrefs.HasKey("Completed" + challenge) && PlayerPrefs.GetString("Completed" + challenge) == "Done";
    }

    public bool IsInitialized
    {
        get
        {
            return boolTest.Length > 0;
        }
    }
    /// <summary>
    /// Must run once before Status, which indexes boolTest. A second call throws, because
    /// Dictionary.Add rejects keys already present. Initialize(0) leaves IsInitialized false.
    /// </summary>
    public void Initialize(int count)
    {
        boolTest = new bool[count];
              
        for (int i = 0; i < count; i++)
        {
            ChallengeStatus.Add(i, false);
            boolTest[i] = false;
        }
    }

}
