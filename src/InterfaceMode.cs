/// <summary>
/// Names the interface screens or states; None stands for no mode.
/// </summary>
public enum InterfaceMode { None, MainMenu, Settings, LevelSelect, MultiplayerSelect, Lobby, Game, GameMenu, Win, Loose } ;
