/*
 * Response with the role's resource counts, nested as RoleResourceResData with one int per
 * resource kind.
 */
using System;

[Serializable]
public class RoleResourceRes : GameResponseBase
{
	public RoleResourceRes()
	{
	}

	public RoleResourceResData resources { get; set; }

	[Serializable]
	public class RoleResourceResData
	{
		public RoleResourceResData()
		{
		}

		//红将
		public int redGeneral { get; set; }
		//黑将
		public int blackGeneral { get; set; }
		//刀
		public int dao { get; set; }
		//枪
		public int qiang { get; set; }
		//弩
		public int nu { get; set; }
	}
}
