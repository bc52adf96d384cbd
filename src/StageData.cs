/*
 * Holds a stage's boss and monster id pools, name, background index and the gesture shape tied to
 * it.
 */
using System.Collections.Generic;

public class StageData
{
    public int Id { get; set; }

    public List<int> BossIds { get; set; }

    public List<int> MonsterPool { get; set; }

    public string StageName{ get; set; }

    public int BackgroundIndex{ get; set; }

    /// <summary>
    /// Write-only. An unknown or null symbol name gives GestureShape.None, and ShapePattern can
    /// also be set directly.
    /// </summary>
    public string Symbol{
        set{
            try
            {
                ShapePattern = (GestureShape)System.Enum.Parse(typeof(GestureShape), value, true);
            }
            catch (System.ArgumentException)
            {
                ShapePattern = GestureShape.None;
            }
        }
    }

    public GestureShape ShapePattern { get; set; }
}
