/*
 * Draws each node's nonzero value as an immediate-mode label floating just above the node. It
 * projects node positions through the MainCamera, reads LevelData from the same GameObject and
 * loads the fonts in Start.
 */
using UnityEngine;

public class GuiInGame : MonoBehaviour
{
	LevelData levelData;
	public GameObject cameraGui;

	void Start ()
	{
		levelData = transform.GetComponent<LevelData>();
		cameraGui = GameObject.FindGameObjectWithTag ("MainCamera");
		ResData.Fonts.LoadFonts ();
	}

	void Update ()
	{
		if (cameraGui == null)
			cameraGui = GameObject.FindGameObjectWithTag ("MainCamera");		
	}

	void OnGUI ()
	{		
		// GUI coordinates are a virtual 1280x800 space scaled to the real screen.
		GUI.matrix = Matrix4x4.Scale (new Vector3 (Screen.width / 1280f, Screen.height / 800f, 1));
		GUI.color = Color.white;
		for (var i = 0; i < levelData.nodesData.Count; i++) {
			if (levelData.nodesData [i] != null) {
				Vector3 screenPos = cameraGui.GetComponent<Camera> ().WorldToScreenPoint (levelData.nodesData [i].obj.transform.position + Vector3.up * 0.3f);
				screenPos.x = screenPos.x * (1280.0f / Screen.width);
				// Screen points have their origin at the bottom left and GUI points at the top
				// left, so y is flipped before both axes are mapped back into the 1280x800 space.
				screenPos.y = (Screen.height - screenPos.y) * (800f / Screen.height);

				if (levelData.nodesData [i].value != 0) {
					int value = levelData.nodesData [i].value;
					GUI.color = new Color (255f, 255f, 255f, 1f);
					GUI.color = new Color (255f, 255f, 255f, 1f);
					ResData.Fonts.fontInGame1.fontSize = 24;
					// The 64x64 box is centred on the projected point.
					GUI.Label (new Rect (screenPos.x - 32, screenPos.y - 32, 64, 64), value.ToString (), ResData.Fonts.fontInGame1);
				}
			}
		}		
	}
}
