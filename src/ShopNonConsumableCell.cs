/*
 * Adds nothing to ShopCell and inherits all of its display and purchase behavior under its own
 * type.
 */
using UnityEngine;
using UnityEngine.UI;
using CalviNor;

public class ShopNonConsumableCell : ShopCell
{
}
