using UnityEngine;
using System;
using System.Collections.Generic;
using CalviNor;

/// <summary>
/// The data class for shape pattern.
/// </summary>
public class Shape
{
    protected List<int> cyclePattern;

    public int Id               { get ;  set ; }
    public string Type
    {
        set
        {
            try
            {
                ShapePattern = (GestureShape)System.Enum.Parse(typeof(GestureShape),
                                                                value,
                                                                true);
            }
            catch (System.ArgumentException)
            {
                Debug.Log(value + "is not presetted shape pattern");
                ShapePattern = GestureShape.None;
            }
        }
    }
    public GestureShape ShapePattern { get; set; }
    public int PointCount       { get ; set ; }
    public List<int> Pattern    { get ; set ; }
    /// <summary>
    /// Built once on first access: the pattern followed by all but its last entry, so rotations can
    /// be read as plain slices.
    /// </summary>
    public List<int> CyclePattern
    {
        get
        {
            if(cyclePattern == null)
            {
                cyclePattern = new List<int>(Pattern);
                // For a pattern of 1,2,3 the cycle pattern is 1,2,3,1,2.
                cyclePattern.AddRange(Pattern.GetRange(0, Pattern.Count - 1));
            }
            return cyclePattern;
        }
    }
    public bool Closure         { get ; set ; }
}

/// <summary>
/// This script is used to attach reference on gameobject to enable it to be assigned by designers through inspector directly.
/// Note, Unity may see reference field incorrectly set null, if the init time of that Component greater than Awake or Start.
/// 
/// When component init event is sensitive with reference, recommend to invoke event from outside script
/// or store reference in static object instead of component.
/// </summary>
public class ObjectReference : MonoBehaviour
{
}
