/*
 * One hint row: its numeric id and hint text.
 */
using UnityEngine;
/// <summary>
/// 游戏提示配置
/// </summary>
public sealed class GameHintConfig
{
    public GameHintConfig() { }
    public int id { get; set; }
    public string hint { get; set; }
}
