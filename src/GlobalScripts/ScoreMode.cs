/// <summary>
/// Two scoring modes: STARS and HARDCORE.
/// </summary>
public enum ScoreMode {STARS, HARDCORE}
