/*
 * Drives the look of a grid node through two paired color objects and two paired number objects,
 * and each pair is changed together.
 */
using UnityEngine;

public class GridNodeFX : MonoBehaviour
{
    public GameObject[] colorObj;
    public GameObject[] numbersObj;

    void Start () {
	
	}
	
	void Update () {
	
	}

    public void SetColor(Color color){
        // Alpha is fixed at 0.125 whatever the input's alpha, and the color goes into the shader's
        // _TintColor property.
        Color col = new Color (color.r, color.g, color.b, .125f);
        colorObj [0].transform.GetComponent<Renderer> ().material.SetColor ("_TintColor", col);
        colorObj [1].transform.GetComponent<Renderer> ().material.SetColor ("_TintColor", col);
    }

    public void SetNumber(int value){
        // value indexes ResData.Textures.nodeNumbers directly, so it must lie within that array.
        numbersObj [0].transform.GetComponent<Renderer>().material.mainTexture = ResData.Textures.nodeNumbers[value];
        numbersObj [1].transform.GetComponent<Renderer>().material.mainTexture = ResData.Textures.nodeNumbers[value];
    }

    public void Hide(){
        // Hide and Show affect only the color objects; the number objects stay as they are.
        colorObj [0].gameObject.SetActive (false);
        colorObj [1].gameObject.SetActive (false);
    }

    public void Show(){
        colorObj [0].gameObject.SetActive (true);
        colorObj [1].gameObject.SetActive (true);
    }
}
