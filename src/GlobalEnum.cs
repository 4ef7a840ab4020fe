/// <summary>
/// Declares plain enumerations shared across the game; no member sets an explicit value, so each
/// counts from zero.
/// </summary>
public enum SpikeDir
{
    Left,
    Right
}

public enum AchType
{
    None,
    SingleScore,
    GamePlayNum,
    SkinGetNum
    
}

public enum AchState
{
    NoOver,
    NoGeted,
    Getted
}

public enum SkinState
{
    NoGet,
    Geted
}

public enum SkinGetType
{
    Money,
    GameNum,
    Achieve
}

public enum GameType
{
    One,
    Two
}
