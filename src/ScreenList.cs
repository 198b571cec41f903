/// <summary>
/// Holds screen-name strings that match the child names passed to ScreenManager.SetActive and
/// stored in CurrentScreen, such as "HudPanel" and "GamePlay".
/// </summary>
public class ScreenList {
  public const string LOADING_PANEL = "LoadingPanel";
  public const string GAMEPLAY = "GamePlay";

  public const string HUD_PANEL = "HudPanel";
}
