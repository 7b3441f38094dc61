public class GlobalData {
	// The pet shown on the bed, 0 for no pet.
	public static int selectedPet;
}
