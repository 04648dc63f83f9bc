/*
 * Switches the ranking header between three panels and passes each response type to the panel that
 * displays it.
 */
using UnityEngine;

public class RkTop : MonoBehaviour 
{
	public RkTop0 Top0;
	public RkTop1 Top1;
	public RkTop2 Top2;

	int cur_num;

	void Awake()
	{
		cur_num = 1;
	}

	public void Init(int num)
	{
		// Init goes through Show, so calling it with the current number (1 after Awake) leaves
		// panel activation untouched.
		Show(num);
	}
	
	public void Show(int num)
	{
		if(cur_num == num)return;
		cur_num = num;
		// 0 shows Top0, 1 shows Top1, and any other value shows Top2.
		if(num == 0)
		{
			Top0.gameObject.SetActive(true);
			Top1.gameObject.SetActive(false);
			Top2.gameObject.SetActive(false);
		}
		else if(num == 1)
		{
			Top0.gameObject.SetActive(false);
			Top1.gameObject.SetActive(true);
			Top2.gameObject.SetActive(false);
		}
		else
		{
			Top0.gameObject.SetActive(false);
			Top1.gameObject.SetActive(false);
			Top2.gameObject.SetActive(true);
		}
	}

	public void SetInfo(object obj)
	{
		// Dispatch is by runtime type. Both league and LB responses go to Top2, and null or any
		// other type is ignored.
		if(obj is RankingListRes)
		{
			Top0.Show((RankingListRes)obj);
		}
		else if(obj is PvpPm2)
		{
			Top1.Show((PvpPm2)obj);
		}
		else if(obj is RankingLeagueRes)
		{
			Top2.Show((RankingLeagueRes)obj);
		}
		else if(obj is LBRankingRes)
		{
			Top2.Show2((LBRankingRes)obj);
		}

	}
}
