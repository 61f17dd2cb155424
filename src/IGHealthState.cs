/// <summary>
/// 敌车健康状态: a car starts at full health, so its first hit below 25 changes the sprite.
/// </summary>
public enum IGHealthState
{
    health,
    subhealth,
    injured
}
