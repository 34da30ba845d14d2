/// <summary>
/// The slot of a pet that flies.
/// </summary>
public class PetSky : PetLand {
}
