// Many src files name PlayerData without `using GameData;`; this makes the one GameData.PlayerData
// visible to them all.
global using PlayerData = GameData.PlayerData;
