/*
 * Shows a reward dialog for the level just played and pays out a cookie bonus when it is closed.
 * Awake reads the shared GameManager's difficulty and level definition, picks the matching
 * per-difficulty value, switches the icons, and writes the level name and amount into the text
 * meshes. CloseAndGiveBonus later credits that stored amount.
 */
using UnityEngine;

public class BonusCookieDialog : MonoBehaviour {
	public bool isForStar;
	public int easy_cookieValue;
	public int normal_cookieValue;
	public int hard_cookieValue;
	public tk2dTextMesh levelNameText;
	public tk2dTextMesh earnedText;
	public tk2dSprite winIcon;
	public tk2dSprite starIcon;
	public tk2dSprite easyIcon;
	public tk2dSprite normalIcon;
	public tk2dSprite hardIcon;
	
	private GameObject gameManagerObj;
	private GameManager gameManager;
	private int cookieValue;
	
	// Use this for initialization
	void Awake () {
		gameManagerObj = GameObject.Find("GameManager");
		gameManager = gameManagerObj.GetComponent<GameManager>();

		if (isForStar) {
			winIcon.gameObject.SetActive(false);
			starIcon.gameObject.SetActive(true);
		}
		else {
			winIcon.gameObject.SetActive(true);
			starIcon.gameObject.SetActive(false);
		}

		easyIcon.gameObject.SetActive(false);
		normalIcon.gameObject.SetActive(false);
		hardIcon.gameObject.SetActive(false);

		// The three difficulty checks are independent. If none of them matches, cookieValue keeps
		// its default of zero and no difficulty icon is shown.
		if (gameManager.currentGameDifficulty == Difficulty.easy) {
			cookieValue = easy_cookieValue;
			easyIcon.gameObject.SetActive(true);
		}
		if (gameManager.currentGameDifficulty == Difficulty.normal) {
			cookieValue = normal_cookieValue;
			normalIcon.gameObject.SetActive(true);
		}
		if (gameManager.currentGameDifficulty == Difficulty.hard) {
			cookieValue = hard_cookieValue;
			hardIcon.gameObject.SetActive(true);
		}

		// On endless levels the star variant pays double, so a normal_cookieValue of 50 becomes
		// 100. The win variant hides itself and returns before any text is set.
		if (gameManager.def.levelType == LEVEL_TYPE.LEVEL_TYPE_ENDLESS) {
			if (isForStar) {
				cookieValue *= 2;
			}
			else {
				gameObject.SetActive(false);
				return;
			}
		}
		
		levelNameText.text = gameManager.def.name;
		levelNameText.Commit();
		earnedText.text = "You Earned " + cookieValue;
		earnedText.Commit();
	}
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	void CloseAndGiveBonus() {

		// A zero amount skips both GameManager calls, so nothing is credited, but the dialog still
		// closes.
		if (cookieValue > 0) {
			gameManager.AddToCookies(cookieValue);
			gameManager.AddToCookiesCollected(cookieValue);
		}

		gameObject.SetActive(false);
	}
}
