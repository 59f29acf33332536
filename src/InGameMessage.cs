/*
 * Shows three control tips in turn, only on the first level of the first episode; sceneId here has
 * no +1, so that level is 0. StartIn steps id from 0 to 2. Update writes the matching text and
 * copies the shared alpha onto the head, the body and the first three images. Each Animation pass
 * hides the tip, fades it in, holds it, then fades it out.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class InGameMessage : MonoBehaviour
{	
	public int id;

	public Text head;
	public Text body;
	public RawImage[] images;

	public GameObject window;

	bool useThisMessage;

	float alphaBs = 255f;
	byte bsColorDatatA = 255;

	// Use this for initialization
	void Start ()
	{
		int sceneId = GameGlobals.levelSelected + (GameGlobals.levelEpisodeSelected * 20);
		if (sceneId == 0) {
			useThisMessage = true;
			StartCoroutine (StartIn ());
		} else {
			useThisMessage = false;
		}
	}

	IEnumerator StartIn()
	{
		window.SetActive (true);

		yield return new WaitForSeconds (2f);
		id = 0;
		yield return StartCoroutine (Animation ());
		id = 1;
		yield return StartCoroutine (Animation ());
		id = 2;
		yield return StartCoroutine (Animation ());


		yield return new WaitForSeconds (2f);
		window.SetActive (false);
	}

	IEnumerator Animation ()
	{
		bsColorDatatA = 0;
		yield return new WaitForSeconds (1f);
		// GuiFadeOut raises alpha to show the tip, and GuiFadeIn lowers it. Each has its own
		// one-second wait, so the tip starts to appear two seconds into the pass and starts to
		// vanish after seven. The pass ends at nine.
		SetGuiFadeOut ();
		yield return new WaitForSeconds (5f);
		StartCoroutine (GuiFadeIn ());
		yield return new WaitForSeconds (3f);
	}

	// Update is called once per frame
	void Update ()
	{
		if (useThisMessage) {
			head.color = new Color32 (255, 255, 255, bsColorDatatA);
			body.color = new Color32 (255, 255, 255, bsColorDatatA);
			// Needs at least three entries in images.
			images [0].color = new Color32 (255, 255, 255, bsColorDatatA);
			images [1].color = new Color32 (255, 255, 255, bsColorDatatA);
			images [2].color = new Color32 (255, 255, 255, bsColorDatatA);
			if (id == 0) {
				head.text = "Tip:  Default controls";
				body.text = "[W,S,A,D] Move , [E] - map";
			}
			if (id == 1) {
				head.text = "Tip:  Default controls";
				body.text = "[Left mouse Button] Use pickaxe";
			}
			if (id == 2) {
				head.text = "Tip:  Default controls";
				body.text = "[Hold right mouse button] Use explosives";
			}

		}
	}

	IEnumerator GuiFadeIn()
	{	
		alphaBs = 255f;
		yield return new WaitForSeconds (1f);
		while (alphaBs > 3f) {			
			alphaBs = Mathf.Lerp (alphaBs, 0f, 2f * Time.deltaTime);
			bsColorDatatA = ((byte)alphaBs);
			yield return null;
		}
		bsColorDatatA = 0;
	}

	public void SetGuiFadeOut()
	{
		StartCoroutine (GuiFadeOut ());
	}

	public IEnumerator GuiFadeOut()
	{	
		yield return new WaitForSeconds (1f);
		alphaBs = 0f;
		while (alphaBs < 252f) {	
			alphaBs = Mathf.Lerp (alphaBs, 255f, 2f * Time.deltaTime);
			bsColorDatatA = ((byte)alphaBs);
			yield return null;
		}
		bsColorDatatA = 255;
	}
}
