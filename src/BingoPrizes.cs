/*
 * Pairs a prize pool list with a cached prizes list so both can be written out as JSON through
 * Newtonsoft.
 */
using UnityEngine;
using Newtonsoft.Json;
using System.Collections.Generic;

/// <summary> Json Serializable Wrapper
/// 
/// </summary>
public class BingoPrizes
{
	/// <summary>
	/// Leaves both lists null until assigned.
	/// </summary>
	public BingoPrizes()
	{

	}

	public BingoPrizes(List<int> prizes)
	{
		PrizePool = prizes;
		CachedPrizes = new List<int>();
	}

	public List<int> PrizePool { get; set; }

	public List<int> CachedPrizes {get;set;}
	#region Json

	public override string ToString()
	{
		return ToJson();
	}

	public string ToJson()
	{
		return JsonConvert.SerializeObject(this);
	}

	#endregion
}
