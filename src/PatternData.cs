/*
 * Holds one pattern table row: its Id, the GestureShape parsed from the Type text, and the effect
 * image, UI image, rotation angle and animator name tied to that shape.
 */
using CalviNor;

/// <summary>
/// The pattern table data structure. GestureShape is defined in enum GestureShape.
/// </summary>
public class PatternData
{
    public int Id                               { get ; set ; }
    public string Type
    {
        set
        {
            try
            {
                // Case-insensitive parse; a null or unknown Type is logged and becomes
                // GestureShape.None.
                ShapePattern = (GestureShape)System.Enum.Parse(typeof(GestureShape),
                                                                value,
                                                                true);
            }
            catch(System.ArgumentException)
            {
                Debug.Log(value + "is not presetted shape pattern");
                ShapePattern = GestureShape.None;
            }
        }
        
    }
    public GestureShape ShapePattern            { get ; set ; }
    public string EffectImage                   { get ; set ; }
    public string UIImage                       { get ; set ; }
    public float RotateAngle                    { get ; set ; }
    public string CNYAnimator                   { get ; set ; }
} 
