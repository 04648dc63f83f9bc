/*
 * Response holding the whole bag, with each SerBagPropData entry keyed by a string.
 */
using System;
using System.Collections.Generic;
using SerData;

[Serializable]
public class BagRes : GameResponseBase
{
	public BagRes()
	{
	}

	public Dictionary<string,SerBagPropData> bag;
}
