using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Runs the level select: shows the gold-sparks balance and lays the level preview.
/// </summary>
public class MotherBrain_LevelSelect : MonoBehaviour {
	public ObjectPoolManager previewObjectPoolManager = new ObjectPoolManager();
	public tk2dTextMesh goldSparksText;
	public GameObject getMoreGoldSparksDialog;
	public CreepsPath previewCreepsPath;
	public List<CreepsOpenPath> previewCreepsOpenPaths;

	void Start () {
		UpdateGoldSparksText();

		// With no GameManager in this scene, the paths lay pooled tiles under themselves.
		int bedX = 0;
		int bedY = 0;
		GameTile.Direction lastDirection = GameTile.Direction.eInvalid;
		previewCreepsPath.Init(ref bedX, ref bedY, ref lastDirection);
		foreach (CreepsOpenPath openPath in previewCreepsOpenPaths) {
			openPath.Init();
		}
	}

	public void UpdateGoldSparksText () {
		goldSparksText.text = Creeps1FileIO.GetGoldSparks().ToString("n0");
		goldSparksText.Commit();
	}

	public void ShowGetMoreGoldSparksDialog (int price) {
		getMoreGoldSparksDialog.SetActive(true);
	}
}
