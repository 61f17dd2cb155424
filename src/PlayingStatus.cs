/// <summary>
/// 游戏进行状态
/// </summary>
public enum PlayingStatus
{
    normal,
    playing,
    gameOver
}
