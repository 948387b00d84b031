/// <summary>
/// Seven player position values, in the order G, SW, D, DM, M, AM, F.
/// </summary>
public enum Position { G, SW, D, DM, M, AM, F };
