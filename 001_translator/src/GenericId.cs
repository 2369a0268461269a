/*
 * Hands out ids from one shared counter that counts down: the first call returns "-1", then "-2".
 */
using System;
using translator;

/// <summary>
/// Proxy for id generator.
/// </summary>
class GenericId
{
	private int id = 0;
	private static GenericId instance = null;
	
	public static GenericId Instance
	{
		get
		{
			return instance;
		}
	}
	
	static GenericId()
	{
		instance = new GenericId();
	}
	
	public String GetId()
	{
		id--;
		return Convert.ToString(id);
	}
}
