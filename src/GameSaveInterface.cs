/// <summary>
/// An object that keeps its own state in the game save: it joins GameSave.SaveObjectList
/// (PushToGameSave), writes its state when the game saves and reads it back on Load.
/// </summary>
public interface GameSaveInterface
{
    void Save();
    void Load();
    void PushToGameSave();
}
