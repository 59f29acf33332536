/*
 * Breaks a wooden wall into physics-driven planks. Start gathers every direct child as a plank.
 * CollapseWoodWall or ExplodeWoodWall turns the wall's single collider off and gives each plank a
 * shrunk collider and a Rigidbody; the explode path also pushes the planks outward. After 5 s the
 * Rigidbodies are removed, so the planks stay where they landed.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class WallWoodCollapse : MonoBehaviour
{

    public Collider mainBoxCollider;
    public List<GameObject> woodPlanks = new List<GameObject>();

    public float radius = 50.0f;
    public float power = 3000.0f;


    // Use this for initialization
    void Start()
    {

        // Children are appended to whatever the inspector already put in woodPlanks.
        foreach (Transform child in transform)
        {
            woodPlanks.Add(child.transform.gameObject);

        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void CollapseWoodWall()
    {
        StartCoroutine(CollapseWall());
    }

    public void ExplodeWoodWall()
    {
        StartCoroutine(ExplodeWall());
    }

    IEnumerator CollapseWall()
    {
        mainBoxCollider.enabled = false;

        for (int i = 0; i < woodPlanks.Count; i++)
        {
            // Every plank needs a BoxCollider. Each axis shrinks to 70%, e.g. 1 x 0.2 x 2 becomes
            // 0.7 x 0.14 x 1.4.
            woodPlanks[i].transform.gameObject.GetComponent<BoxCollider>().size = new Vector3(woodPlanks[i].transform.gameObject.GetComponent<BoxCollider>().size.x * 0.7f, woodPlanks[i].transform.gameObject.GetComponent<BoxCollider>().size.y * 0.7f, woodPlanks[i].transform.gameObject.GetComponent<BoxCollider>().size.z * 0.7f);
            woodPlanks[i].transform.gameObject.AddComponent<Rigidbody>();
        }

        yield return new WaitForSeconds(5);

        for (int j = 0; j < woodPlanks.Count; j++)
        {
            // Removing the Rigidbody ends physics motion and leaves the plank at its final pose
            // with its shrunk collider.
            Destroy(woodPlanks[j].transform.gameObject.GetComponent<Rigidbody>());
        }

    }

    IEnumerator ExplodeWall()
    {
        mainBoxCollider.enabled = false;

        for (int i = 0; i < woodPlanks.Count; i++)
        {
            woodPlanks[i].transform.gameObject.GetComponent<BoxCollider>().size = new Vector3(woodPlanks[i].transform.gameObject.GetComponent<BoxCollider>().size.x * 0.7f, woodPlanks[i].transform.gameObject.GetComponent<BoxCollider>().size.y * 0.7f, woodPlanks[i].transform.gameObject.GetComponent<BoxCollider>().size.z * 0.7f);
            woodPlanks[i].transform.gameObject.AddComponent<Rigidbody>();
        }

        for (int j = 0; j < woodPlanks.Count; j++)
        {
            Vector3 offsetV3 = woodPlanks[j].transform.gameObject.transform.position - transform.position;
            // The force grows with distance from the wall's origin and is applied once; e.g. a
            // plank 0.5 units to the right gets (150, 0, 0).
            woodPlanks[j].transform.gameObject.GetComponent<Rigidbody>().AddForce(offsetV3 * 300.0f);
        }

        yield return new WaitForSeconds(5);

        for (int j = 0; j < woodPlanks.Count; j++)
        {
            Destroy(woodPlanks[j].transform.gameObject.GetComponent<Rigidbody>());
        }

    }

}
