/*
 * UnityEvent with one object argument, made a concrete serializable type so it can be stored and
 * edited in the inspector.
 */
using System;
using UnityEngine;
using UnityEngine.Events;

[Serializable]
public class ListenEvent : UnityEvent<System.Object>
{
}
