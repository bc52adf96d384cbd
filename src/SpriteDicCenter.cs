/*
 * Caches SpriteReference components loaded from Resources under ImageDic/ by name, loading each
 * one on its first request.
 */
using UnityEngine;
using System.Collections.Generic;

public class SpriteDicCenter : CalviNor.Singleton<SpriteDicCenter>
{
	public const string SpriteDicPath = "ImageDic/";
	public Dictionary<string, SpriteReference> SpriteDicMapping = new Dictionary<string, SpriteReference> ();

	public SpriteReference GetSpriteDic(string dicName)
	{
		SpriteReference spriteDic;
		if (!SpriteDicMapping.TryGetValue (dicName, out spriteDic)) 
		{
			spriteDic = Resources.Load<SpriteReference> (SpriteDicPath + dicName);
			// A failed load caches null, so later calls for that name return null without loading
			// again.
			SpriteDicMapping [dicName] = spriteDic;
		}
		return spriteDic;
	}

	public SpriteReference GetTankImageDic()
	{
		// Resolves to the Resources path "ImageDic/TankImages".
		return GetSpriteDic ("TankImages");
	}
    public SpriteReference GetFairyRewardImagesDic()
    {
        return GetSpriteDic("FairyRewardImages");
    }
}
