/// <summary>
/// The level being played, as GameManager.def.
/// </summary>
[System.Serializable]
public class LevelDef {
	public string name;
	public LEVEL_TYPE levelType;
}
