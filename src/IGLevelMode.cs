/// <summary>
/// 地图数据
/// </summary>
public class IGLevelMode
{
}
