/// <summary>
/// Global-namespace enums for purchase states, music playback, repeat and shuffle modes, editor
/// notifications and gravity; ISN_SoomlaEvent starts at 1, so its default 0 names no member.
/// </summary>
public enum ISN_SoomlaEvent
{
    STARTED = 1,
    FINISHED = 2,
    CANCELLED = 3,
    FAILED = 4
}

public enum InAppPurchaseState
{
    Purchased = 0,
    Failed = 1,
    Deferred = 2,
    Restored = 3
}

public enum MP_MusicPlaybackState
{
    Stopped = 0,
    Playing = 1,
    Paused = 2,
    MPMInterrupted = 3,
    SeekingForward = 4,
    SeekingBackward = 5
}

/// <summary>
/// Default is 0 and None is 1, so None is a real mode here, not the unset value;
/// MP_MusicShuffleMode's Off follows the same pattern.
/// </summary>
public enum MP_MusicRepeatMode
{
    Default = 0,
    None = 1,
    One = 2,
    All = 3
}

public enum MP_MusicShuffleMode
{
    Default = 0,
    Off = 1,
    Songs = 2,
    Albums = 3
}

public enum SA_EditorNotificationType
{
    Message = 0,
    Achievement = 1,
    Leaderboards = 2,
    Error = 3
}

public enum iAdGravity
{
    TOP = 0,
    BOTTOM = 1
}
