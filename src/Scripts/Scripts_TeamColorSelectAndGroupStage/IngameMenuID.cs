/// <summary>
/// Three in-game menu ids: MenuNull, MenuFinalResult and MenuQuit.
/// </summary>
public enum IngameMenuID { MenuNull, MenuFinalResult, MenuQuit };
