/// <summary>
/// The phases a touch can be in as Unity names them, plus Null.
/// </summary>
public enum ProxyTouchPhase {Began, Moved, Stationary, Ended, Canceled, Null}
