/// <summary>
/// Two display values: ZONE and MENU.
/// </summary>
public enum DISPLAY {ZONE, MENU}
