/// <summary>
/// Gameplay state with one value so far, INTRO.
/// </summary>
public enum GamePlayState {INTRO}
