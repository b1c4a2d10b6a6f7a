using UnityEngine;

/// <summary>
/// Asset holding one football's save id, price and purchased flag.
/// </summary>
public class GameData : ScriptableObject {
    public int footballsaveID;
    public int FootballPrice;
    public bool isFootballPurchased;
}
