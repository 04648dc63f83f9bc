/*
 * Response to buying energy, holding only a count.
 */
using System;

[Serializable]
public class BuyEnergyCountRes : GameResponseBase
{
	public BuyEnergyCountRes()
	{
	}

	public int count { get; set; }
}
