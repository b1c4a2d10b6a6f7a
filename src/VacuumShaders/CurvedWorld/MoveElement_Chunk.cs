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
        }

        /// <summary>
        /// Checked after every chunk has moved this frame, so the new chunk is laid exactly
        /// chunkSize behind the last one.
        /// </summary>
        void LateUpdate()
        {
            if (transform.position.x > GameManager.chunkSize)
            {
                GameManager.get.DestroyChunk(this);
            }
        }
    }
}
