using UnityEngine;

namespace VacuumShaders.CurvedWorld
{
    /// <summary>
    /// Moves its track chunk along GameManager.moveVector at the game's speed, and hands the chunk
    /// back to GameManager once it has run more than chunkSize past the origin.
    /// </summary>
    public class MoveElement_Chunk : MonoBehaviour
    {
        void Update()
        {
            transform.position += GameManager.moveVector * GameManager.get.speed * Time.deltaTime;

            if (transform.position.x > GameManager.chunkSize)
            {
                GameManager.get.DestroyChunk(this);
            }
        }
    }
}
