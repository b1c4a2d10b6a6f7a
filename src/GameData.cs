using UnityEngine;

/// <summary>
/// Asset holding one football's save id, price, texture and purchased flag.
/// </summary>
public class GameData : ScriptableObject {
    public int id;
    public int price;
    public Texture myTexture;
    public bool isFootballPurchase;
}
