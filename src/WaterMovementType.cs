/// <summary>
/// How a water surface moves
/// </summary>
public enum WaterMovementType
{
    directional,
    island,
    flowmap,
    still,
}
