/// <summary>
/// A side of the arena.
/// </summary>
public enum Dir
{
    top,
    bot,
    left,
    right
}
