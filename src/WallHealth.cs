/*
 * Holds a wall's health and explosive flag as Inspector-editable public fields.
 */
using UnityEngine;

public class WallHealth : MonoBehaviour
{
    public int health = 3;
    public bool useExplosive = false;

    void Start()
    {
    }

    void Update()
    {
    }
}
