/// <summary>
/// A pet: sky pets fly in their own slot, and some move with the pet_sky animation.
/// </summary>
public class PetData {
	
	public string code;
	public bool isSky;
	public bool isMotionAni;
	
	public PetData(string code, bool isSky, bool isMotionAni) {
		this.code = code;
		this.isSky = isSky;
		this.isMotionAni = isMotionAni;
	}
}
