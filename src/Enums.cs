/// <summary>
/// Stato della finestra di un menu o di una vista: Active mentre e' visibile e riceve l'input
/// </summary>
public enum eMenuWindowState
{
    Active = 0,
    Hidden
}

public enum eGameState
{
    MENU,
    PLAYING,
    WIN,
    LOSE
}

public enum eAereoState
{
    LANCIOPRONTO,
    RUNNING,
    LANDED,
    CRASHED
}

public enum eGearState
{
    UP,
    DOWN,
    GOINGDOWN,
    GOINGUP
}

/// <summary>
/// Ali guadagnate alla fine del livello; None mostra LevelCompleteText
/// </summary>
public enum eMedalMode
{
    None,
    Silver,
    Gold,
    CarrierLandingDriven
}

public enum eGUIButtonHAlignment
{
    LEFT,
    RIGHT
}
