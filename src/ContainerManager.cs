/*
 * Container names a scene object, using its serialized name or else the GameObject name, and
 * ContainerManager looks up those objects' transforms by that name.
 */
using System.Collections.Generic;
using UnityEngine;

public class Container : MonoBehaviour
{
	[SerializeField]
	protected string containerName;

	public string ContainerName
	{
		get
		{
			if (!string.IsNullOrEmpty(containerName))
			{
				return containerName;
			}

			return this.gameObject.name;
		}
	}
}

public class ContainerManager : MonoBehaviour
{
	protected static ContainerManager instance;

	/// <summary>
	/// Falls back to a scene search when accessed before Awake has run.
	/// </summary>
	public static ContainerManager Instance
	{
		get
		{
			if (instance == null)
			{
				instance = (ContainerManager)FindObjectOfType(typeof(ContainerManager));
			}

			return instance;
		}
	}

	public Dictionary<string, Transform> 	ContainerDic;

	void Awake()
	{
		instance = this;
	}
	/// <summary>
	/// The first call indexes every Container in the scene; containers created later are missed, a
	/// repeated name keeps the last one found, and an unknown name returns null.
	/// </summary>
	public Transform 						GetContainerByName(string name)
	{
		if (ContainerDic == null)
		{
			ContainerDic = new Dictionary<string, Transform>();
			var cont = FindObjectsOfType<Container>();
	
			foreach (var c in cont) 
			{
				ContainerDic[c.ContainerName] = c.transform;
			}
		}

		Transform t;
		if (ContainerDic.TryGetValue(name, out t))
		{
			return t;
		}

		return null;
	}
}
