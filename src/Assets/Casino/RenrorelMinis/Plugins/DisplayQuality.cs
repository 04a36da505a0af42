/// <summary>
/// Three quality tiers, which QualityController picks by screen size.
/// </summary>
public enum DisplayQuality {LOW, MEDIUM, HIGH}
