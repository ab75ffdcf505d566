/*
 * Shared enums for game state, touch swipe direction, player and boss arrow inputs with a None
 * value, and three item kinds.
 */
using UnityEngine;

public enum GameState
{
    Play,
    Pause,
    GameOver,
    NextLevel
}

public enum DirectionTouch
{
    Left,
    Right,
    Up,
    Down
}

public enum Arrow
{
    Up,
    Left,
    Down,
    Right,
    None
}

public enum ArrowBoss
{
    Up,
    Left,
    Down,
    Right,
    None
}

public enum items
{
    Bullet,
    Mang,
    MayBay
}
