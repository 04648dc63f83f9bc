/*
 * HP sync response holding the current hp and hpMax.
 */
using System;

[Serializable]
public class SyncHPRes : GameResponseBase
{

	public int hp;

	public int hpMax;
}
