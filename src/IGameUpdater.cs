using System.Collections.Generic;

/// <summary>
/// Listener of GameUpdater's resource-update check (the login screen).
/// </summary>
public interface IGameUpdater
{
    void GameUpdateCheckStart();
    void GameUpdateCheckEnd();
    void GameUpdateNeed(List<ResUpdateInfo> updateres);
    void GameUpdateResStart();
    void GameUpdateSetLoading(int p, int index, int total);
    void GameUpdateResEnd();
    void GameUpdateReDownLoad();
    void GameUpdaterError();
    void GameUpdateEnd();
}
