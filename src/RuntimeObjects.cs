/*
 * Turns on one randomly chosen element from the first four entries of Objects each time this
 * component is enabled.
 */
using UnityEngine;

public class RuntimeObjects : MonoBehaviour {
    public GameObject[] Objects;
    int randomObjecs;
    void OnEnable()
    {
        // An integer from 0 to 3 picks the element; objects already active are left on.
        randomObjecs = Random.Range(0, 4);
        if (randomObjecs == 0)
        {
            if (Objects != null)
            {
                Objects[0].SetActive(true);
            }
        }
        else if (randomObjecs == 1)
        {
            if (Objects != null)
            {
                Objects[1].SetActive(true);
            }
        }
        else if (randomObjecs == 2)
        {
            if (Objects != null)
            {
                Objects[2].SetActive(true);
            }
        }
        else if (randomObjecs == 3)
        {
            if (Objects != null)
            {
                Objects[3].SetActive(true);
            }
        }
    }
}
