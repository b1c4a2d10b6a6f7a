using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Asset holding the footballs that the ball shop sells.
/// </summary>
public class Test : ScriptableObject
{
    public List<GameData> myFootballList = new List<GameData>();

    /// <summary>
    /// The football with this id, or null for an unknown id.
    /// </summary>
    public GameData getCurrenFootball(int id)
    {
        foreach (GameData football in myFootballList)
        {
            if (football.id == id)
            {
                return football;
            }
        }
        return null;
    }
}
