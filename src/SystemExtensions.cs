/*
 * Extension helpers used across the game, gathered in one static class. The number overloads all
 * lead to the three-argument ToDecimalDisplay, which picks a suffix from UnitTerms. The time
 * formatters split a count of seconds into days, hours, minutes and seconds. Shuttle,
 * GetRandomValue and PopRandomValue all draw from one shared static System.Random. Delayed
 * callbacks go through InvokeDelay, which attaches a one-shot component to a GameObject. The
 * remaining helpers set renderer sorting, copy and place UI objects, and read or write single bits
 * in int and long values.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using CalviNor;

public static class SystemExtensions
{
    /// <summary>
    /// Created once when the class is first used, so every shuffle and pick continues the same
    /// random sequence.
    /// </summary>
    static System.Random random = new System.Random();
    /// <summary>
    /// One suffix per power of a thousand: index 0 is thousands, index 1 millions, and so on. Past
    /// the last entry, ToDecimalDisplay falls back to exponent notation.
    /// </summary>
    public static readonly string[] UnitTerms = new string[]
    {
           "K", "M", "B", "T", "aa", "bb", "cc", "dd", "ee", "ff", "gg", "hh", "ii", "jj", "kk", "ll", "mm", "nn", "oo", "pp", "qq", "rr", "ss", "tt", "uu", "vv", "ww", "xx", "yy", "zz"
    };

    /// <summary>
    /// Invokes the specified actions.
    /// </summary>
    /// <param name="x">The Action.</param>
    /// <param name="args">The arguments.</param>
    public static void SafeInvoke(this Delegate x, params object[] args)
    {
        // A null delegate has nothing to call, so the method returns quietly.
        if (x != null)
        {
            // Each subscriber runs on its own, so an exception from one is logged and the rest
            // still run.
            foreach (var delegateItem in x.GetInvocationList())
            {
                try
                {
                    delegateItem.DynamicInvoke(args);
                }
                catch (Exception e)
                {
                    Debug.Log("Event: " + e.Message);
                }
            }
        }
    }

    public static void MassVoidInvoke(this object[] instances, Type type, string method, params object[] parameters)
    {
        // One try covers the whole loop, so the first failing call stops the instances after it
        // and only its message is logged.
        try
        {
            // The method name is looked up once among the type's public methods, and every
            // instance then shares that MethodInfo.
            MethodInfo methodInfo = type.GetMethod(method);
            for (int i = 0; i < instances.Length; i++)
            {
                methodInfo.Invoke(instances[i], parameters);
            }
        }
        catch (Exception e)
        {
            Debug.Log("Event: " + e.Message);
        }
    }

    /// <summary>
    /// Invokes an array of objects
    /// </summary>
    /// <returns>The value they Return</returns>
    public static object[] MassInvoke(this object[] instances, Type type, string method, params object[] parameters)
    {
        // On any failure, the partial results are discarded and null is returned, so callers must
        // check for null.
        try
        {
            MethodInfo methodInfo = type.GetMethod(method);
            // results[i] holds the return value for instances[i], and a void method yields null
            // there.
            object[] results = new object[instances.Length];
            for (int i = 0; i < instances.Length; i++)
            {
                results[i] = methodInfo.Invoke(instances[i], parameters);
            }
            return results;
        }
        catch(Exception e)
        {
            Debug.Log("Event: " + e.Message);
            return null;
        }
    }


    /// <summary>
    /// Converts to a decimal display format. (IMPORTANT NOTE : The default numbering setting and numbering in code has a little different)
    /// </summary>
    /// <param name="number">The number.</param>
    /// <returns></returns>
    public static string ToDecimalDisplay(this long number)
    {
        // Both integer overloads widen to double and keep two decimal digits.
        return  ToDecimalDisplay((double)number);
    }

    public static string ToDecimalDisplay(this int number)
    {
        return ToDecimalDisplay((double)number);
    }

    public static string ToDecimalDisplay(this double number)
    {
        string unitString;
        // The suffix is appended straight after the number, so 12000 gives "12.00K".
        return ToDecimalDisplay(number, 2, out unitString) + unitString;
    }

    public static string ToDecimalDisplay(this double number, int digit)
    {
        string unitString;
        return ToDecimalDisplay(number, digit, out unitString) + unitString;
    }

    public static string ToDecimalDisplay(this double number, int digit, out string unitString)
    {
        try
        {
            // Values below 1000, negatives included, show as the floored whole number with no
            // suffix, so 999.9 gives "999".
            if(number < 1000)
            {
                unitString = string.Empty;
                return Math.Floor(number).ToString();
            }
            
            // maxPower is the digit count of the integer part: for 12000, Log10 is about 4.08, so
            // maxPower is 5.
            int maxPower = (int)Math.Log10(number) + 1;

            // unitCounting is the suffix index and offset is the number of digits kept before the
            // point: for 12000, (5-1)/3-1 = 0 selects "K" and (5-1)%3+1 = 2 keeps two digits.
            int unitCounting = (maxPower - 1) / 3 - 1;
            int offset = (maxPower - 1) % 3 + 1;

            if (unitCounting < UnitTerms.Length)
            {
                unitString = UnitTerms[unitCounting];
                // Dividing by 10^(maxPower - offset) leaves offset digits before the point, so
                // 12000 / 10^3 = 12, which is then rounded to digit places.
                string decimalString = Math.Round(number / Math.Pow(10, maxPower - offset), digit).ToString();
                // A whole result has no point, so one is added before padding, turning 12 into
                // "12.".
                if(!decimalString.Contains("."))
                {
                    decimalString += ".";
                }
                // The total width is offset digits, the point and digit decimals, so "12." padded
                // to 2+2+1 = 5 characters gives "12.00".
                return decimalString.PadRight(digit + offset + 1, '0');
            }


            // Beyond all 30 suffixes (93 or more digits), the value is shown in exponent notation
            // with digit decimals and no suffix.
            unitString = string.Empty;
            //More than zz value
            return Math.Round(number, digit).ToString("E" + digit);

        }
        catch(Exception)
        {
            unitString = string.Empty;

            // Any exception during formatting returns the text that Localization.Get gives for
            // "txt_max", with an empty suffix.
            return Localization.Get("txt_max");
        }
    }

    public static string ToPercentage(this float number)
    {
        // A fraction is scaled to percent and rounded to a whole number, so 0.256 gives "26%".
        return Mathf.RoundToInt(number * 100f) + "%";
    }

    /// <summary>
    /// Times the format.
    /// </summary>
    /// <returns>The format.</returns>
    /// <param name="time">in seconds</param>
    public static string ToTimeFormat(this float time)
    {
        // The cast drops the fraction, so 59.9 seconds shows as "00:59".
        return ToTimeFormat((int)time);
    }

    public static string ToTimeFormat(this int time)
    {
        // Above an hour the hours field appears, so 3725 gives "01:02:05". Otherwise only minutes
        // and seconds show, so 125 gives "02:05".
        if (time > 3600)
        {
            //Show as hour mins : secs
            return string.Format("{0:00}:{1:00}:{2:00}", time / 3600, (time % 3600) / 60, time % 60);
        }
        else
        {
            //Show as mins : secs
            return string.Format("{0:00}:{1:00}", time / 60, time % 60);
        }
    }

    public static string ToPlayTimeFormat(this int timeinSeconds)
    {
        // Seconds are dropped in both forms: 90061 is more than a day and gives "1d 1h 1m", while
        // 3700 gives "1h 1m".
        if (timeinSeconds > 86400)
        {
            //Show as d : h : m
            return string.Format("{0}d {1}h {2}m", timeinSeconds / 86400, (timeinSeconds % 86400) / 3600, ((timeinSeconds % 86400) % 3600) / 60);
        }
        else
        {
            //Show as h : m
            return string.Format("{0}h {1}m", timeinSeconds / 3600, (timeinSeconds % 3600) / 60);
        }
    }

    public static string ToCountdownFormat(this int timeInSeconds)
    {
        // For example, 90061 gives "1d 01:01:01". Below a day, 3725 gives "01:02:05", with hours
        // zero-padded to two digits.
        if (timeInSeconds > 86400)
        {
            //Show as d : h : mins : secs
            return string.Format("{0}d {1:00}:{2:00}:{3:00}", timeInSeconds / 86400, (timeInSeconds % 86400) / 3600, ((timeInSeconds % 86400) % 3600) / 60, ((timeInSeconds % 86400) % 3600) % 60);
        }
        else
        {
            //Show as hour : mins : secs
            return string.Format("{0:00}:{1:00}:{2:00}", (timeInSeconds / 3600), ((timeInSeconds % 3600) / 60), ((timeInSeconds % 3600) % 60));
        }
    }

    public static string ToCountdownSimpleFormat(this int timeInSeconds)
    {
        // Past a day only days and hours remain, so 90061 gives "1d 1h". Shorter times are shown
        // as in ToCountdownFormat.
        if (timeInSeconds > 86400)
        {
            //Show as d : h
            return string.Format("{0}d {1}h", timeInSeconds / 86400, (timeInSeconds % 86400) / 3600);
        }
        else
        {
            //Show as hour : mins : secs
            return string.Format("{0:00}:{1:00}:{2:00}", (timeInSeconds / 3600), ((timeInSeconds % 3600) / 60), ((timeInSeconds % 3600) % 60));
        }
    }

    /// <summary>
    /// Converts to int.
    /// </summary>
    /// <returns>The int.</returns>
    /// <param name="self">Self.</param>
    public static int ToInt(this bool self)
    {
        return self ? 1 : 0;
    }

    /// <summary>
    /// Converts to bool. from either 1 or 0
    /// </summary>
    /// <returns>The bool.</returns>
    /// <param name="self">Self.</param>
    public static bool ToBool(this int self)
    {
        // Only 0 and 1 are mapped directly. Any other value is logged and read as false, so 2
        // gives false.
        if(self == 1)
            return true;
        else if(self == 0)
            return false;
        else
        {
            Debug.Log("int.ToBool() : int not equal 1 or 0 !");
            return false;
        }
    }

    /// <summary>
    /// The safer way to invoke a delayed okay : )
    /// </summary>
    /// <returns>The delegate.</returns>
    /// <param name="self">Self.</param>
    /// <param name="action">Action.</param>
    /// <param name="delay">Delay.</param>
    public static void InvokeDelegate(this MonoBehaviour self, UnityAction action, float delay)
    {
        // The callback is bound to self's GameObject through an added InvokeDelay component, so it
        // does not run if that object is destroyed before the delay ends.
        InvokeDelay.Invoke(self.gameObject, action, delay);
    }

    public static void Invoke(this MonoBehaviour[] self, string function, float delay = 0)
    {
        for (int i = 0; i < self.Length; i++)
        {
            // Calls MonoBehaviour.Invoke on every element, so each one needs a method with that
            // name, which Unity looks up at call time.
            self[i].Invoke(function, delay);
        }
    }

    //Tool for shuttling List !
    //Usage : removedList.Shuttle();
    public static void Shuttle<T>(this IList<T> list)
    {
        // This is a Fisher–Yates shuffle done in place. Walking n down from the end, each slot
        // swaps with a random index from 0 to n inclusive, so every order is equally likely.
        int n = list.Count;
        while (n > 1)
        {
            n--;
            int k = random.Next(n + 1);
            T value = list[k];
            list[k] = list[n];
            list[n] = value;
        }
    }

    /// <summary>
    /// Gets a random value from an IList 
    /// </summary>
    public static T GetRandomValue<T>(this IList<T> list)
    {
        // Next(Count) gives 0 to Count-1. An empty list makes Next(0) return 0, and list[0] then
        // throws.
        int randKey = random.Next(list.Count);

        return list[randKey];
    }

    /// <summary>
    /// Random pop a value from an IList, list will copies its value prying its corresponding address
    ///  -- call : list.PopRandomValue();
    /// </summary>
    public static T PopRandomValue<T>(this IList<T> list)
    {
        // Null or empty input throws instead of returning a default value.
        if (list == null || list.Count == 0)
        {
            throw new Exception("List is null or Count is equal to zero");
        }

        int listCount = list.Count;

        //Exception handing 
        //If the list count is only one, we don't have to random pick 
        if (listCount == 1)
        {
            // A single item is taken directly and the list is cleared, skipping the random draw.
            T value = list[0];
            list.Clear();
            return value;
        }

        int randKey = random.Next(list.Count);

        T item = list[randKey];
        // RemoveAt shifts later items down, so the list shrinks by one and its other items keep
        // their order.
        list.RemoveAt(randKey);
        return item;
    }

    /// <summary>
    /// Reverse all elements in the list (Different from given list.Reverse(), it won't affect all elements in original list)
    /// </summary>
    /// <typeparam name="T">Any item type</typeparam>
    /// <param name="list">List that contains any element types</param>
    /// <returns>Inversed list</returns>
    public static List<T> InverseList<T>(this List<T> list)
    {
        // Builds a new list, so the original order is untouched. The items themselves are shared,
        // not copied.
        var inverseList = new List<T>();
        for(int i = list.Count - 1; i >= 0; i --)
        {
            inverseList.Add(list[i]);
        }
        return inverseList;
    }

    /// <summary>
    /// Convert Dictionary<string, var> into Dictionary<int, var> !
    /// </summary>
    public static Dictionary<int, T> ConvertKey<T>(this Dictionary<string, T> dic)
    {
        // Every key must parse as an int, so "x" throws FormatException. Keys such as "1" and "01"
        // parse to the same int, so ToDictionary throws on the duplicate.
        return dic.ToDictionary(item => int.Parse(item.Key), item => item.Value);
    }

    public static void SetSortingLayerWithOrder(this GameObject gameObject, string layer, int order, bool includeChild)
    {
        if (includeChild)
        {
            // Passing true also reaches inactive children, and the object's own renderer is part
            // of the array.
            Renderer[] rs = gameObject.GetComponentsInChildren<Renderer>(true);
            foreach (var r in rs)
            {
                r.sortingLayerName = layer;
                r.sortingOrder = order;
            }
        }
        else
        {
            // Without includeChild only the object's own renderer changes, and an object without
            // one is left alone.
            Renderer r = gameObject.GetComponent<Renderer>();
            if (r != null)
            {
                r.sortingLayerName = layer;
                r.sortingOrder = order;
            }
        }
    }

    public static void SetSortingOrderRecursively(this GameObject gameObject, int order)
    {
        // Unlike SetSortingLayerWithOrder, inactive children are skipped here, since no
        // includeInactive flag is passed.
        Renderer[] rs = gameObject.GetComponentsInChildren<Renderer>();
        foreach (var r in rs)
        {
            r.sortingOrder = order;
        }
    }

    /// <summary>
    /// The copy for Instantiate
    /// </summary>
    /// <param name="prefab">Prefab.</param>
    public static GameObject ToInstantiate(this GameObject prefab)
    {
        // The copy starts at the world origin with no rotation.
        GameObject g = UnityEngine.Object.Instantiate(prefab, Vector3.zero, Quaternion.identity) as GameObject;
        return g;
    }

    /// <summary>
    /// The copy for Instantiate with parent
    /// </summary>
    /// <param name="prefab">Prefab.</param>
    /// <param name="parent">Parent.</param>
    public static GameObject ToInstantiate(this GameObject prefab, Transform parent)
    {
        GameObject g = prefab.ToInstantiate();
        var trans = g.transform;
        // SetParent keeps the world position, and the scale is then reset to one in the parent's
        // space.
        trans.SetParent(parent);
        trans.localScale = Vector3.one;
        return g;
    }

    public static GameObject ToInstantiateForUI(this GameObject prefab, Transform parent, bool fullScreen)
    {
        GameObject g = prefab.ToInstantiate();
        // The cast gives null for a non-UI object, which is then returned with no parent and no
        // layout changes.
        RectTransform trans = g.transform as RectTransform;
        if (trans)
        {
            trans.SetParent(parent);
                // Anchors at the parent's corners with zero offsets stretch the copy to fill the
                // parent's rect.
                trans.anchorMax = Vector2.one;
                trans.anchorMin = Vector2.zero;
                trans.offsetMax = Vector2.zero;
                trans.offsetMin = Vector2.zero;
            trans.localScale = Vector3.one;
        }
        return g;
    }

    /// <summary>
    /// Replacement for transform.GetComponent<RectTransform>();
    /// </summary>
    public static RectTransform rectTransform(this GameObject self)
    {
        return self.GetComponent<RectTransform>();
    }

    /// <summary>
    /// Set active the gameobject array.
    /// <param name="array">Array.</param>
    /// <param name="value">If set to <c>true</c> value.</param>
    /// </summary>
    /// 
    public static void SetActive(this GameObject[] array, bool value)
    {
        for (int i = 0; i < array.Length; i++)
        {
            // Objects already in the wanted state are skipped, so SetActive is only called on a
            // change.
            if (array[i].activeSelf != value)
                array[i].SetActive(value);
        }
    }

    
    /// <summary>
    /// Activates the first activeCount elements of the array and deactivates the rest.
    /// <param name="array">Array.</param>
    /// <param name="activeCount">Number of elements to activate.</param>
    /// </summary>
    public static void SetActive(this GameObject[] array, int activeCount)
    {
        for (int i = 0; i < array.Length; i++)
        {
            // For example, with five objects and activeCount 2, indices 0 and 1 turn on and 2 to 4
            // turn off. A count of 0 or less turns all of them off.
            array[i].SetActive((i < activeCount));
        }
    }



    public static Button CopyButton(this GameObject refButton,Transform parent, bool withAction)
    {
        var newButton = refButton.ToInstantiate(parent);
        var button = newButton.GetComponent<Button>();
        // With withAction, clicking the copy invokes the original button's onClick, so it fires
        // whatever listeners the original holds at click time.
        if(withAction)
            button.onClick.AddListener(refButton.GetComponent<Button>().onClick.Invoke);
        // The copy takes the original's world position and moves last among its siblings so it
        // draws above them. Its transform must be a RectTransform for the cast to succeed.
        newButton.transform.position = refButton.transform.position;
        (newButton.transform as RectTransform).SetAsLastSibling();
        return button;
    }

    public static GameObject CopyObject(this GameObject refButton, Transform parent)
    {
        var newButton = refButton.ToInstantiate(parent);
        // Same placement as CopyButton, with no click forwarding and no Button required.
        newButton.transform.position = refButton.transform.position;
        (newButton.transform as RectTransform).SetAsLastSibling();
        return newButton;
    }


    public static RectTransform ToRectTransform(this Transform transform)
    {
        // A non-UI transform throws InvalidCastException instead of returning null.
        RectTransform rectTransform = transform as RectTransform;
        if (rectTransform != null)
        {
            return rectTransform;
        }
        else
        {
            throw new InvalidCastException();
        }
    }


    /// <summary>
    /// Returns anchoredPosition3D if it is RectTransform and returns localPosition if it is just Transform 
    /// </summary>
    /// <param name="self"></param>
    /// <returns></returns>
    public static Vector3 CorrectPosition(this Transform self)
    {
        // UI and non-UI objects are read in their usual space, and SetCorrectPosition writes the
        // same space, so a value read here can be written back unchanged.
        RectTransform r = self as RectTransform;
        if (r != null)
        {
            return r.anchoredPosition3D;
        }
        else
        {
            return self.localPosition;
        }
    }

    /// <summary>
    /// Sets anchoredPosition3D if it is RectTransform and sets localPosition if it is just Transform 
    /// </summary>
    /// <param name="self"></param>
    /// <param name="pos"></param>
    public static void SetCorrectPosition(this Transform self, Vector3 pos)
    {
        RectTransform r = self as RectTransform;
        if (r != null)
        {
            r.anchoredPosition3D = pos;
        }
        else
        {
            self.localPosition = pos;
        }
    }

    public static Transform FindRecursively(this Transform self, string name)
    {
        // The search is depth first: each child is compared by name before its own descendants,
        // then the next sibling is tried. self itself is never compared, and null means no match.
        foreach (Transform t in self)
        {
            if (t.name == name)
            {
                return t;
            }

            Transform result = t.FindRecursively(name);
            if (result != null)
            {
                return result;
            }
        }
        return null;
    }

    public static void SetParentAndKeepScale(this Transform self, Transform parent)
    {
        // The world scale is read before reparenting.
        Vector3 selfLossyScale = self.lossyScale;
        Vector3 parentLossyScale = parent.lossyScale;

        //The actual scale of the parent, 
        //Because the lossyScale of the parent is the scale from the parent's root container
        Vector3 parentActualLossyScale = new Vector3(parentLossyScale.x / parent.root.lossyScale.x,
                                                parentLossyScale.y / parent.root.lossyScale.y,
                                                parentLossyScale.z / parent.root.lossyScale.z);

        // The parent's scale is first divided, per axis, by its root's scale. The new local scale
        // is self's earlier world scale divided by that result: self at 2 and parent at 4 under a
        // root at 2 gives a local scale of 2/2 = 1. A zero axis gives infinite or NaN values.
        self.SetParent(parent);

        //Therefore the selfLossyScale should substract 
        self.localScale = new Vector3(selfLossyScale.x / parentActualLossyScale.x,
                                        selfLossyScale.y / parentActualLossyScale.y,
                                        selfLossyScale.z / parentActualLossyScale.z);
    }

    public static void SetPositionWithDirection(this Transform targetObject, Vector3 origin, Vector3 target, float angleCorrection)
    {
        // Only the z rotation is set, to the result of CalculateAngle plus angleCorrection, and
        // then the object is moved onto target.
        targetObject.eulerAngles = new Vector3(0, 0, Calculation.CalculateAngle(origin, target) + angleCorrection);
        targetObject.position = target;
    }

    public static void SetOpacity(this Image self, float alpha)
    {
        // Keeps red, green and blue, and replaces only alpha.
        self.color = new Color(self.color.r, self.color.g, self.color.b, alpha);
    }

    /// <summary>
    /// Sorting layer in Unity 5.6
    /// </summary>
    public static void SetLayer(this Renderer renderer, string layerName)
    {
        // When NameToID returns 0, the renderer's sorting layer is left unchanged.
        int layerID = SortingLayer.NameToID(layerName);
        if (layerID != 0)
        {
            renderer.sortingLayerID = layerID;
        }
    }

    /// <summary>
    /// Sorting layer in GameObject
    /// </summary>
    public static void SetGameObjectLayer(this GameObject go, string layerName, bool includeChild)
    {
        Renderer renderer = go.GetComponent<Renderer>();
        if (renderer != null)
        {
            renderer.SetLayer(layerName);
        }
        // Handle all the children
        if (includeChild)
        {
            // GetComponentsInChildren also returns the object's own renderer and skips inactive
            // children.
            Renderer[] renderers = go.GetComponentsInChildren<Renderer>();
            for (int i = 0; i < renderers.Length; i++)
            {
                renderers[i].SetLayer(layerName);
            }
        }
    }

    public static void SetStatus(this StatusSetter[] objects ,ButtonStatus status)
    {
        for(int i = 0; i < objects.Length; i++)
        {
            objects[i].SetStatus(status);
        }
    }

    public static void SetUIActive(this StatusSetter[] objects, bool isOn)
    {
        for(int i = 0; i< objects.Length; i++)
        {
            objects[i].SetUIActive(isOn);
        }
    }

    public static float Round(this float value, int digit = 2)
    {
        // For example, 3.14159 with digit 2 scales to 314.159, rounds to 314 and divides back to
        // 3.14.
        float pow = Mathf.Pow(10, digit);
        return Mathf.RoundToInt(value * pow) / pow;
    }

    /// <summary>
    /// Check the birthday is pass the target age story which defined in standard media reference COPPA.
    /// </summary>
    /// <param name="birthday">DateTime got from your platform SDK</param>
    /// <param name="targetAge">typical COPPA reference age is 13</param>
    /// <returns></returns>
    public static bool ValidateDateByStandardCOPPA(this DateTime birthday, int targetAge = 13)
    {
        // Age starts one year short and gets the year back once this year's month and day reach
        // the birthday. A birthday on today's month and day 13 years ago counts as 13, while one a
        // day later in the calendar counts as 12.
        int age = DateTime.Today.Year - birthday.Year - 1;

        if (DateTime.Today.Month > birthday.Month || (DateTime.Today.Month == birthday.Month && DateTime.Today.Day >= birthday.Day))
            age++;

        return age >= targetAge;
    }

    public static int SetRange(this int number, int min, int max)
    {
        // Clamps to the range from min to max. If min exceeds max, min wins, since Max is applied
        // last.
        return Mathf.Max(min, Mathf.Min(number, max));
    }


    /// <summary>
    /// Unity docs : ScreenToWorldPoint
    ///  Note that the result will be on the z = 0 plane, because a 2D coordinate has no depth information.
    /// </summary>
    /// <param name="mousePosition"></param>
    /// <returns></returns>
    public static Vector3 ScreenToWorldPoint(this Vector3 mousePosition)
    {
        // Uses Camera.main, so a camera tagged MainCamera must exist. The input z sets the depth
        // from that camera before z is set to 0.
        Vector3 worldPointPosition = Camera.main.ScreenToWorldPoint(mousePosition);
        worldPointPosition.z = 0;
        return worldPointPosition;
    }

    public static bool GetArrayValue(this int bitArray, int index)
    {
        if(index >= 32)
        {
            throw new IndexOutOfRangeException("Array index is out of range. Input index " + index + ".");
        }
        // Bits count from 0 at the least significant end, so index 2 of 5 (binary 101) is true.
        return ((bitArray >> index) & 1) == 1;
    }

    public static int SetArrayValue(this int bitArray, int index, bool value)
    {
        if (index >= 32)
        {
            throw new IndexOutOfRangeException("Array index is out of range. Input index " + index + ".");
        }
        if(value)
        {
            // Only the local copy changes, so the caller must store the returned value. For
            // example, 5 with index 1 set to true gives 7.
            return bitArray |= (1<<index);
        }
        else
        {
            return bitArray &= ~(1<<index);
        }
    }

    public static bool GetArrayValue(this long bitArray, int index)
    {
        if (index >= 64)
        {
            throw new IndexOutOfRangeException("Array index is out of range. Input index " + index + ".");
        }

        return ((bitArray >> index) & 1) == 1;
    }

    public static long SetArrayValue(this long bitArray, int index, bool value)
    {
        if (index >= 64)
        {
            throw new IndexOutOfRangeException("Array index is out of range. Input index " + index + ".");
        }
        if (value)
        {
            // Shifting 1L keeps the shift in 64 bits, so indices 32 to 63 reach the upper half.
            return bitArray |= (1L << index);
        }
        else
        {
            return bitArray &= ~(1L << index);
        }

    }
}
