// Stand-ins for the 2D renderer plugin's components: they keep what the scripts set and draw nothing.
using UnityEngine;

public class tk2dTextMesh : MonoBehaviour {
	public string text;

	public void Commit () {
	}
}

public class tk2dSprite : MonoBehaviour {
}
