/*
 * A pop-up panel that requests the revenge log each time it is shown and builds one row per entry
 * under a grid, picking the lost or win prefab by is_win. Entries are ordered by descending id
 * before rows are created, and the grid is repositioned once after all rows are added. Closing the
 * panel calls ShowMainUI and clears RedPointManager's BoolZhangongRed flag before the base close
 * runs.
 */
using UnityEngine;
using System.Linq;
using System.Collections.Generic;

public class RevengePanel : PopUIPanel {
    public GameObject ControlPrefabLost;
    public GameObject ControlPrefabWin;
    private UIGrid m_grid;

    internal override void Awake()
    {
        base.Awake();
        m_grid = ObjectHelp.GetChildComponent<UIGrid>(gameObject, "ani/panel/grid");
    }

    protected override void OnClose()
    {
        ShowMainUI();
		RedPointManager red=AppRoot.GetInstance<RedPointManager>();
		red.BoolZhangongRed=false;
        base.OnClose();
    }

    public override void  OnUIShow(object[] args)
    {
        base.OnUIShow(args);
        NetworkManager network = AppRoot.GetInstance<NetworkManager>();
        // The log arrives asynchronously, and OnGetInfo builds the rows when the coroutine
        // delivers it.
        StartCoroutine(network.GetLogRevenge(OnGetInfo));
    }

    void  OnGetInfo(PvPHateRes obj)
	{

        if (obj.logRevenge != null)
        {
            var logRevenge = GetSort(obj.logRevenge);
            for (int i = 0; i < logRevenge.Count; i++)
            {
                var item =logRevenge[i];
                // Any nonzero is_win selects the lost prefab and zero selects the win prefab; the
                // index i becomes the row's name.
                if(item.is_win!=0)
                {
                    AddControlLost(item, i);
                }
                else
                {
                    AddControlWin(item,i);
                }
            }
            // Turning sorted off stops the grid from ordering rows by name, where "10" would come
            // before "2".
            m_grid.sorted = false;
            m_grid.Reposition();
        }
    }

    List<LogRevenge> GetSort(Dictionary<string,LogRevenge> logRevenge)
    {
        List<LogRevenge> lrlist = logRevenge.Values.ToList();
		// Sorting by id ascending and then reversing gives the highest id first, so ids 3, 7, 5
		// become 7, 5, 3.
		lrlist.Sort((LogRevenge x1, LogRevenge x2) => 
		            { 
					return x1.id.CompareTo(x2.id); 
					});
		lrlist.Reverse();
        return lrlist;
    }

    void  AddControlLost(LogRevenge hateData,int i)
    {
        if(hateData==null)
        {
            return;
        }
        GameObject go = Instantiate(ControlPrefabLost) as GameObject;
        // The new row is parented under the grid with unit scale and zero position, and Reposition
        // lays it out afterwards.
        go.transform.parent = m_grid.transform;
        go.transform.localScale = Vector3.one;
        go.transform.localPosition = Vector3.zero;
        go.name = i.ToString();
        RevengeControlLost rc = go.GetComponent<RevengeControlLost>();
        rc.ShowData(hateData);
    }

    void  AddControlWin(LogRevenge hateData, int i)
    {
        if (hateData == null)
        {
            return;
        }
        GameObject go = Instantiate(ControlPrefabWin) as GameObject;
        go.transform.parent = m_grid.transform;
        go.transform.localScale = Vector3.one;
        go.transform.localPosition = Vector3.zero;
        go.name = i.ToString();
        RevengeControlWin rc = go.GetComponent<RevengeControlWin>();
        rc.ShowData(hateData);
    }


}
