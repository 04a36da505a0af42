/// <summary>
/// Three ways the game is played: IOS, IOS_LITE or APP.
/// </summary>
public enum GamePlayType {IOS, IOS_LITE, APP}
