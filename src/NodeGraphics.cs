/*
 * Bobs nodeFx 0.01 units above and below a rest point set 0.2 above where it was placed, at 0.005
 * units per second, while animate is set. Each node first waits a random 0 to 2.9 seconds, which
 * staggers the nodes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class NodeGraphics : MonoBehaviour
{	
	public bool animate;

    public GameObject nodeFx;

	Vector3 startPos;
	Vector3 upPos;
	Vector3 downPos;
	Vector3 nextPos;

	bool canMove;

	// Use this for initialization
	void Start ()
	{
		nodeFx.transform.position += Vector3.up * 0.2f;
		startPos = nodeFx.transform.position;
		upPos = startPos + Vector3.up*0.01f;
		downPos = startPos - Vector3.up*0.01f;
		nextPos = upPos;
		StartCoroutine (MoveStarter ());

	}

	IEnumerator MoveStarter()
	{
		float timer = Random.Range(0, 30);
		yield return new WaitForSeconds (timer/10f);
		canMove = true;
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(animate)
			MoveNode ();
	}

	void MoveNode()
	{	
		if (canMove) {			
			if (nodeFx.transform.position == upPos) {
				nextPos = downPos;
			}
			if (nodeFx.transform.position == downPos) {
				nextPos = upPos;
			}
			// MoveTowards lands exactly on its target, so the equality checks above see upPos or
			// downPos and flip the direction.
			nodeFx.transform.position = Vector3.MoveTowards (nodeFx.transform.position, nextPos, 0.005f*Time.deltaTime);
		}
	}
}
