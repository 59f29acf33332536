using UnityEngine;

public class StInit : MonoBehaviour
{
    /// <summary>
    /// Set true in Start, and nothing here sets it back to false.
    /// </summary>
    public static bool steamVerified;

    // Use this for initialization
    void Start()
    {
        steamVerified = true;
    }

	// Update is called once per frame
	void Update ()
    {
		
	}
}
