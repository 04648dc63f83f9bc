/*
 * Role creation screen. The player picks a sex, which swaps the previewed avatar model, spawned
 * effect and music, can draw a random name from two name tables, and submits the name and sex. On
 * success the local store is rebuilt, player data is set from the response, and the first level
 * loads. CreateAvatar is started by its string name so that a sex change can stop it by name
 * before starting it again.
 */
using System.Collections;
using SerData;
using UnityEngine;

public class RoleCreatePanel : GamePanel
{
    public ENameConfig FirstName;
    public ENameConfig SecondName;
    public UILabel LbName;
    public UISprite SpIcon;
    public GameObject Eft1;
    public GameObject Eft2;
    private MusicPlayer m_player;

    public UISprite FSex;
    public UISprite MSex;
    public AvatarCreator Avatar;
    private GameObject m_eft;

    /// <summary>
    /// Starts as male and drives the model, icon, effect, music track and the sex value sent to the
    /// server.
    /// </summary>
    private bool m_ismale = true;

    protected override IEnumerator OnWaitStart()
    {
        // The panel's start waits until the first avatar preview has finished.
        yield return StartCoroutine("CreateAvatar");
    }

    internal override void Awake()
    {
        base.Awake();
        m_player = GetComponent<MusicPlayer>();
        // Clears stored local data when the panel wakes, passing false.
        LocalStoreData.ClearAllExceptApp(false);
    }

    internal void OnSexBtnClick(GameObject sender)
    {
        if (FSex == null || MSex == null)
        {
            return;
        }
        // Any sender other than the male sprite's object counts as female.
        m_ismale = sender == MSex.gameObject;
        FSex.Greyed = m_ismale;
        MSex.Greyed = !m_ismale;
        SpIcon.spriteName = !m_ismale ? "create_03" : "create_02";

        // The running preview and the previous effect are removed before a new preview starts, so
        // effects do not pile up.
        StopCoroutine("CreateAvatar");
        if (m_eft != null && m_eft.transform != null)
        {
            Destroy(m_eft);
        }
        StartCoroutine("CreateAvatar");
    }

    internal System.Collections.IEnumerator CreateAvatar()
    {
        m_player.Stop();
        // "11005" is loaded for female and "11015" for male.
        string modelname = !m_ismale ? "11005" : "11015";
        yield return StartCoroutine(Avatar.CreateModel(modelname, false, null, 0));
        Avatar.transform.localEulerAngles = new Vector3(0, 180f, 0);
        // PlayAni returns the clip length, which the wait below uses before switching to the idle
        // animation.
        float time = Avatar.PlayAni("create11");
        GameObject eft = !m_ismale ? Eft2 : Eft1;
        m_eft = Instantiate(eft) as GameObject;
        m_eft.SetActive(true);
        // Music track 0 plays for male and track 1 for female.
        m_player.Play(m_ismale ? 0 : 1, false);
        yield return new WaitForSeconds(time);
        Avatar.PlayAni(EmAnimation.Idle12);
    }

    internal void OnCreateBtnClick(GameObject sender)
    {
        string name = LbName.text.Trim();
        if (string.IsNullOrEmpty(name))
        {
            string errorNote = LocalizationManager.GetShowWord("UserNameNull");
            GameUIManager.ShowTipWord(errorNote);
            return;
        }
        // Sex is sent as 1 for male and 0 for female, together with -1 as the third argument.
        int sex = !m_ismale ? 0 : 1;
        NetworkManager net = AppRoot.GetInstance<NetworkManager>();
        StartCoroutine(net.CreateRole(name, sex, -1, OnCreateSuccess));
    }

    private void OnCreateSuccess(RoleRes response)
    {
        LocalStoreData.MakeData();
        PlayerData.SetData(response);
        GameManager game = AppRoot.GetInstance<GameManager>();
        game.LoadFirstLevel();
    }

    internal void OnRandomNameBtnClick(GameObject sender)
    {
        // The integer Random.Range excludes its upper bound, so each index is valid, but both
        // tables must be non-empty.
        int fidx = Random.Range(0, FirstName.Datas.Count);
        int sidx = Random.Range(0, SecondName.Datas.Count);
        // The name is the two entries' IDs joined with no separator.
        LbName.text = FirstName.Datas[fidx].ID + SecondName.Datas[sidx].ID;
    }
}
