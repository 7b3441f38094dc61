/*
 * Drives a bed sprite that can hop, display a hit point number and show a no smoking sign. Start
 * finds the GameManager, records the resting height and jump constants, and enables only the pet
 * sprite matching GlobalData.selectedPet. Update then moves a jump started by Jump until the bed
 * falls back to that height.
 */
using UnityEngine;

public class FancyBed : MonoBehaviour {
	public tk2dSprite mySprite;
	public tk2dTextMesh myHPText;
	
	public bool jumping;
	public float gravity;
	public float jumpSpeed;
	public float startingHeight;
	public float currentSpeed;
	
	private GameObject myNoSmokingSign;
	private GameManager gameManager;

	public GameObject petGroup;
	public tk2dSprite[] petSprites;

	// Use this for initialization
	void Start () {
		if (!gameManager) {
			GameObject gmObj = GameObject.Find ("_Managers/GameManager");
			gameManager = gmObj.GetComponent<GameManager> ();
		}

		jumping = false;
		startingHeight = transform.position.y;
		currentSpeed = 0.0f;
		gravity = 4.0f;
		jumpSpeed = 1.2f;

		// Makes the HP text's parent a root object, so later moves of its former parent no longer
		// carry the text.
		myHPText.transform.parent.parent = null;

		for (int i = 0; i < petSprites.Length; ++i) {
			// selectedPet is 1-based here, so pet 1 shows petSprites[0], and 0 or any out-of-range
			// value hides every pet.
			petSprites[i].gameObject.SetActive(i+1 == GlobalData.selectedPet);
		}
	}

	// Update is called once per frame
	void Update () {
		if (jumping) {
			transform.Translate (0, currentSpeed * Time.deltaTime, 0);
			// Landing snaps back to startingHeight and ends the jump. Speed starts at 1.2 and
			// falls by 4 per second, so a jump peaks after about 0.3 s at roughly 0.18 units.
			if (transform.position.y < startingHeight) {
				Vector3 p = transform.position;
				p.y = startingHeight;
				transform.position = p;
				jumping = false;
			}
			else {
				currentSpeed -= gravity * Time.deltaTime;
			}	
		}
	}

	public void Jump() {
		if (!jumping) {
			jumping = true;
			currentSpeed = jumpSpeed;
		}
	}
	
	public void SetHealth(int newBedHP) {
		myHPText.text = "" + newBedHP;
		myHPText.Commit();
	}
	
	void ShowNoSmoking()
	{
		// Any earlier sign is destroyed first, so at most one exists per bed.
		if (myNoSmokingSign) {
			Object.DestroyObject (myNoSmokingSign);
		}
		
		myNoSmokingSign = (GameObject)Instantiate (gameManager.noSmokingPrefab);
		myNoSmokingSign.transform.parent = mySprite.transform;
		myNoSmokingSign.transform.localPosition = Vector3.zero;
		myNoSmokingSign.transform.Translate (0.0f, 0.0f, -0.1f);
		myNoSmokingSign.transform.localScale = new Vector3(2.0f, 2.0f, 2.0f);
	}
}
