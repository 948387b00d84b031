/// <summary>
/// Three penalty states: none, waiting to shoot, waiting after the shot.
/// </summary>
public enum PenaltyProcess { NONE, WAITING_TO_SHOOT, WAITING_AFTER_SHOOT };
