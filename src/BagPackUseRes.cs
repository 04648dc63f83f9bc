/*
 * Response to using a bag pack, carrying the resulting bag entries as a list.
 */
using System.Collections.Generic;
using SerData;

public class BagPackUseRes : GameResponseBase {
	public BagPackUseRes(){}
	public List<SerBagPropData> bagItems;
}
