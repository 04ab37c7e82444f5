/// <summary>
/// Names four water movement modes; directional is zero, so an unset field holds it.
/// </summary>
public enum WaterMovementType {
    directional = 0,
    island = 1,
    flowmap = 2,
    still = 3,
}
