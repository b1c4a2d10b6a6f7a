/*
 * Destroys its own GameObject 0.7 seconds after it starts.
 */
using UnityEngine;

public class Plus2Destroy : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
       Invoke("DestroyPlus2", 0.7f);
    }

    public void DestroyPlus2()
    {
        Destroy(this.gameObject);
    }
}
