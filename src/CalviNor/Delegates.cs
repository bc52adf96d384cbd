/*
 * Callback shapes for namespace CalviNor: void methods taking nothing, one value or two, a polled
 * true-or-false condition, and date and time hooks. MethodVoid is the type of
 * Localization.LocalizeUpdate, which the labels listen on.
 */
using System;
using UnityEngine;

namespace CalviNor
{
    public delegate void MethodVoid();
    public delegate void MethodInt(int value);
    public delegate void MethodIntInt(int first, int second);
    public delegate void MethodLong(long value);
    public delegate void MethodDouble(double value);
    public delegate void MethodFloatFloat(float first, float second);
    public delegate void MethodVector(Vector3 position);
    public delegate void MethodBool(bool value);

    /// <summary>
    /// Polled by PopupManager's loading popup until it returns true.
    /// </summary>
    public delegate bool ConditionResult();

    public delegate void NewDay(DateTime date);
    public delegate void ServerTimeUpdate(int seconds);
    public delegate void TimeUpdate(float deltaTime);
    public delegate void TimeUpdateVoid();
}
