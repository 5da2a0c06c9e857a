/*
 * Enumerates the game states idle, playing, pause and gameover; no transitions between them are
 * defined here.
 */
namespace PelsaDex.JumpyTetris
{
    public enum GameStatus { idle,playing,pause,gameover}
}
