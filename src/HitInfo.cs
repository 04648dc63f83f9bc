using UnityEngine;

/// <summary>
/// Value is negative for damage and positive for healing. Kill marks a hit that brings Hp to 0 or
/// below.
/// </summary>
public class HitInfo
{
	public HitInfo(int value, string msg, EmHitState hitState, Color color)
	{
		Value = value;
		Msg = msg;
		HitState = hitState;
		Color = color;
	}

	/// <summary>
	/// 要被杀死
	/// </summary>

	public bool Kill { get; set; }

	/// <summary>
	/// 增加血量
	/// </summary>
	public int Value { get; set; }

	/// <summary>
	/// 受击状态；miss等
	/// </summary>
	public string Msg { get; set; }


	/// <summary>
	/// 受击状态
	/// </summary>
	public EmHitState HitState { get; private set; }

	/// <summary>
	/// 受击的颜色
	/// </summary>
	public Color Color { get; private set; }
}
