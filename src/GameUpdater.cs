using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// The resource-update check run before the sign-in. It looks for resource packages to
/// download; this build ships its resources as plain files and has none, so the check ends at
/// once and tells its listeners the update is done.
/// </summary>
public class GameUpdater : MonoBehaviour
{
    private readonly List<IGameUpdater> m_listeners = new List<IGameUpdater>();
    private readonly List<ResUpdateInfo> m_updates = new List<ResUpdateInfo>();

    public void AddListener(IGameUpdater listener)
    {
        if (!m_listeners.Contains(listener))
        {
            m_listeners.Add(listener);
        }
    }

    public void DeleteListener(IGameUpdater listener)
    {
        m_listeners.Remove(listener);
    }

    public void VersionCheck(int platId)
    {
        StartCoroutine(_VersionCheck(platId));
    }

    /// <summary>
    /// Finds the packages to download: with none the listeners get GameUpdateEnd, otherwise
    /// GameUpdateNeed with the list.
    /// </summary>
    public IEnumerator _VersionCheck(int platId)
    {
        foreach (IGameUpdater l in Listeners())
        {
            l.GameUpdateCheckStart();
        }
        m_updates.Clear();
        yield return 1;
        foreach (IGameUpdater l in Listeners())
        {
            l.GameUpdateCheckEnd();
        }

        if (m_updates.Count > 0)
        {
            foreach (IGameUpdater l in Listeners())
            {
                l.GameUpdateNeed(m_updates);
            }
        }
        else
        {
            foreach (IGameUpdater l in Listeners())
            {
                l.GameUpdateEnd();
            }
        }
    }

    /// <summary>
    /// Runs the update of the offered packages (none in this build: nothing is fetched), with
    /// the listeners' progress calls, then ends the update.
    /// </summary>
    public void WaitUpdateRes()
    {
        StartCoroutine(UpdateRes());
    }

    private IEnumerator UpdateRes()
    {
        foreach (IGameUpdater l in Listeners())
        {
            l.GameUpdateResStart();
        }
        int total = m_updates.Count;
        for (int i = 0; i < total; i++)
        {
            foreach (IGameUpdater l in Listeners())
            {
                l.GameUpdateSetLoading((i + 1) * 100 / total, i + 1, total);
            }
            yield return 1;
        }
        m_updates.Clear();
        foreach (IGameUpdater l in Listeners())
        {
            l.GameUpdateResEnd();
            l.GameUpdateEnd();
        }
    }

    /// <summary>
    /// Drops the downloaded packages and checks again.
    /// </summary>
    public void OnRedownload()
    {
        if (Directory.Exists(IOHelp.DownloadRoot))
        {
            Directory.Delete(IOHelp.DownloadRoot, true);
        }
        VersionCheck(0);
    }

    private List<IGameUpdater> Listeners()
    {
        return new List<IGameUpdater>(m_listeners);
    }
}
