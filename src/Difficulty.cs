/// <summary>
/// Game difficulty; easy is 0, so an unset field reads as easy.
/// </summary>
public enum Difficulty {
	easy = 0,
	normal,
	hard,
};
