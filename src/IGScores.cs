/// <summary>
/// 玩家的分数
/// </summary>
public class IGScores
{
}
